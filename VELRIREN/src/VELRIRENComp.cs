/*
 * Hosts one of two embedded viewers inside a form, chosen by the mode passed in: a KMR browser
 * control or a C32 document control. The viewer goes into the lower panel of a horizontal split
 * container, and the upper panel holds the Print and Save buttons. The constructor looks up the
 * patient, user, encounter and site services from the shared session and subscribes to REFRESH,
 * C32Data and C32Error. The host must then call VELRIRENComp_Begin, which checks the user's role
 * or key and that a patient is selected before loading. Session, patient and encounter callbacks
 * are marshalled onto the UI thread before they touch the viewer. Closing only hides the form and
 * removes temporary C32 files, while Dispose releases the COM references and subscriptions.
 */
namespace VELRIREN {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using EvoPdf.HtmlToPdf;

    public sealed partial class VELRIRENComp : Form, CSS_Patient.ICSS_PatientEvents, CSS_Encounter.ICSS_EncounterEvents, CSS_User.ICSS_UserEvents, CIA_CSS.ICSS_SessionEvents {

        /// <summary>
        /// Signatures used with Invoke to re-run the COM callbacks on the UI thread:
        /// CssToThisDelegate for the commit handlers, SizerDelegate for resize and evc for session
        /// events.
        /// </summary>
        private delegate void CssToThisDelegate();
        private delegate void SizerDelegate(object sender, System.EventArgs e);
        private delegate void evc(string eventType, string eventStub);
        /// <summary>
        /// Session and service interfaces obtained in the constructor; Dispose releases the four
        /// services with Marshal.ReleaseComObject but only drops its reference to gSession.
        /// </summary>
        public CIA_CSS.ICSS_Session gSession;
        public CSS_Patient.ICSS_Patient gPatient;
        public CSS_User.ICSS_User gUser;
        public CSS_Encounter.ICSS_Encounter gEncounter;
        public CSS_Site.ICSS_Site gSite;

        /// <summary>
        /// Only one of kmr and c32 is created, matching workingMode, and the other stays null, so
        /// each use sits behind a mode check.
        /// </summary>
        internal KMRControl kmr;
        internal C32Control c32;
        /// <summary>
        /// Uppercased names of events added through SubscribeToEHREvent; DoEvent forwards a KMR
        /// event to the page only when the first segment of its type is in this list.
        /// </summary>
        internal List<string> subscribedEvents;
        internal Control browserParent;
        public string configSiteUrl = string.Empty;
        public string c32LocalIpPort = string.Empty;
        internal OpModeType workingMode;
        /// <summary>
        /// True from VELRIRENComp_Begin until the form is closed; patient and encounter commits
        /// act on the viewer only while it is set.
        /// </summary>
        internal bool Loaded;

        internal string ptName = "";
        /// <summary>
        /// Patient handle as text, with "-1" meaning no patient is held; DoPatientCommit compares
        /// the incoming handle against it to decide whether to reload.
        /// </summary>
        internal string ptId = "-1";
        internal string usrName = "";
        internal long usrId = -1;
        internal string visitId = "-1";
        /// <summary>
        /// False when the site agency code starts with 'I', true otherwise; it selects the
        /// session-prefixed temporary file names deleted on close.
        /// </summary>
        internal bool IsCareView = false;

        /// <summary>
        /// Callback supplied by the host and invoked at the end of every close in C32 mode.
        /// </summary>
        internal SetCompleteType SetDone;
        public delegate void SetCompleteType();

