/*
 * Turns an INFOBUTTON session event into a reference-site search and opens it in Internet
 * Explorer. The constructor subscribes the object to INFOBUTTON events. EventCallback then either
 * shows the WebSearch site dialog or passes the '^'-delimited lookup to BuildURI, which fills the
 * m_s fields and builds a lab-search or MedlinePlus query URL. Drug text given as RXCUI is
 * resolved to a concept code by ProcessRxcui through the RxNorm drug service. OpenLink blocks
 * until the browser exits and, when the lookup asked for it, fires INFOBUTTON.CLOSE with details
 * taken from the fields BuildURI filled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MSC.VC.Common;
using CIA_CSS;
using RxNormSrv;

namespace EvviMex
{
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), Guid("13952E19-6A75-4bda-8526-4B3B2A38A33A")]
    public class InfoBtnSvc : CIA_CSS.ICSS_SessionEvents
    {
        public string SearchData;
        public string SearchType;

        /// <summary>
        /// Filled by each BuildURI call, which first resets them all to empty, and read afterwards
        /// by EventCallback to build the close notification.
        /// </summary>
        public string m_sType;
        public string m_sCode;
        public string m_sName;
        public string m_sText;
        public string m_sRxcui;
        public string m_sLang;

        /// <summary>
        /// Set by a NOTIFYINFOCLOSE item in BuildURI but never reset there; EventCallback clears it
        /// after use, so a later lookup notifies only if it asks again.
        /// </summary>
        public bool m_bNotifyInfoClose = false;
        public bool m_bLab = false;

        public InfoBtnSvc()
        {
            // Registers this object for INFOBUTTON events, so the session calls EventCallback with
            // each lookup.
            VCInit.VCSession().EventSubscribe("INFOBUTTON", this);
        }
        public void Dispose()
        {
            VCInit.ReleaseAll();
        }

        /// <summary>
        /// Only INFOBUTTON is acted on; every other event type falls through unchanged.
        /// </summary>
        public void EventCallback(string EventType, string EventStub)
        {
            string sUrl = "";
            string notifyInfo = "";
            WebSearch ws;
            switch (EventType)
            {
                case "INFOBUTTON":
                    //'INFOBUTTON' registered event callback
                    if (EventStub == "") //open the Search form to set default server
                    {
                        // An empty stub carries no lookup, so the site-choice dialog is shown
                        // modally instead of searching.
                        ws = new WebSearch();
                        ws.ShowDialog();
                    } else //search
                    {
                        // BuildURI must run before the notification text is built, because it
                        // refills m_sType, m_sCode, m_sName and m_bLab from this stub.
                        sUrl = BuildURI(EventStub);
                        if (m_bNotifyInfoClose)
                        {
                            // Example: CODE=X, TYPE=ICD, NAME=Y gives "CODE=X^TYPE=ICD^NAME=Y";
                            // empty fields and their '^' are left out, and a lab lookup always
                            // reports the fixed name Laboratory-Literature.
                            if (m_bLab)
                                notifyInfo = "TYPE=" + m_sType + "^NAME=Laboratory-Literature";
                            else
                                notifyInfo = (m_sCode != "" ? "CODE=" + m_sCode + "^" : "") +
                                             (m_sType != "" ? "TYPE=" + m_sType + "^" : "") +
                                             (m_sName != "" ? "NAME=" + m_sName : "");
                            m_bNotifyInfoClose = false;
                            m_bLab = false;
                        }
                        // BuildURI returns empty only for a non-lab lookup that added no query
                        // parameter, so the user gets a message instead of a browser.
                        if (sUrl.Length > 0)
                            OpenLink(sUrl, notifyInfo);
                        else
                            System.Windows.Forms.MessageBox.Show("There is no search criteria.", "INFOBUTTON EventCallback");
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Required by the session-events interface; no RPC replies are handled here.
        /// </summary>
        public void RPCCallback(int Handle, string Data)
        {
        }
        public void RPCCallbackError(int Handle, int ErrorCode, string ErrorText)
        {
        }

        /// <summary>
        /// Splits the lookup on '^' into KEY=value items (NOTIFYINFOCLOSE, CODE, NAME, TEXT, TYPE,
        /// LANG, RXCUI; other keys are ignored) and returns the search URL, or empty when nothing
        /// searchable was given. A repeated key overwrites its earlier value.
        /// </summary>
        public string BuildURI(string lkupData)
        {
            char[] sepIndicator = { '^' };
            char[] Digits = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            string[] a = lkupData.Split(sepIndicator);
            string sPiece0, sPiece1;
            // Resetting first keeps values from the previous lookup from leaking into this one.
            m_sCode = "";
            m_sLang = "";
            m_sName = "";
            m_sRxcui = "";
            m_sText = "";
            m_sType = "";
            m_bLab = false;
            foreach (string p in a)
            {
                sPiece0 = MFunctions.Piece(p, "=").Trim();
                sPiece1 = MFunctions.Piece(p, "=", 2).Trim();

                switch (sPiece0)
                {
                    case "NOTIFYINFOCLOSE": m_bNotifyInfoClose = true; break;
                    case "CODE": m_sCode = sPiece1; break;
                    case "NAME":
                        m_sName = sPiece1;
                        // A name is cut before its first digit, dropping the preceding character
                        // too, but only when that digit sits at index 2 or later. Example:
                        // "ASPIRIN 81MG" has '8' at index 8, so iNum is 7 and the name becomes
                        // "ASPIRIN".
                        if (sPiece1.IndexOfAny(Digits) > 1)
                        {
                            int iNum = sPiece1.IndexOfAny(Digits) - 1;
                            m_sName = sPiece1.Substring(0, iNum);
                        }
                        break;
                    case "TEXT": m_sText = sPiece1; break;
                    // Only the exact upper-case value LAB selects the lab search.
                    case "TYPE": m_sType = sPiece1; if (m_sType == "LAB") m_bLab = true; break;
                    case "LANG": m_sLang = sPiece1; break;
                    case "RXCUI": m_sRxcui = sPiece1; break;
                    default: break;
                }
            }

            // For labs, TEXT takes precedence over NAME. The term is lower-cased, URL-encoded and
            // wrapped in %22, so "Lipid Panel" is sent as %22lipid%20panel%22.
            if (m_bLab)
            {
                sPiece1 = "";
                if (m_sName != "")
                    sPiece1 = m_sName;
                if (m_sText != "")
                    sPiece1 = m_sText;
                return "http://www.labtestsonline.org/search.php?&sp_q=%22" + Uri.EscapeDataString(sPiece1.ToLower()) + "%22";
            }
            else
            {
                string sU = "";
                if (m_sCode != "")
                {
                    // Every parameter ends with '&', so the finished query keeps a trailing '&'.
                    sU = sU + "mainSearchCriteria.v.c=" + m_sCode + "&";
                }
                // Adds the code-system identifier that matches TYPE; any other type sends the code
                // without a code system.
                switch (m_sType)
                {
                    case "ICD":
                        sU += "mainSearchCriteria.v.cs=2.16.840.1.113883.6.103&";
                        break;
                    case "SNOMED":
                        sU += "mainSearchCriteria.v.cs=2.16.840.1.113883.6.96&";
                        break;
                    case "NDC":
                        sU += "mainSearchCriteria.v.cs=2.16.840.1.113883.6.69&";
                        break;
                    default: break; //applies to everything else
                }
                if (m_sName != "")
                    sU = sU + "mainSearchCriteria.v.dn=" + Uri.EscapeDataString(m_sName) + "&";
                // TEXT is sent as a display name under its own fixed code-system identifier, so a
                // lookup with both NAME and TEXT carries two display names.
                if (m_sText != "")
                    sU = sU + "mainSearchCriteria.v.cs=2.16.840.1.113883.11.76&mainSearchCriteria.v.dn=" + Uri.EscapeDataString(m_sText) + "&";
                // Adds a code parameter only when some RxNorm concept matched the drug text.
                if (m_sRxcui != "")
                    sU = sU + ProcessRxcui(m_sRxcui);

                if (m_sLang != "")
                {
                    // Any language other than SP, including unknown codes, falls back to English.
                    switch (m_sLang)
                    {
                        case "EN": sU = sU + "informationRecipient.languageCode=en&"; break;
                        case "SP": sU = sU + "informationRecipient.languageCode=es&"; break;
                        default: sU = sU + "informationRecipient.languageCode=en&"; break;
                    }
                }
                if (sU.Length == 0)
                    return "";
                else
                    return "http://apps.nlm.nih.gov/medlineplus/services/mpconnect.cfm?" + sU;
            }
        }

        /// <summary>
        /// Blocks the calling thread, polling every 100 ms, until the launched browser process
        /// exits. Only then is INFOBUTTON.CLOSE fired, and only if notifyInfo is not empty. Any
        /// exception from launching or polling is swallowed, so no close event follows a failure.
        /// </summary>
        public void OpenLink(string sUrl, string notifyInfo)
        {
            try
            {
                // Double quotes in the URL become %22, so the quoted command-line argument stays a
                // single argument.
                using (System.Diagnostics.Process IEProcess = System.Diagnostics.Process.Start("iexplore", "\"" + sUrl.Replace("\"", "%22") + "\""))
                {
                    int ms = 100;

                    //while sleep until close IE , looping.
                    while (IEProcess.HasExited == false)
                    {
                        System.Threading.Thread.Sleep(ms);
                    }
                }

                if (notifyInfo != "")
                    VCInit.VCSession().EventFireLocal("INFOBUTTON.CLOSE", notifyInfo);
            }
            catch
            { }
        }
        /// <summary>
        /// Splits the drug text into words and asks the drug service for concepts matching the
        /// first word. It returns "mainSearchCriteria.v.c=&lt;RXCUI&gt;&amp;" for the concept whose
        /// name shares the most words with the text, or empty when no concept shares any or the
        /// service call fails; the service is closed either way.
        /// </summary>
        private string ProcessRxcui(string data)
        {
            string s = "";
            List<matchRecType> mrt;
            char[] Separators = { ' ', ',', '.', ';', '[', ']', '(', ')' };
            string[] a = data.Split(Separators);
            int idx = 0, cnt;
            DBManagerService MDB = new DBManagerService();
            if (a.Length > 0)
            {
                try
                {
                    mrt = new List<matchRecType>();
                    // Only the first word is sent to the service; all the words are used for scoring
                    // below.
                    RxConceptGroup[] grp = MDB.getDrugs(a[0]);
                    cnt = 0;
                    foreach (RxConceptGroup g in grp)
                    {
                        idx = 0;
                        foreach (RxConcept cnp in g.rxConcept)
                        {
                            // Records the group and position so the winning concept can be found again
                            // in grp.
                            matchRecType mr = new matchRecType(cnt, idx);
                            string[] chkList = cnp.STR.Split(Separators);
                            if (chkList.Length > 0)
                            {
                                // Each input word counts at most once per concept. Example: "metformin
                                // 500 mg" scores 3 against "metformin 500 MG Oral Tablet" but 2
                                // against "metformin 1000 MG Oral Tablet", because "500" is not a
                                // prefix of "1000".
                                foreach (string d in a)
                                {
                                    foreach (string c in chkList)
                                    {
                                        if (PartialMatch(d.ToUpper(), c.ToUpper()))
                                        {
                                            mr.Matches++;
                                            break;
                                        }
                                    } //for each c
                                } //foreach d
                            }
                            if (mr.Matches > 0)
                                mrt.Add(mr);
                            idx++;
                        }
                        cnt++;
                    }

                    // The strict greater-than keeps the first concept to reach the top score, so ties
                    // go to the earliest group and position.
                    int pref = -1, mostMatches = 0, y = 0, ties = 0;
                    foreach (matchRecType x in mrt)
                    {
                        if (x.Matches > mostMatches)
                        {
                            pref = y;
                            mostMatches = x.Matches;
                        }
                        y++;
                    }
                    foreach (matchRecType x in mrt)
                    {
                        if (x.Matches == mostMatches)
                            ties++;
                    }
                    // ties is positive exactly when at least one concept matched, which also means
                    // pref indexes into mrt.
                    if (ties > 0)
                    {
                        matchRecType m1 = mrt[pref];
                        RxConcept c1 = grp[m1.GrpIndex].rxConcept[m1.CnpIndex];
                        s = "mainSearchCriteria.v.c=" + c1.RXCUI + "&";
                    }
                }
                catch
                { }
                finally
                {
                    MDB.close();
                    MDB = null;
                }
            }
            return s;
        }

        /// <summary>
        /// True when the shorter string is a prefix of the longer, compared case-sensitively, which
        /// is why callers upper-case both. An empty string matches anything, including the empty
        /// tokens Split leaves between adjacent separators.
        /// </summary>
        private bool PartialMatch(string a, string b)
        {
            if (a.Length > b.Length)
                return PartialMatch(b, a);
            bool f = true;
            int i = 0;
            while (f && i < a.Length)
            {
                if (a[i] != b[i])
                    f = false;
                i++;
            }
            return f;
        }
    }

    /// <summary>
    /// Score for one candidate concept: indexes into grp and its rxConcept array, plus the number
    /// of input words it matched.
    /// </summary>
    public class matchRecType
    {
        public int GrpIndex;
        public int CnpIndex;
        public int Matches;

        public matchRecType(int grp, int cnp)
        {
            GrpIndex = grp;
            CnpIndex = cnp;
            Matches = 0;
        }
    }
}
