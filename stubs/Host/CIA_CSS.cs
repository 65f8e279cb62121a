// Stand-in for the host's CIA_CSS type library (the EHR framework's session): the interfaces the
// parts call and one in-process session that delivers events and hands RPCs to the M server stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace CIA_CSS
{
    public interface ICSS_SessionEvents
    {
        void EventCallback(string EventType, string EventStub);
        void RPCCallback(int Handle, string Data);
        void RPCCallbackError(int Handle, int ErrorCode, string ErrorText);
    }

    public interface ICSS_Session
    {
        int SessionID { get; }
        DateTime HostDateTime { get; }
        bool TraceMode { get; }
        object FindServiceByCLSID(Guid clsid);
        object FindServiceByProgID(string progId);
        void EventSubscribe(string EventType, object Sink);
        void EventUnsubscribe(string EventType, object Sink);
        void EventFireLocal(string EventType, string EventStub);
        void EventFireRemote(string EventType, string EventStub, string Recipients);
        string CallRPCStr(string RPCName, params object[] args);
        string CallRPCList(string RPCName, params object[] args);
        int TraceBegin(string Source, string Title);
        void TraceAdd(int Handle, string Text, bool Bold);
        void TraceEnd(int Handle);
    }

    public interface CSS_Server
    {
        ICSS_Session Session { get; }
    }

    /// <summary>The host's server object: every instance hands out the one session.</summary>
    public class CSS_ServerClass : CSS_Server
    {
        public ICSS_Session Session => CSS_Session.Current;
    }

    /// <summary>
    /// The one in-process session. Events go synchronously to every sink subscribed to the event's
    /// name or to its first part (SIGN receives SIGN.x); the context objects are found by class id
    /// or ProgID; RPCs are answered by <see cref="MServer"/>.
    /// </summary>
    public class CSS_Session : ICSS_Session
    {
        public static readonly CSS_Session Current = new CSS_Session();

        private readonly List<KeyValuePair<string, object>> subscribers = new List<KeyValuePair<string, object>>();
        private int traceCount;

        public readonly CSS_Patient.PatientClass Patient = new CSS_Patient.PatientClass();
        public readonly CSS_User.UserClass User = new CSS_User.UserClass();
        public readonly CSS_Encounter.EncounterClass Encounter = new CSS_Encounter.EncounterClass();
        public readonly CSS_Site.SiteClass Site = new CSS_Site.SiteClass();

        /// <summary>Every event fired, as NAME^stub, in order (the host's event log).</summary>
        public readonly List<string> EventLog = new List<string>();
        public readonly List<string> TraceLog = new List<string>();

        public int SessionID { get; set; } = 1;
        public DateTime HostDateTime => DateTime.Now;
        public bool TraceMode { get; set; } = true;

        private object[] Services => new object[] { Patient, User, Encounter, Site };

        public object FindServiceByCLSID(Guid clsid) =>
            Services.FirstOrDefault(s => s.GetType().GUID == clsid);

        public object FindServiceByProgID(string progId) =>
            Services.FirstOrDefault(s => string.Equals(s.GetType().Namespace + "." + s.GetType().Name.Replace("Class", ""), progId, StringComparison.OrdinalIgnoreCase));

        public void EventSubscribe(string EventType, object Sink)
        {
            lock (subscribers) subscribers.Add(new KeyValuePair<string, object>(EventType.ToUpper(), Sink));
        }

        public void EventUnsubscribe(string EventType, object Sink)
        {
            lock (subscribers) subscribers.RemoveAll(s => s.Key == EventType.ToUpper() && ReferenceEquals(s.Value, Sink));
        }

        public void EventFireLocal(string EventType, string EventStub)
        {
            EventLog.Add(EventType + "^" + EventStub);
            string name = EventType.ToUpper();
            List<object> sinks;
            lock (subscribers)
                sinks = subscribers.Where(s => s.Key == name || name.StartsWith(s.Key + ".")).Select(s => s.Value).Distinct().ToList();
            foreach (var sink in sinks.OfType<ICSS_SessionEvents>())
                sink.EventCallback(EventType, EventStub);
        }

        /// <summary>No other workstation is here: the recipients are this session.</summary>
        public void EventFireRemote(string EventType, string EventStub, string Recipients) =>
            EventFireLocal(EventType, EventStub);

        public string CallRPCStr(string RPCName, params object[] args) =>
            string.Join("\r\n", MServer.Call(RPCName, args));

        /// <summary>The reply's lines as comma text, as the host's CallRPCList returns them.</summary>
        public string CallRPCList(string RPCName, params object[] args) =>
            string.Join(",", MServer.Call(RPCName, args).Select(CommaQuote));

        private static string CommaQuote(string s) =>
            s.IndexOfAny(new[] { ' ', ',', '"' }) < 0 && s != "" ? s : "\"" + s.Replace("\"", "\"\"") + "\"";

        public int TraceBegin(string Source, string Title)
        {
            TraceLog.Add(Source + ": " + Title);
            return ++traceCount;
        }

        public void TraceAdd(int Handle, string Text, bool Bold) => TraceLog.Add(Handle + ": " + Text);

        public void TraceEnd(int Handle) => TraceLog.Add(Handle + ": end");
    }
}