        /// <summary>
        /// Everything runs inside one try, so a failure at any step shows a message box and leaves
        /// the later fields unset while the form itself is still created.
        /// </summary>
        public VELRIRENComp(OpModeType opMode, string site, CIA_CSS.ICSS_Session session, string localIpPort, SetCompleteType showdone) {
            try {
                InitializeComponent();
                this.SetAutoSizeMode(AutoSizeMode.GrowAndShrink);
                this.AutoSize = true;
                this.Dock = DockStyle.Fill;
                browserParent = this.splitContainer1.Panel2;
                this.c32LocalIpPort = localIpPort;
                this.SetDone = showdone;

                this.gSession = session;
                CheckIntf(this.gSession, "Session");

                // StartService throws when the session has no such service; CheckIntf then covers
                // the case where the found object lacks the interface and the as cast yields null.
                this.gPatient = this.StartService(typeof(CSS_Patient.PatientClass).GUID, "Patient") as CSS_Patient.ICSS_Patient;
                CheckIntf(this.gPatient, "Patient");

                this.gUser = this.StartService(typeof(CSS_User.UserClass).GUID, "User") as CSS_User.ICSS_User;
                CheckIntf(this.gUser, "User");

                this.gEncounter = this.StartService(typeof(CSS_Encounter.EncounterClass).GUID, "Encounter") as CSS_Encounter.ICSS_Encounter;
                CheckIntf(this.gEncounter, "Encounter");

                this.gSite = this.StartService(typeof(CSS_Site.SiteClass).GUID, "Site") as CSS_Site.ICSS_Site;
                CheckIntf(this.gSite, "Site");
                // An empty AgencyCode makes the index throw, which ends construction through the
                // catch below.
                this.IsCareView = (gSite.AgencyCode[0] == 'I') ? false : true;

                this.workingMode = opMode;
                this.configSiteUrl = site;

                this.usrName = gUser.Name;
                this.usrId = gUser.Handle;
                this.ptId = gPatient.Handle.ToString();
                this.ptName = gPatient.Name;
                this.visitId = "-1";
                this.subscribedEvents = new List<string>();
                // These three subscriptions are not entered in subscribedEvents, so Dispose
                // unsubscribes them separately by name.
                this.gSession.EventSubscribe("REFRESH", this);
                this.gSession.EventSubscribe("C32Data", this);
                this.gSession.EventSubscribe("C32Error", this);

                // Only the viewer matching the mode is created here; VELRIRENComp_Begin later
                // adds it to the lower panel.
                switch (this.workingMode) {
                    case OpModeType.KMR:
                        this.kmr = new KMRControl(this);
                        break;

                    case OpModeType.C32:
                        this.c32 = new C32Control(this);
                        break;

                    default:
                        break;
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "VELRIRENComp: C32 Viewer Constructor Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        internal static void CheckIntf(object intf, string entity) {
            if (null == intf)
                throw new ApplicationException(string.Format("Unable to access {0} object.", entity));
        }

        internal object StartService(Guid CLSID, string service) {
            object value = this.gSession.FindServiceByCLSID(CLSID);
            if (null == value)
                throw new ApplicationException(string.Format("Unable to start {0} service.", service));
            return value;
        }

        /// <summary>
        /// Delegates to the user service; Begin, Save and Print use it with CCDVIEWER, CCDSAVE and
        /// CCDPRINT.
        /// </summary>
        public bool HasSecurityKey(string KeyName) {
            return this.gUser.HasKey(KeyName);
        }

        /// <summary>
        /// Case-insensitive test of the tail of source: HasSuffix("Summary.PDF", ".pdf") compares
        /// ".PDF" with ".pdf" and returns true. A source shorter than the suffix returns false
        /// without comparing, and a null argument throws.
        /// </summary>
        internal bool HasSuffix(string source, string suffix) {
            bool returnValue = false;
            if (source.Length >= suffix.Length) {
                if (string.Compare(suffix, source.Substring(source.Length - suffix.Length), true) == 0) {
                    returnValue = true;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Must be called by the host after construction. KMR mode needs a provider and C32 mode
        /// needs the CCDVIEWER key, and both need a selected patient. On refusal it calls Close,
        /// which the FormClosing handler turns into hiding the form.
        /// </summary>
        public void VELRIRENComp_Begin() {
            this.Visible = true;
            // Loaded is set before the checks, and the closing handler clears it again on any
            // refusal.
            this.Loaded = true;
            if ((this.workingMode == OpModeType.KMR) && (this.gUser.IsProvider == false)) {
                MessageBox.Show("VELRIRENComp: You must be a Provider to use the KMR Viewer", "User Role.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            } else if ((this.workingMode == OpModeType.C32) && (this.HasSecurityKey("CCDVIEWER") == false)) {
                MessageBox.Show("VELRIRENComp: You must be authorized to use the C32 Viewer", "User Privilege.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            } else {
                // A handle of zero or less means no patient is selected.
                if (this.gPatient.Handle > 0) {
                    // Identity fields are read again because DoPatientCommit re-enters Begin after
                    // the patient changes.
                    this.usrName = gUser.Name;
                    this.usrId = gUser.Handle;
                    this.ptId = gPatient.Handle.ToString();
                    this.ptName = gPatient.Name;
                    switch (this.workingMode) {
                        case OpModeType.KMR:
                            this.btnSave.Enabled = false;
                            this.browserParent.Controls.Add(kmr);
                            // The viewer is stopped before each load, including a re-entry after a
                            // patient change.
                            this.kmr.KMR_Stop();
                            this.kmr.KMR_PostBrowser();
                            this.browserParent.PerformLayout();
                            break;

                        case OpModeType.C32:
                            // In C32 mode both buttons and the HTML and XML view options start
                            // disabled while the document is retrieved through the local address
                            // given to the constructor.
                            this.btnSave.Enabled = false;
                            this.btnPrint.Enabled = false;
                            this.browserParent.Controls.Add(c32);
                            c32.rdbShowHtml.Enabled = false;
                            c32.rdbShowXml.Enabled = false;
                            c32.C32_Stop();
                            c32.C32_RetrieveDoc(this.c32LocalIpPort);
                            this.browserParent.PerformLayout();
                            break;

                        default:
                            ShowBadSiteInfo();
                            break;

                    }
                } else {
                    MessageBox.Show("VELRIRENComp: You must select a patient first.", "User Action.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Makes the form match the size of sender. Called from another thread, it re-invokes
        /// itself on the UI thread, and since Invoke waits for that call, the monitor on this is
        /// held for its whole run.
        /// </summary>
        internal void VELRIRENComp_Resize(object sender, System.EventArgs e) {

            if (this.InvokeRequired) {
                Monitor.Enter(this);

                SizerDelegate del = new SizerDelegate(VELRIRENComp_Resize);
                try { this.Invoke(del, new Object[2] { sender, e }); }
                finally { Monitor.Exit(this); }

            } else {
                // When DoEvent passes the form itself as sender, the form is given its own current
                // size.
                Control ctl = (Control)sender;
                this.Height = ctl.Height;
                this.Width = ctl.Width;
            }
        }

        /// <summary>
        /// This method fires when a session event is received.
        /// </summary>
        void CIA_CSS.ICSS_SessionEvents.EventCallback(string eventType, string eventStub) {
            // COM event callbacks may arrive on another thread, so the work runs on the UI thread
            // through Invoke before any control is touched.
            if (this.InvokeRequired) {
                Monitor.Enter(this);
                evc del = new evc(DoEvent);
                try { this.Invoke(del, new Object[2] { eventType, eventStub }); }
                finally { Monitor.Exit(this); }

            } else {
                DoEvent(eventType, eventStub);
            }
        }

        /// <summary>
        /// Only the part of eventType before the first dot, in upper case, decides the action:
        /// "c32data.x" is handled as C32DATA. In KMR mode a subscribed event goes to the page's
        /// EHREvent script with the whole type uppercased, and REFRESH re-applies the size in both
        /// modes.
        /// </summary>
        internal void DoEvent(string eventType, string eventStub) {
            string[] evnt = eventType.Split('.');
            switch (this.workingMode) {
                case OpModeType.KMR:
                    // REFRESH reaches the script only if it was also added through
                    // SubscribeToEHREvent, because the constructor's subscription does not enter
                    // it in the list.
                    if ((this.subscribedEvents != null) && this.subscribedEvents.Contains(evnt[0].ToUpper())) {
                        this.kmr.DocumentInvokeScript("EHREvent", eventType.ToUpper(), eventStub);
                    }
                    if (evnt[0].ToUpper().CompareTo("REFRESH") == 0) {
                        this.VELRIRENComp_Resize(this, new EventArgs());
                    }
                    break;

                case OpModeType.C32:
                    if (evnt[0].ToUpper().CompareTo("REFRESH") == 0) {
                        this.VELRIRENComp_Resize(this, new EventArgs());
                    } else if (evnt[0].ToUpper().CompareTo("C32DATA") == 0) {
                        this.c32.HandleResponse(false, eventStub);
                    } else if (evnt[0].ToUpper().CompareTo("C32ERROR") == 0) {
                        this.c32.HandleResponse(true, eventStub);
                    }
                    break;

                default:
                    ShowBadSiteInfo();
                    break;
            }
        }

        void CSS_Patient.ICSS_PatientEvents.Canceled() {
        }

        /// <summary>
        /// Marshals to the UI thread in the same way as the session callback.
        /// </summary>
        void CSS_Patient.ICSS_PatientEvents.Committed() {
            if (this.InvokeRequired) {
                Monitor.Enter(this);
                CssToThisDelegate del = new CssToThisDelegate(DoPatientCommit);
                try { this.Invoke(del); }
                finally { Monitor.Exit(this); }

            } else {
                DoPatientCommit();
            }
        }

        /// <summary>
        /// Reloads the viewer when the committed patient differs from ptId. A missing HRN or Name,
        /// or no patient service, leaves ptId at "-1". A commit of the handle already held also
        /// sets ptId to "-1": with ptId "42", committing patient 42 gives "-1", and committing 42
        /// again then counts as a change and reloads.
        /// </summary>
        internal void DoPatientCommit() {
            try {
                // The visit is reset on every patient commit, whatever the outcome below.
                this.visitId = "-1";

                if (gPatient != null) {
                    if (null == gPatient.HRN)
                        this.ptId = "-1";
                    else if (null == gPatient.Name)
                        this.ptId = "-1";
                    else {
                        if (gPatient.Handle.ToString().CompareTo(this.ptId) != 0) {
                            this.ptId = gPatient.Handle.ToString();
                            this.ptName = gPatient.Name;
                            // Before Begin has run, or after the form is closed, only the fields
                            // are updated and nothing is reloaded.
                            if (this.Loaded) {
                                switch (this.workingMode) {
                                    case OpModeType.KMR:
                                        this.VELRIRENComp_Begin();
                                        break;
                                    case OpModeType.C32:
                                        this.VELRIRENComp_Begin();
                                        break;
                                    default:
                                        this.ShowBadSiteInfo();
                                        break;
                                }
                            }
                        } else {
                            this.ptId = "-1";
                        }
                    }
                } else {
                    this.ptId = "-1";
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "VELRIRENComp: Patient Committed Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        string CSS_Patient.ICSS_PatientEvents.Pending(bool Silent) {
            return (null);
        }

        void CSS_Encounter.ICSS_EncounterEvents.Canceled() {
        }

        void CSS_Encounter.ICSS_EncounterEvents.Committed() {
            if (this.InvokeRequired) {
                Monitor.Enter(this);
                CssToThisDelegate del = new CssToThisDelegate(DoEncounterCommit);
                try { this.Invoke(del); }
                finally { Monitor.Exit(this); }

            } else {
                DoEncounterCommit();
            }
        }

        /// <summary>
        /// Only the KMR viewer reacts to an encounter change; C32 mode ignores it, and nothing
        /// happens before Begin or after closing.
        /// </summary>
        internal void DoEncounterCommit() {
            if (this.Loaded) {
                try {
                    switch (this.workingMode) {
                        case OpModeType.KMR:
                            this.kmr.DoEncounterCommit();
                            break;

                        case OpModeType.C32:
                            break;

                        default:
                            ShowBadSiteInfo();
                            break;
                    }
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message, "VELRIRENComp: EncounterEvent Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        string CSS_Encounter.ICSS_EncounterEvents.Pending(bool Silent) {
            return (null);
        }

        void CSS_User.ICSS_UserEvents.Canceled() {
        }

        /// <summary>
        /// Stops the active viewer's browser when the user changes; unlike the patient and
        /// encounter handlers, it calls the control directly on the calling thread.
        /// </summary>
        void CSS_User.ICSS_UserEvents.Committed() {
            switch (this.workingMode) {
                case OpModeType.KMR:
                    this.kmr.Kmr_StopBrowser();
                    break;

                case OpModeType.C32:
                    this.c32.C32_StopBrowser();
                    break;

                default:
                    break;
            }
        }

        string CSS_User.ICSS_UserEvents.Pending(bool Silent) {
            return (null);
        }

        void CIA_CSS.ICSS_SessionEvents.RPCCallback(int iarg0, string sarg1) {
        }

        void CIA_CSS.ICSS_SessionEvents.RPCCallbackError(int iarg0, int iarg1, string sarg2) {
        }

        /// <summary>
        /// Adds an event for forwarding to the KMR page. The name is stored uppercased, so "Foo"
        /// and "FOO" make one entry and the second call subscribes nothing. The session receives
        /// the name as given, and nothing happens when there is no session.
        /// </summary>
        public void SubscribeToEHREvent(string eventName) {
            if (null != this.gSession) {
                if (this.subscribedEvents == null) {
                    this.subscribedEvents = new List<string>();
                }
                if (!this.subscribedEvents.Contains(eventName.ToUpper())) {
                    this.subscribedEvents.Add(eventName.ToUpper());
                    this.gSession.EventSubscribe(eventName, this);
                }
            }
        }

        /// <summary>
        /// Unsubscribes every listed name from the session but keeps the list itself; Dispose later
        /// clears it.
        /// </summary>
        internal void UnsubscribeToEHREvents() {
            if ((this.subscribedEvents != null) && (this.subscribedEvents.Count > 0)) {
                foreach (string eventName in this.subscribedEvents) {
                    this.gSession.EventUnsubscribe(eventName, this);
                }
            }
        }

        /// <summary>
        /// Saves the C32 document in the format picked by the dialog's 1-based filter index: 1 PDF,
        /// 2 HTML, 3 XML. It requires C32 mode and the CCDSAVE key.
        /// </summary>
        internal void btnSave_Click(object sender, EventArgs e) {
            if (this.workingMode == OpModeType.C32) {
                if (this.HasSecurityKey("CCDSAVE") == true) {
                    this.saveFileDialog1.Filter = "PDF File|*.pdf|Web Page|*.html|Xml File|*.xml";
                    this.saveFileDialog1.Title = "Save C32 File";
                    if (this.saveFileDialog1.ShowDialog() == DialogResult.OK) {
                        if ((this.saveFileDialog1.FilterIndex > 0)
                            && (this.saveFileDialog1.FilterIndex <= 3)
                            && (this.saveFileDialog1.FileName.Length > 0)) {

                            BRIRITOR32Client.DocumentOutputFormat format = (this.saveFileDialog1.FilterIndex == 1) ? BRIRITOR32Client.DocumentOutputFormat.PDF
                                : (this.saveFileDialog1.FilterIndex == 3) ? BRIRITOR32Client.DocumentOutputFormat.XML : BRIRITOR32Client.DocumentOutputFormat.HTML;
                            // A name already ending in .pdf, .html, .xml or .txt is kept as typed.
                            // Otherwise the filter's extension is appended, so "summary" with
                            // filter 1 becomes "summary.pdf". The format reported and the content
                            // written always follow the filter index, not the extension.
                            Regex r = new Regex(@"(?<1>\.(pdf|html|xml|txt))$");
                            Match m = r.Match(this.saveFileDialog1.FileName.ToLower());
                            if (false == m.Success) {
                                switch (this.saveFileDialog1.FilterIndex) {
                                    case 1:
                                        this.saveFileDialog1.FileName = this.saveFileDialog1.FileName + ".pdf";
                                        format = BRIRITOR32Client.DocumentOutputFormat.PDF;
                                        break;
                                    case 2:
                                        this.saveFileDialog1.FileName = this.saveFileDialog1.FileName + ".html";
                                        format = BRIRITOR32Client.DocumentOutputFormat.HTML;
                                        break;
                                    case 3:
                                        this.saveFileDialog1.FileName = this.saveFileDialog1.FileName + ".xml";
                                        format = BRIRITOR32Client.DocumentOutputFormat.XML;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            // The access is reported before anything is written, so it is sent
                            // even when the PDF options dialog is later cancelled.
                            this.c32.traffic.ShowDocumentAccess(this.c32.msgIdUniquePart, this.gPatient.Handle.ToString(), BRIRITOR32Client.DocumentOutputDestination.FILE, format);
                            // OpenFile creates the file at the chosen name, and each branch below
                            // closes the stream itself. A PDF is left to the converter, which
                            // writes it by name once its options are confirmed.
                            Stream dataStream = (this.saveFileDialog1.FilterIndex == 1) ? Stream.Null : this.saveFileDialog1.OpenFile();
                            EvoPdf.HtmlToPdf.PdfConverter pdfConverter = null;
                            switch (this.saveFileDialog1.FilterIndex) {
                                default:
                                    break;

                                case 1:
                                    // The stream is closed at once because the converter writes to
                                    // the file by its name.
                                    dataStream.Close();
                                    BEHCCDPdf c32Pdf = new BEHCCDPdf();
                                    try {
                                        // Index 0 leaves the converter's default key size; 1
                                        // selects 128-bit and any higher index 256-bit.
                                        c32Pdf.cmbEncryption.SelectedIndex = 0;
                                        if (c32Pdf.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                                            pdfConverter = new EvoPdf.HtmlToPdf.PdfConverter();

                                            pdfConverter.AvoidImageBreak = true;
                                            pdfConverter.JavaScriptEnabled = true;

                                            StringBuilder lmtMeta = new StringBuilder("EVOPDF_LICENSE_KEY_PLACEHOLDER");
                                            for (int i = 0; i < lmtMeta.Length; i++) {
                                                lmtMeta[i] = (char)(lmtMeta[i] + 1);
                                            }
                                            pdfConverter.LicenseKey = lmtMeta.ToString();

                                            PdfSecurityOptions pdfSecurityOptions = pdfConverter.PdfSecurityOptions;
                                            // Key size and permissions are applied only when a
                                            // password is entered; with an empty password the PDF
                                            // is written without these settings.
                                            if ((c32Pdf.txtPassword.Text != null) && (c32Pdf.txtPassword.Text.Length > 0)) {
                                                pdfSecurityOptions.UserPassword = c32Pdf.txtPassword.Text;
                                                int x = c32Pdf.cmbEncryption.SelectedIndex;
                                                if (x > 0) {
                                                    if (x == 1) {
                                                        pdfSecurityOptions.KeySize = EvoPdf.HtmlToPdf.EncryptionKeySize.Bit128;
                                                    } else {
                                                        pdfSecurityOptions.KeySize = EvoPdf.HtmlToPdf.EncryptionKeySize.Bit256;
                                                    }
                                                }
                                                pdfSecurityOptions.CanAssembleDocument = c32Pdf.chkCanAssemble.Checked;
                                                pdfSecurityOptions.CanCopyContent = c32Pdf.chkCanCopy.Checked;
                                                pdfSecurityOptions.CanEditContent = c32Pdf.chkCanEdit.Checked;
                                                pdfSecurityOptions.CanFillFormFields = c32Pdf.chkCanFillForms.Checked;
                                                pdfSecurityOptions.CanPrint = c32Pdf.chkCanPrint.Checked;
                                            }
                                            // The PDF is rendered from the HTML the browser
                                            // currently shows.
                                            pdfConverter.SavePdfFromHtmlStringToFile(this.c32.C32Browser.DocumentText, saveFileDialog1.FileName);
                                        }
                                    } finally {
                                        // The options dialog is disposed whether the user
                                        // confirmed, cancelled or the conversion threw.
                                        c32Pdf.Dispose();
                                    }
                                    break;

                                case 2:
                                    // The true flag only affects GetPreamble; GetBytes returns no
                                    // byte-order mark, so the file holds the bare UTF-8 text.
                                    byte[] infoHtml = new UTF8Encoding(true).GetBytes(this.c32.C32Browser.DocumentText);
                                    dataStream.Write(infoHtml, 0, infoHtml.Length);
                                    dataStream.Close();
                                    break;

                                case 3:
                                    // An empty string from GetXmlFile means no document is loaded,
                                    // and the file created by OpenFile is then closed empty after
                                    // the warning.
                                    string xmlData = this.c32.GetXmlFile();
                                    if (xmlData.Length > 0) {
                                        byte[] infoXml = new UTF8Encoding(true).GetBytes(xmlData);
                                        // Trailing zero bytes are dropped: for 10 bytes ending in
                                        // two zeros, lenxml moves from 9 to 7 and 8 bytes are
                                        // written. The scan stops at index 0, so at least one byte
                                        // is always written.
                                        int lenxml = infoXml.Length - 1;
                                        while ((lenxml > 0) && (infoXml[lenxml] == 0)) {
                                            lenxml--;
                                        }
                                        dataStream.Write(infoXml, 0, lenxml + 1);
                                    } else {
                                        MessageBox.Show("VELRIRENComp: You must Load the patient data before saving.", this.saveFileDialog1.Title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    }
                                    dataStream.Close();
                                    break;

                            } //switch
                        }
                    }
                } else {
                    MessageBox.Show("VELRIRENComp: You do not have the required security key for this operation.", "Security Key Error.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            } else {
                MessageBox.Show("VELRIRENComp: Site type does not support Save operations.", "Site Type Error.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// In C32 mode, printing needs the CCDPRINT key and reports the access as a print in HTML
        /// format before opening the browser's print dialog. KMR mode prints with no key check, and
        /// other modes do nothing.
        /// </summary>
        internal void btnPrint_Click(object sender, EventArgs e) {
            if (this.workingMode == OpModeType.C32) {
                if (this.HasSecurityKey("CCDPRINT") == true) {
                    this.c32.traffic.ShowDocumentAccess(this.c32.msgIdUniquePart, this.gPatient.Handle.ToString(), BRIRITOR32Client.DocumentOutputDestination.PRINT, BRIRITOR32Client.DocumentOutputFormat.HTML);
                    this.c32.C32Browser.ShowPrintDialog();
                } else {
                    MessageBox.Show("VELRIRENComp: You do not have the required security key for this operation.", "Security Key Error.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            } else {
                if (this.workingMode == OpModeType.KMR) {
                    this.kmr.KmrBrowser.ShowPrintDialog();
                }
            }
        }

        internal void ShowBadSiteInfo() {
            MessageBox.Show("VELRIRENComp: Unknown Site Type: " + (int)this.workingMode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// Closing is cancelled so the form is only hidden and can be shown again through Begin;
        /// clearing Loaded stops later patient and encounter commits from reloading it.
        /// </summary>
        private void VELRIRENComp_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            if (e != null) {
                e.Cancel = true;
            }
            this.Visible = false;
            this.Loaded = false;
            if (this.workingMode == OpModeType.C32) {
                if (this.c32.C32Browser != null) {
                    // The page is blanked and the browser stopped, and pending finalizers are
                    // waited on, before the temporary files below are deleted.
                    this.c32.C32Browser.DocumentText = "";
                    this.c32.C32_StopBrowser();
                    GC.WaitForPendingFinalizers();
                }
                if ((this.c32.msgIdUniquePart != null) && (this.c32.msgIdUniquePart.Length > 0)) {
                    // Temporary files are named from msgIdUniquePart. For id "abc" outside
                    // CareView it removes C:\c32\abc.html, C:\c32\abc.xml and C:\c32\xml-abc.html;
                    // in CareView with SessionID 7 the names start with C:\c32\S7_ instead.
                    string dirpath = (this.IsCareView) ? "C:\\c32\\S" + this.gSession.SessionID + "_" : "C:\\c32\\";
                    string delFile = dirpath + this.c32.msgIdUniquePart;
                    if (File.Exists(delFile + ".html")) {
                        File.Delete(delFile + ".html");
                    }
                    if (File.Exists(delFile + ".xml")) {
                        File.Delete(delFile + ".xml");
                    }
                    dirpath = (this.IsCareView) ? "C:\\c32\\S" + this.gSession.SessionID + "_xml-" : "C:\\c32\\xml-";
                    delFile = dirpath + this.c32.msgIdUniquePart + ".html";
                    if (File.Exists(delFile)) {
                        File.Delete(delFile);
                    }
                    // Clearing the id keeps a later close from deleting under the same names
                    // again.
                    this.c32.msgIdUniquePart = "";
                }
                // SetDone is called on every close in C32 mode, whether or not any files were
                // found.
                this.SetDone();
            } else {
                if (this.workingMode == OpModeType.KMR) {
                    this.kmr.Kmr_StopBrowser();
                }
            }
        }

        /// <summary>
        /// Each release step has its own try, so a failing unsubscribe or COM release still lets
        /// the others run. base.Dispose, the disposed flag and dropping gSession always happen in
        /// the finally.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (!this.disposed) {
                try {
                    if (disposing) {
                        try {
                            // Only one of c32 and kmr is stopped and disposed, matching the single
                            // control created in the constructor.
                            this.splitContainer1.Panel2.Controls.Clear();
                            if (this.c32 != null) {
                                this.c32.C32_Stop();
                                this.c32.Dispose();
                            } else if (this.kmr != null) {
                                this.kmr.KMR_Stop();
                                this.kmr.Dispose();
                            }
                        } catch (Exception ex1) {
                            string error = "VELRIRENComp:Dispose Controls: " + ex1.Message;
                            MessageBox.Show(error, "VELRIRENComp Dispose Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }

                        try {
                            if (this.subscribedEvents != null) {
                                foreach (string eventName in this.subscribedEvents) {
                                    gSession.EventUnsubscribe(eventName, this);
                                }
                                this.subscribedEvents = null;
                            }
                            // The three fixed subscriptions from the constructor are removed here
                            // because they are not in subscribedEvents.
                            gSession.EventUnsubscribe("REFRESH", this);
                            gSession.EventUnsubscribe("C32Data", this);
                            gSession.EventUnsubscribe("C32Error", this);
                        } catch (Exception ex3) {
                            string error = "VELRIRENComp:Dispose Subscribed Events: " + ex3.Message;
                            MessageBox.Show(error, "VELRIRENComp Dispose Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        } finally {
                            this.subscribedEvents = null;
                        }

                        if (null != this.gSite) {
                            try {
                                // Service references are released and nulled one at a time in this
                                // order: site, encounter, patient, user.
                                if (Marshal.IsComObject(this.gSite)) Marshal.ReleaseComObject(this.gSite);
                            } catch (Exception ex5) {
                                string error = "VELRIRENComp:Marshal.ReleaseComObject:Site: " + ex5.Message;
                                MessageBox.Show(error, "VELRIRENComp Dispose Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            } finally {
                                this.gSite = null;
                            }
                        }

                        if (null != this.gEncounter) {
                            try {
                                if (Marshal.IsComObject(this.gEncounter)) Marshal.ReleaseComObject(this.gEncounter);
                            } catch (Exception ex6) {
                                string error = "VELRIRENComp:Marshal.ReleaseComObject:Encounter: " + ex6.Message;
                                MessageBox.Show(error, "VELRIRENComp Dispose Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            } finally {
                                this.gEncounter = null;
                            }
                        }

                        if (null != this.gPatient) {
                            try {
                                if (Marshal.IsComObject(this.gPatient)) Marshal.ReleaseComObject(this.gPatient);
                            } catch (Exception ex7) {
                                string error = "VELRIRENComp:Marshal.ReleaseComObject:Patient: " + ex7.Message;
                                MessageBox.Show(error, "VELRIRENComp Dispose Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            } finally {
                                this.gPatient = null;
                            }
                        }

                        if (null != this.gUser) {
                            try {
                                if (Marshal.IsComObject(this.gUser)) Marshal.ReleaseComObject(this.gUser);
                            } catch (Exception ex8) {
                                string error = "VELRIRENComp:Marshal.ReleaseComObject:User: " + ex8.Message;
                                MessageBox.Show(error, "VELRIRENComp Dispose Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            } finally {
                                this.gUser = null;
                            }
                        }

                        if (disposing && (components != null)) {
                            this.components.Dispose();
                            this.components = null;
                        }
                    }
                } catch (Exception ex9) {
                    string error = "VELRIRENComp.Dispose: " + ex9.Message;
                    MessageBox.Show(error, "VELRIRENComp.Dispose Dispose Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                } finally {
                    base.Dispose(disposing);
                    if (disposing) {
                        GC.SuppressFinalize(this);
                    }
                    this.disposed = true;
                    this.gSession = null;
                }
            }
        }
    }
}
