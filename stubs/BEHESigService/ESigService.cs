// Stand-in for the host's e-signature service BEHESigService: one queue of entries for the whole
// process; when the host signs, each queued entry is announced with the session event SIGN.
using System.Collections.Generic;
using System.Linq;
using CIA_CSS;

namespace BEHESigService
{
    public enum TxSignState
    {
        esNotSigned = 0,
        esSigned = 1
    }

    public interface ESigService
    {
        int RegisterGroup(string Name);
        int RegisterType(int Type, string Name);
        void Add(int Type, string ID, string Text, string Info, TxSignState State);
        void Remove(int Type, string ID);
    }

    /// <summary>Every instance works on the host's one queue.</summary>
    public class ESigServiceClass : ESigService
    {
        public class Entry
        {
            public int Type;
            public string ID, Text, Info;
            public TxSignState State;
        }

        public static readonly List<string> Groups = new List<string>();
        public static readonly Dictionary<int, string> Types = new Dictionary<int, string>();
        public static readonly List<Entry> Queue = new List<Entry>();

        public int RegisterGroup(string Name)
        {
            if (!Groups.Contains(Name)) Groups.Add(Name);
            return Groups.IndexOf(Name) + 1;
        }

        public int RegisterType(int Type, string Name)
        {
            Types[Type] = Name;
            return Type;
        }

        public void Add(int Type, string ID, string Text, string Info, TxSignState State) =>
            Queue.Add(new Entry { Type = Type, ID = ID, Text = Text, Info = Info, State = State });

        public void Remove(int Type, string ID) => Queue.RemoveAll(e => e.Type == Type && e.ID == ID);

        /// <summary>The host's Sign: fires SIGN with ID^TYPE^STATE for each entry queued now, in order.</summary>
        public void Sign()
        {
            foreach (Entry e in Queue.ToList())
                CSS_Session.Current.EventFireLocal("SIGN", e.ID + "^" + e.Type + "^" + (int)e.State);
        }
    }
}
