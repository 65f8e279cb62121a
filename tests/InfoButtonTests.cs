/*
 * Checks the info-button lookup two ways: by calling BuildURI on caret-separated criteria, and by
 * firing INFOBUTTON on the session. A browser script placed first on PATH appends each address it
 * is given to a log file. The tests compare those addresses, the events that follow the fired one,
 * and the message or search windows shown. The constructor reloads the server, clears the context,
 * prepares PATH and deletes the log, then creates the service that receives the event. Dispose
 * unsubscribes it so a later test's firing does not reach an earlier instance. Two tests only
 * build the WebSearch and IEForm windows, checking their site lists and default site.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CIA_CSS;
using EvviMex;
using Example;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The info-button lookup opened in the browser (INFOBUTTON.CLOSE) and WebSearch: the
    /// service created as the example creates it, INFOBUTTON fired on the session; the browser is
    /// stubs/Browser/iexplore, which writes each address to IEXPLORE_LOG. IEForm (no caller) is only
    /// built: its site list and default site.
    /// </summary>
    public sealed class InfoButtonTests : IDisposable
    {
        /// <summary>
        /// One log path is shared by every test, so the constructor deletes the file first.
        /// </summary>
        private static readonly string Log = Path.Combine(Path.GetTempPath(), "p006-iexplore.log");
        private readonly InfoBtnSvc service;

        public InfoButtonTests()
        {
            MServer.Load();
            Host.SetContext(new Dictionary<string, string>());
            // Four directories up from the build output is where the stubs folder is expected.
            string browser = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/Browser"));
            // The prefix check adds the folder only once per process, instead of once per test.
            // The ':' separator follows the Unix PATH format.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(browser))
                Environment.SetEnvironmentVariable("PATH", browser + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("IEXPLORE_LOG", Log);
            File.Delete(Log);
            service = new InfoBtnSvc();
        }

        public void Dispose() => Host.Session.EventUnsubscribe("INFOBUTTON", service);

        /// <summary>
        /// Gives an empty array when the browser never ran.
        /// </summary>
        private static string[] Opened() => File.Exists(Log) ? File.ReadAllLines(Log) : new string[0];

        /// <summary>
        /// Skips the fired INFOBUTTON entry as well as everything before it, returning only events
        /// raised in response. For example, with 3 entries logged, the fire adds index 3, and
        /// Skip(4) starts right after it.
        /// </summary>
        private static List<string> Fire(string stub)
        {
            int first = Host.Session.EventLog.Count;
            Host.Session.EventFireLocal("INFOBUTTON", stub);
            return Host.Session.EventLog.Skip(first + 1).ToList();
        }

        private const string Medline = "http://apps.nlm.nih.gov/medlineplus/services/mpconnect.cfm?";

        /// <summary>Records what the browser had been given when INFOBUTTON.CLOSE arrived.</summary>
        private class CloseSink : ICSS_SessionEvents
        {
            /// <summary>
            /// Filled while the close event is handled, so the test can show the browser had
            /// already run when CLOSE arrived.
            /// </summary>
            public readonly List<string> OpenedAtClose = new List<string>();
            public void EventCallback(string EventType, string EventStub) => OpenedAtClose.AddRange(Opened());
            public void RPCCallback(int Handle, string Data) { }
            public void RPCCallbackError(int Handle, int ErrorCode, string ErrorText) { }
        }

        [Fact]
        public void LookupOpensMedlinePlusThenFiresCloseWithItsValues()
        {
            var sink = new CloseSink();
            Host.Session.EventSubscribe("INFOBUTTON.CLOSE", sink);
            try
            {
                // The expected address and the close event both carry the name without its
                // trailing " 2".
                var events = Fire("NOTIFYINFOCLOSE^CODE=E11.9^TYPE=ICD^NAME=DIABETES MELLITUS TYPE 2");
                // Spaces are encoded as %20, and every name=value pair ends with '&'.
                string url = Medline + "mainSearchCriteria.v.c=E11.9&mainSearchCriteria.v.cs=2.16.840.1.113883.6.103&mainSearchCriteria.v.dn=DIABETES%20MELLITUS%20TYPE&";
                Assert.Equal(new[] { url }, Opened());
                Assert.Equal(new[] { "INFOBUTTON.CLOSE^CODE=E11.9^TYPE=ICD^NAME=DIABETES MELLITUS TYPE" }, events);
                Assert.Equal(new[] { url }, sink.OpenedAtClose);
            }
            finally { Host.Session.EventUnsubscribe("INFOBUTTON.CLOSE", sink); }
        }

        [Fact]
        public void EmptyStubOpensWebSearchWhichSearchesTheChosenSite()
        {
            var shown = new List<string>();
            using (new Dialogs(form =>
            {
                var ws = (WebSearch)form;
                // The window manager activates a shown dialog (none runs under Xvfb): the list loads then.
                var activate = typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic);
                activate.Invoke(ws, new object[] { EventArgs.Empty });
                // The list is followed by "default " plus the item selected when the window
                // activated.
                shown.AddRange(ws.cboSite.Items.Cast<string>().Append("default " + ws.cboSite.SelectedItem));
                ws.cboSite.SelectedItem = "Lab Tests Online";
                activate.Invoke(ws, new object[] { EventArgs.Empty }); // back from another window: the choice stays
                ws.txtSearch.Text = "lipid panel";
                ((Button)ws.Controls.Find("btnSearch", false).Single()).PerformClick();
            }))
                Fire("");
            Assert.Equal(new[] { "MedlinePlus", "PubMed", "Lab Tests Online", "default MedlinePlus" }, shown);
            // Waits up to five seconds (50 × 100 ms) for the browser script to write the log.
            for (int i = 0; i < 50 && Opened().Length == 0; i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(new[] { "https://www.testing.com/?s=lipid%20panel" }, Opened());
        }

        /// <summary>
        /// Each TYPE sets its own cs value, and CPT sets none. TEXT adds a cs pair and a dn pair,
        /// and LANG=SP adds languageCode=es. The characters &amp;, + and # are percent-encoded.
        /// RXCUI drug names are turned into codes by the drug service.
        /// </summary>
        [Theory]
        [InlineData("CODE=C1^TYPE=ICD", "mainSearchCriteria.v.c=C1&mainSearchCriteria.v.cs=2.16.840.1.113883.6.103&")]
        [InlineData("CODE=C1^TYPE=SNOMED", "mainSearchCriteria.v.c=C1&mainSearchCriteria.v.cs=2.16.840.1.113883.6.96&")]
        [InlineData("CODE=C1^TYPE=NDC", "mainSearchCriteria.v.c=C1&mainSearchCriteria.v.cs=2.16.840.1.113883.6.69&")]
        [InlineData("CODE=C1^TYPE=CPT", "mainSearchCriteria.v.c=C1&")]
        [InlineData("TEXT=chest pain^LANG=SP", "mainSearchCriteria.v.cs=2.16.840.1.113883.11.76&mainSearchCriteria.v.dn=chest%20pain&informationRecipient.languageCode=es&")]
        [InlineData("NAME=Amoxicillin & Clavulanate^TEXT=salt + pepper #", "mainSearchCriteria.v.dn=Amoxicillin%20%26%20Clavulanate&mainSearchCriteria.v.cs=2.16.840.1.113883.11.76&mainSearchCriteria.v.dn=salt%20%2B%20pepper%20%23&")]
        [InlineData("RXCUI=metformin 500 mg", "mainSearchCriteria.v.c=861007&")]
        [InlineData("RXCUI=Glucophage 500", "mainSearchCriteria.v.c=861008&")]
        [InlineData("RXCUI=lisinopril 10 MG [Zestril]", "mainSearchCriteria.v.c=104377&")]
        public void EachCriterionGoesIntoTheMedlinePlusAddress(string stub, string query) =>
            Assert.Equal(Medline + query, service.BuildURI(stub));

        [Fact]
        public void DrugServiceDownLeavesTheDrugCodeOut()
        {
            // Down is static, so it is reset in finally to keep the other tests unaffected. While
            // it is set, only the NAME criterion reaches the address.
            RxNormSrv.DBManagerService.Down = true;
            try { Assert.Equal(Medline + "mainSearchCriteria.v.dn=metformin&", service.BuildURI("RXCUI=metformin 500 mg^NAME=metformin")); }
            finally { RxNormSrv.DBManagerService.Down = false; }
        }

        [Fact]
        public void IEFormSelectsTheServersDefaultSite()
        {
            // Each websites row's last character is rewritten: 1 for the one expected site, 0 for
            // all others. The window must then select that site along with its URL value.
            var rows = MServer.Rows("websites");
            for (int i = 0; i < rows.Count; i++)
                rows[i] = rows[i].Substring(0, rows[i].Length - 1) + (rows[i].StartsWith("Lab Tests Online") ? "1" : "0");
            using (var form = new IEForm())
                Assert.Equal("Lab Tests Online https://www.testing.com/?s=", ((URLs)form.cboSite.SelectedItem).SiteName + " " + form.cboSite.SelectedValue);
        }

        [Fact]
        public void LabLookupOpensTheLabSearchAndClosesAsLabLiterature()
        {
            // NOTIFYINFOCLOSE may come last. A LAB lookup goes to the lab search with the TEXT
            // lower-cased and quoted. Its close event carries a different NAME from the one asked
            // with.
            var events = Fire("TYPE=LAB^NAME=LIPID^TEXT=Lipid Panel^NOTIFYINFOCLOSE");
            Assert.Equal(new[] { "http://www.labtestsonline.org/search.php?&sp_q=%22lipid%20panel%22" }, Opened());
            Assert.Equal(new[] { "INFOBUTTON.CLOSE^TYPE=LAB^NAME=Laboratory-Literature" }, events);
        }

        /// <summary>
        /// An unknown key, or a drug the service cannot resolve, leaves no criteria. The message is
        /// shown, no close event fires even though one was asked for, and no browser runs.
        /// </summary>
        [Theory]
        [InlineData("NOTIFYINFOCLOSE^FOO=1")]
        [InlineData("NOTIFYINFOCLOSE^RXCUI=unknowndrug 5 mg")]
        public void NoCriteriaShowsTheMessageAndOpensNothing(string stub)
        {
            var shown = new List<string>();
            using (new Dialogs(form =>
            {
                // Reads the message text from a non-public field. The ?. operator yields null for
                // a window without that field.
                shown.Add(form.Text + ": " + form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form));
                form.Close();
            }))
                Assert.Empty(Fire(stub));
            Assert.Equal(new[] { "INFOBUTTON EventCallback: There is no search criteria." }, shown);
            Assert.Empty(Opened());
        }

        [Fact]
        public void CloseIsFiredOnlyForTheLookupThatAsks()
        {
            // Only the first firing asks for a close, yet both lookups open the browser.
            var events = Fire("NOTIFYINFOCLOSE^CODE=1^TYPE=SNOMED^NAME=ASTHMA").Concat(Fire("CODE=2^TYPE=ICD^NAME=GOUT")).ToList();
            Assert.Equal(2, Opened().Length);
            Assert.Equal(new[] { "INFOBUTTON.CLOSE^CODE=1^TYPE=SNOMED^NAME=ASTHMA" }, events);
        }
    }
}
