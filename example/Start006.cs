using System;
using System.Collections.Generic;
using System.IO;

namespace Example
{
    public static partial class Program
    {
        /// <summary>
        /// 006: creates the info-button service as the host does (it subscribes to INFOBUTTON) and
        /// fires INFOBUTTON with the stub given (none: "", which opens the site search). The browser is `iexplore` on PATH: the host's stand-in in stubs/Browser
        /// goes first on it.
        /// </summary>
        private static void Start006(List<string> args)
        {
            string browser = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/Browser"));
            Environment.SetEnvironmentVariable("PATH", browser + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            var service = new EvviMex.InfoBtnSvc();
            Host.Session.EventFireLocal("INFOBUTTON", args.Count > 0 ? args[0] : "");
            service.Dispose();
        }
    }
}
