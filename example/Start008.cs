using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Stubs;
using VELRIREN;

namespace Example
{
    public static partial class Program
    {
        /// <summary>The stand-in document repository of the C32 viewer (C32 mode).</summary>
        public static DocumentRepositoryServer Repository;

        /// <summary>
        /// 008: "C32 PORT" starts the stand-in document repository on 127.0.0.1:PORT and the C32 viewer
        /// on it (the EHR path's reply address is 127.0.0.1:PORT+1); "KMR ADDRESS" starts the KMR viewer
        /// posting to that site address. The viewer is created and begun as the host does.
        /// </summary>
        private static void Start008(List<string> args)
        {
            VELRIRENComp form = Create008(args[0], args[1]);
            form.VELRIRENComp_Begin();
            Application.Run(form);
        }

        /// <summary>The viewer as the host creates it, with the folder it writes to (C:\c32\, under MONO_IOMAP=all ./C:/c32).</summary>
        public static VELRIRENComp Create008(string mode, string target)
        {
            Directory.CreateDirectory("C:/c32");
            if (mode.ToUpper() != "C32")
                return new VELRIRENComp(OpModeType.KMR, target, Host.Session, "", Application.ExitThread);
            Repository = new DocumentRepositoryServer(int.Parse(target));
            return new VELRIRENComp(OpModeType.C32, Repository.Url, Host.Session, "127.0.0.1:" + (Repository.Port + 1), Application.ExitThread);
        }
    }
}
