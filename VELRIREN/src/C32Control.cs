/*
 * Two WinForms user controls host embedded web browsers inside a VELRIRENComp parent, which they
 * reach through the field top for session, patient, encounter, user and toolbar state. KMRControl
 * posts user, patient, visit and a session token as a form to the configured site URL, passes
 * subscribed events on to the page's script, and gives that script getters for context and ways to
 * fire events. C32Control asks a traffic client for a patient's documents. When HandleResponse
 * reports success, it decrypts the matching file under C:\c32\ and streams it into its browser as
 * HTML or XML. Each control rebuilds its browser before posting again once a post was sent or the
 * browser was stopped, and moves calls made from other threads onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Threading;

namespace VELRIREN
{
    /// <summary>
    /// Browser host that posts session context to a site and exchanges events with the loaded page
    /// through its script bridge.
    /// </summary>
    public class KMRControl : UserControl
    {
        /// <summary>
        /// Parent component; session, patient, encounter, user, subscription list and toolbar
        /// buttons are all read or set through it.
        /// </summary>
        private VELRIRENComp top;
        
        /// <summary>
        /// True once the current page finished loading; DoEvent forwards nothing until then, and
        /// each new post clears it.
        /// </summary>
        private bool browserPosted = false;
        /// <summary>
        /// Set after a navigate was issued, so the next post tears down and rebuilds the browser
        /// instead of reusing it.
        /// </summary>
        private bool browserPostSent = false;
        /// <summary>
        /// Set by Kmr_StopBrowser so that a post after a stop builds a new browser even if nothing
        /// was sent before.
        /// </summary>
        private bool browserForceRepost = false;

        /// <summary>
        /// These delegates let each public entry point re-invoke itself on the UI thread with the
        /// same arguments.
        /// </summary>
        private delegate void DocumentInvokeScriptDelegate(string scriptFunc, string eventType, string eventStub);
        private delegate void KmrStopDelegate();
        private delegate void KMR_PostBrowserDelegate();

#region Dispose
        private System.ComponentModel.IContainer components = null;
        private bool disposed = false;
        /// <summary>
        /// Runs its body only once; disposed is set in finally even if the base dispose throws, and
        /// top is dropped so the control stops referencing its parent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                try
                {
                    if (disposing && (this.components != null))
                    {
                        this.components.Dispose();
                        this.components = null;
                    }

                    base.Dispose(disposing);

                    top = null;
                }
                finally
                {
                    this.disposed = true;
                }
            }
        }
#endregion Dispose

#region KMR Alert Form

#region InitializeComponent
        internal System.Windows.Forms.WebBrowser KmrBrowser;

        /// <summary>
        /// The designer browser gets no DocumentCompleted handler and no ObjectForScripting; those
        /// are attached only to the browsers that KMR_PostBrowser builds on a repost.
        /// </summary>
        private void InitializeComponent()
        {
            this.KmrBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // Browser
            // 
            this.KmrBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KmrBrowser.Location = new System.Drawing.Point(0, 0);
            this.KmrBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.KmrBrowser.Name = "KmrBrowser";
            this.KmrBrowser.Size = new System.Drawing.Size(20, 20);
            this.KmrBrowser.TabIndex = 0;
            // 
            // AlertWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.KmrBrowser);
            this.Name = "KMRControl";
            this.Size = new System.Drawing.Size(0,0);
            this.ResumeLayout(false);
        }
#endregion

        // This control for viewing external clinic websites
        public KMRControl(VELRIRENComp parent)
        {
            // Stored before InitializeComponent because every later member reads state through the
            // parent.
            top = parent;
            this.Dock = (System.Windows.Forms.DockStyle.Fill);
            this.InitializeComponent();
        }

        /// <summary>
        /// Forwards an event to page script only when its first dot-separated segment is
        /// subscribed, e.g. "patient.select" checks "PATIENT" and passes "PATIENT.SELECT" to the
        /// script function EHREvent.
        /// </summary>
        public void DoEvent(string eventType, string eventStub)
        {
            String[] s;

            s = eventType.Split(new Char[] {'.'});

            // The page must have finished loading and the parent must hold a subscription list; a
            // null list means nothing is forwarded.
            if (this.browserPosted && (top.subscribedEvents != null) && top.subscribedEvents.Contains(s[0].ToUpper()))
            {
                this.DocumentInvokeScript("EHREvent", eventType.ToUpper(), eventStub);
            }
        }

        /// <summary>
        /// Marks the page ready for DoEvent; attached only to browsers created in KMR_PostBrowser.
        /// </summary>
        internal void Browser_DocumentCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.browserPosted = true;
        }

        /// <summary>
        /// Calls a named function in the loaded page with the event type and stub as its two
        /// arguments, switching to the UI thread first when needed.
        /// </summary>
        internal void DocumentInvokeScript(string scriptFunc, string eventType, string eventStub)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // The control's monitor is held while the call waits on the UI thread, so
                    // cross-thread callers go through Invoke one at a time.
                    Monitor.Enter(this);
                    DocumentInvokeScriptDelegate dSc = new DocumentInvokeScriptDelegate(this.DocumentInvokeScript);
                    try { this.Invoke(dSc, new object[] { scriptFunc, eventType, eventStub }); }
                    finally { Monitor.Exit(this); }
                }
                else
                    this.KmrBrowser.Document.InvokeScript(scriptFunc, new Object[] { eventType, eventStub });
            }
            catch (Exception ex)
            {
                // Any failure, such as no document being loaded yet, is reported in a message box
                // rather than thrown to the caller.
                MessageBox.Show(ex.Message, "KmrControl: Document Invoke Script Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Stops and disposes the browser, drops event subscriptions, and flags that the next post
        /// must build a fresh browser.
        /// </summary>
        public void Kmr_StopBrowser()
        {
            if (this.InvokeRequired)
            {
                Monitor.Enter(this);
                KmrStopDelegate dSc = new KmrStopDelegate(this.Kmr_StopBrowser);
                try { this.Invoke(dSc); }
                finally { Monitor.Exit(this); }
                return;
            }

            if (this.KmrBrowser != null)
            {
                this.browserPostSent = false;
                this.browserForceRepost = false;
                this.KmrBrowser.Stop();
                // Pumps window messages at least once and until the browser reports it is no
                // longer busy, so disposal follows the stop taking effect.
                do { Application.DoEvents(); } while (this.KmrBrowser.IsBusy);
                // Subscriptions belong to the page being torn down; a new page must register again
                // through SubscribeToEHREvent.
                top.UnsubscribeToEHREvents();
                top.subscribedEvents = new List<string>();
                // Removed from Controls and unhooked before disposal, and the field nulled so
                // later code sees there is no browser.
                this.Controls.Remove(KmrBrowser);
                KmrBrowser.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(this.Browser_DocumentCompleted);
                this.KmrBrowser.Dispose();
                this.KmrBrowser = null;
            }
            // Set even when no browser existed, so a following KMR_PostBrowser always rebuilds
            // one.
            this.browserForceRepost = true;
        }
        /// <summary>
        /// Builds the form body from the parent's user, patient, visit and token values and POSTs
        /// it to the configured site URL in the browser.
        /// </summary>
        internal void KMR_PostBrowser()
        {
            if (this.InvokeRequired)
            {
                Monitor.Enter(this);
                KMR_PostBrowserDelegate dSc = new KMR_PostBrowserDelegate(this.KMR_PostBrowser);
                try { this.Invoke(dSc); }
                finally { Monitor.Exit(this); }
                return;
            }

            try
            {
                // Print is enabled and Save disabled for this view, and the ready flag cleared
                // until the new page completes.
                top.btnPrint.Enabled = true;
                top.btnSave.Enabled = false;
                browserPosted = false;
                // A browser that already posted, or was stopped, is replaced; the new one hooks
                // DocumentCompleted and exposes this control to page script.
                if (browserPostSent || browserForceRepost)
                {
                    this.Kmr_StopBrowser();

                    this.KmrBrowser = new System.Windows.Forms.WebBrowser();
                    this.KmrBrowser.Dock = (System.Windows.Forms.DockStyle.Fill);
                    this.KmrBrowser.Location = new System.Drawing.Point(0, 0);
                    this.KmrBrowser.MinimumSize = new System.Drawing.Size(20, 20);
                    this.KmrBrowser.MaximumSize = new System.Drawing.Size(0, 0);
                    this.KmrBrowser.Name = "Browser";
                    this.KmrBrowser.AutoSize = true;
                    this.KmrBrowser.TabIndex = 0;
                    this.KmrBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.Browser_DocumentCompleted);

                    this.KmrBrowser.AllowWebBrowserDrop = false;
                    this.KmrBrowser.IsWebBrowserContextMenuEnabled = false;
                    this.KmrBrowser.WebBrowserShortcutsEnabled = false;

                    // Lets script in the loaded page call this control's public methods, such as
                    // the getters and event-firing methods below.
                    this.KmrBrowser.ObjectForScripting = this;

                    this.Controls.Add(this.KmrBrowser);
                    this.PerformLayout();
                }

                top.Refresh();

                string postData;
                // Index order matters for the format strings: 0 user name, 1 user id, 2 visit id,
                // 3 token, 4 patient name, 5 patient id; only the names and the token are
                // URL-encoded.
                object[] Parms = 
                    {
                        System.Net.WebUtility.UrlEncode(top.usrName), top.usrId, top.visitId,
                        System.Net.WebUtility.UrlEncode(GetMSCSessionToken()),
                        System.Net.WebUtility.UrlEncode(top.ptName), top.ptId
                    };
                // Three shapes: a visit and a patient send all fields; a patient alone drops
                // visitId; otherwise only user and token are sent. E.g. visitId "-1" with ptId
                // "42" takes the second branch.
                if ((top.visitId.CompareTo("-1") != 0) && (top.ptId != null) && (top.ptId.Length > 0) && (top.ptId.CompareTo("-1") != 0))
                {
                    postData = string.Format("userName={0}&userId={1}&patientName={4}&patientId={5}&visitId={2}&token={3}", Parms);
                }
                else if ((top.ptId != null) && (top.ptId.Length > 0) && (top.ptId.CompareTo("-1") != 0))
                {
                    postData = string.Format("userName={0}&userId={1}&patientName={4}&patientId={5}&token={3}", Parms);
                }
                else
                {
                    postData = string.Format("userName={0}&userId={1}&token={3}", Parms);
                }

                // The body goes out as ASCII bytes with a form-urlencoded content type on the
                // Navigate call.
                byte[] Data = System.Text.Encoding.ASCII.GetBytes(postData);

                //Finally redirect to the required Url.

                this.KmrBrowser.Navigate(top.configSiteUrl, "",
                    Data, "Content-Type: application/x-www-form-urlencoded\r\n");

                // Recorded only after Navigate returns, so a failed post does not by itself force
                // a rebuild on the next attempt.
                this.browserPostSent = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KmrControl: KMR_PostBrowser Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Outer stop entry point; it only delegates to Kmr_StopBrowser.
        /// </summary>
        internal void KMR_Stop()
        {
            this.Kmr_StopBrowser();
        }
#endregion KMR Alert  Form

#region Functions available to CPRS Functions
        /// <summary>
        /// Lets page script fire a local event through the parent's session; with no session the
        /// user is told and nothing is fired.
        /// </summary>
        public void FireLocalEvent(string eventName, string subInfo)
        {
            try
            {
                if (top.gSession != null)
                {
                    top.gSession.EventFireLocal(eventName, subInfo);
                    return;
                }
                else
                {
                    MessageBox.Show("KmrControl: Local event: '" + eventName + "' Requested without a valid session.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KmrControl: FileLocalEvent Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same as FireLocalEvent but sends the event to the given recipients through the session.
        /// </summary>
        public void FireRemoteEvent(string eventName, string subInfo, string recipients)
        {
            try
            {
                if (top.gSession != null)
                {
                    top.gSession.EventFireRemote(eventName, subInfo, recipients);
                    return;
                }
                else
                {
                    MessageBox.Show("KmrControl: Remote event: '" + eventName + "' Requested without a valid session.");
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "KmrControl: FireRemoteEvent Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Context getters for page script: ids fall back to "-1" and names to "" when the parent
        /// holds no patient, encounter or user.
        /// </summary>
        public string GetPatientId()
        {
            if (top.gPatient == null)
                return "-1";
            else
                return top.gPatient.HRN;
        }
        public string GetPatientName()
        {
            if (top.gPatient == null)
                return "";
            else
                return top.gPatient.Name;
        }
        public string GetProviderId()
        {
            if (top.gEncounter == null)
                return "-1";
            else
                return top.gEncounter.Provider.ToString();
        }
        public string GetProviderName()
        {
            if (top.gEncounter == null)
                return "";
            else
                return top.gEncounter.ProviderName;
        }
        public string GetLocationID()
        {
            if (top.gEncounter == null)
                return "-1";
            else
                return top.gEncounter.Location.ToString();
        }
        /// <summary>
        /// Unlike the other name getters, this returns "-1" when there is no encounter.
        /// </summary>
        public string GetLocationName()
        {
            if (top.gEncounter == null)
                return "-1";
            else
                return top.gEncounter.LocationName;
        }
        /// <summary>
        /// Returns the fourth ';'-separated field of the visit string only when it differs from the
        /// parent's visitId. E.g. "a;b;c;d" with visitId "c" gives "d"; fewer than four fields give
        /// "-1".
        /// </summary>
        public string GetVisitId()
        {
            string visit = "-1";
            if ((top.gEncounter != null) && (top.gEncounter.VisitStr != null) && (top.gEncounter.VisitStr.Length > 0))
            {
                string[] s = top.gEncounter.VisitStr.Split(new Char[] { ';' });
                if (s.Length > 3)
                {
                    if (top.visitId.CompareTo(s[3]) != 0)
                    {
                        visit = s[3];
                    }
                }
            }
            return visit;
        }
        /// <summary>
        /// Returns the encounter's raw visit string, or "" when there is no encounter or the string
        /// is empty.
        /// </summary>
        public string GetVisitStr()
        {
            string visit = "";

            if ((top.gEncounter != null) &&
                (top.gEncounter.VisitStr != null) &&
                (top.gEncounter.VisitStr.Length > 0))
            {
                visit = top.gEncounter.VisitStr;
            }

            return visit;
        }
        public string GetUserName()
        {
            if (top.gUser == null)
                return "";
            else
                return top.gUser.Name;
        }
        public string GetUserId()
        {
            if (top.gUser == null)
                return "-1";
            else
                return top.gUser.Handle.ToString();
        }
        /// <summary>
        /// Gets a token from the session via the "XUS GET TOKEN" call; any failure, including a
        /// missing session, is shown and yields "".
        /// </summary>
        public string GetMSCSessionToken()
        {
            try
            {
                string token = top.gSession.CallRPCStr("XUS GET TOKEN",null);

                return token;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KmrControl: GetToken Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }
        /// <summary>
        /// Page script registers event names here; DoEvent later checks them against incoming
        /// events.
        /// </summary>
        public void SubscribeToEHREvent(string eventName)
        {
            top.SubscribeToEHREvent(eventName);
        }
        /// <summary>
        /// Syncs the parent's visitId with the third ';'-field of the visit string and reposts when
        /// a visit was already set or it changed. E.g. visitId "-1" and "x;y;z" sets "z" and
        /// reposts; visitId "z" with the same string still reposts.
        /// </summary>
        public void DoEncounterCommit()
        {
            bool encChg = false;

            if (top.visitId.CompareTo("-1") != 0)
            {
                encChg = true;
            }

            if ((top.gEncounter != null) && (top.gEncounter.VisitStr != null) && (top.gEncounter.VisitStr.Length > 0))
            {
                string[] s = top.gEncounter.VisitStr.Split(new Char[] {';'});
                if (s.Length > 2)
                {
                    if (top.visitId.CompareTo(s[2]) != 0)
                    {
                        top.visitId = s[2];
                        encChg = true;
                    }                    
                }
            }
            else
            {
                // With no usable visit string the stored visit is cleared, which keeps visitId out
                // of the next post's form.
                top.visitId = "-1";
            }
            if (encChg)
            {
                this.KMR_PostBrowser();
            }
        }
#endregion Functions available to CPRS Functions
    }

    /// <summary>
    /// Shows a patient document fetched through the traffic client, decrypting the local file and
    /// streaming it into an embedded browser.
    /// </summary>
    public class C32Control : System.Windows.Forms.UserControl, IDisposable
    {
        private delegate void C32StopDelegate();
        private delegate void C32_PostBrowserDelegate();
        /// <summary>
        /// Callback shape for HandleResponse: an error flag and a '^'-separated response string.
        /// </summary>
        private delegate void ResponseHandler(Boolean Error, string responseData);

        private System.ComponentModel.IContainer components = null;
        
        private bool disposed = false;

        private VELRIRENComp top;
        
        private bool browserPostSent = false;
        private bool browserForceRepost = false;

        /// <summary>
        /// Client created in the constructor for the parent's session; it lists and requests
        /// documents and is disposed with the control.
        /// </summary>
        public BRIRITOR32Client.BRIRITOR32Traffic traffic;
        /// <summary>
        /// Identifier from a successful response; it names the files under C:\c32\ and supplies the
        /// key and IV text for decryption. Empty after an error.
        /// </summary>
        public string msgIdUniquePart;

        /// <summary>
        /// Stream currently feeding the browser and the file under it, kept as fields because the
        /// browser reads them after C32_PostBrowser returns.
        /// </summary>
        private CryptoStream decryptStream = null;
        private FileStream encryptedFile = null;

#region Dispose
        /// <summary>
        /// Releases the client and open streams, then deletes the three files this message id may
        /// have produced; fields are nulled in finally even after an error.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                try
                {
                    if (traffic != null)
                    {
                        traffic.Dispose();
                        traffic = null;
                    }

                    if (decryptStream != null)
                    {
                        decryptStream.Close();
                        decryptStream.Dispose();
                        decryptStream = null;
                    }

                    if (encryptedFile != null)
                    {
                        encryptedFile.Close();
                        encryptedFile.Dispose();
                        encryptedFile = null;
                    }

                    // Prefix is "C:\c32\S<SessionID>_" at a CareView site and "C:\c32\" otherwise,
                    // e.g. id "ab12" gives "C:\c32\ab12.html" and "C:\c32\ab12.xml".
                    string fName = (top.IsCareView ? ("C:\\c32\\S" + top.gSession.SessionID + "_") : "C:\\c32\\") + msgIdUniquePart;
                    if (File.Exists(fName + ".html")) File.Delete(fName + ".html");
                    if (File.Exists(fName + ".xml")) File.Delete(fName + ".xml");

                    // The XML rendering lives in a separate "xml-" prefixed HTML file, e.g.
                    // "C:\c32\xml-ab12.html".
                    fName = (top.IsCareView ? ("C:\\c32\\S" + top.gSession.SessionID + "_xml-") : "C:\\c32\\xml-") + msgIdUniquePart;
                    if (File.Exists(fName + ".html")) File.Delete(fName + ".html");

                    if (disposing && (this.components != null))
                    {
                        this.components.Dispose();
                        this.components = null;
                    }

                    base.Dispose(disposing);

                    top = null;
                }
                catch (Exception ex)
                {
                    // Errors during cleanup are shown instead of thrown so that disposal always
                    // reaches the finally block.
                    string emsg = "VELRIREN.C32Control.Dispose(): " + ex.Message;
                    MessageBox.Show(emsg, "C32Control Dispose Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    this.disposed = true;
                    this.traffic = null;
                    this.decryptStream = null;
                    this.encryptedFile = null;
                    this.top = null;
                    this.components = null;
                }
            }
        }
#endregion Dispose
#region C32 Form

#region InitializeComponent
        /// <summary>
        /// Designer browser is anchored top, left and right only; browsers rebuilt in
        /// C32_PostBrowser also anchor to the bottom.
        /// </summary>
        internal System.Windows.Forms.WebBrowser C32Browser;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblReqStatus;
        public System.Windows.Forms.RadioButton rdbShowXml;
        public System.Windows.Forms.RadioButton rdbShowHtml;

        private void InitializeComponent()
        {
            this.C32Browser = new System.Windows.Forms.WebBrowser();
            this.rdbShowHtml = new System.Windows.Forms.RadioButton();
            this.rdbShowXml = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.lblReqStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // C32Browser
            // 
            this.C32Browser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.C32Browser.Location = new System.Drawing.Point(3, 27);
            this.C32Browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.C32Browser.Name = "C32Browser";
            this.C32Browser.ScriptErrorsSuppressed = true;
            this.C32Browser.Size = new System.Drawing.Size(627, 419);
            this.C32Browser.TabIndex = 0;
            //
            // rdbShowHtml
            //
            this.rdbShowHtml.AutoSize = true;
            this.rdbShowHtml.Checked = true;
            this.rdbShowHtml.Location = new System.Drawing.Point(13, 4);
            this.rdbShowHtml.Name = "rdbShowHtml";
            this.rdbShowHtml.Size = new System.Drawing.Size(85, 17);
            this.rdbShowHtml.TabIndex = 6;
            this.rdbShowHtml.TabStop = true;
            this.rdbShowHtml.Text = "Show HTML";
            this.rdbShowHtml.UseVisualStyleBackColor = true;
            this.rdbShowHtml.Click += new System.EventHandler(this.rdbShowHtml_Click);
            // 
            // rdbShowXml
            // 
            this.rdbShowXml.AutoSize = true;
            this.rdbShowXml.Location = new System.Drawing.Point(104, 4);
            this.rdbShowXml.Name = "rdbShowXml";
            this.rdbShowXml.Size = new System.Drawing.Size(77, 17);
            this.rdbShowXml.TabIndex = 7;
            this.rdbShowXml.Text = "Show XML";
            this.rdbShowXml.UseVisualStyleBackColor = true;
            this.rdbShowXml.Click += new System.EventHandler(this.rdbShowXml_Click);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(187, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Request Status:";
            //
            // lblReqStatus
            //
            this.lblReqStatus.AutoSize = true;
            this.lblReqStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lblReqStatus.Location = new System.Drawing.Point(276, 6);
            this.lblReqStatus.Name = "lblReqStatus";
            this.lblReqStatus.Size = new System.Drawing.Size(60, 13);
            this.lblReqStatus.TabIndex = 9;
            this.lblReqStatus.Text = "In Progress";
            // 
            // C32Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblReqStatus);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rdbShowXml);
            this.Controls.Add(this.rdbShowHtml);
            this.Controls.Add(this.C32Browser);
            this.Name = "C32Control";
            this.Size = new System.Drawing.Size(630, 449);
            this.Resize += new System.EventHandler(this.C32Control_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
#endregion

        /// <summary>
        /// Creates the traffic client from the parent's session, a server type chosen by
        /// IsCareView, and the local IP and port, and points it at the configured site URL.
        /// </summary>
        public C32Control(VELRIRENComp parent)
        {
            top = parent;
            this.Dock = (System.Windows.Forms.DockStyle.Fill);
           
            this.InitializeComponent();

            this.traffic = new BRIRITOR32Client.BRIRITOR32Traffic(top.gSession, (top.IsCareView ? BRIRITOR32Client.serverType.OV_Server : BRIRITOR32Client.serverType.EHR_Server), top.c32LocalIpPort);
            this.traffic.URL = top.configSiteUrl;
        }

        /// <summary>
        /// Lists the patient's documents, lets the user pick one when there are several, and
        /// requests it; the result is expected back through HandleResponse.
        /// </summary>
        public void C32_RetrieveDoc(string localPort)
        {
            try
            {
                int index = 0;
                BRIRITOR32Client.DocumentInformation[] docs = this.traffic.RetrieveDocuments(top.gPatient.Handle.ToString());
                // With a single document no dialog appears and index 0 is used; an empty list
                // fails at docs[0] and lands in the catch.
                if (docs.Length > 1)
                {
                    using (C32Selection selection = new C32Selection(docs))
                    {
                        selection.ShowDialog();
                        index = selection.selectedIndex;
                    }

                }

                // The status label shows the requested document id until a response replaces it.
                lblReqStatus.Text = "In Progress - " + docs[index].DocumentId;
                this.traffic.RetrieveDocumentForPatient(docs[index].DocumentId, top.gPatient.Handle.ToString(), docs[index].DocumentType);


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "C32Control: C32 Web Service Open failed for " + top.configSiteUrl, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the reply to a document request, switching to the UI thread first when needed.
        /// </summary>
        public void HandleResponse(Boolean Error, string responseData)
        {
            if (this.lblReqStatus.InvokeRequired)
            {
                Monitor.Enter(this);
                ResponseHandler dSc = new ResponseHandler(this.HandleResponse);
                try { this.Invoke(dSc, new object[] { Error, responseData }); }
                finally { Monitor.Exit(this); }
                return;
            }
            else
            {
                // Splits into at most three parts, so "x^ab12^text^more" gives parts[1] "ab12" and
                // parts[2] "text^more".
                string[] parts = responseData.Split(new char[] { '^' }, 3);

                if (!Error)
                {
                    this.msgIdUniquePart = parts[1];
                    lblReqStatus.Text = "Complete";
                    // Forces a browser rebuild so the newly decrypted document replaces any
                    // earlier one.
                    this.browserForceRepost = true;
                    C32_PostBrowser();
                }
                else
                {
                    lblReqStatus.Text = "Error: " + parts[1] + " - " + parts[2];
                    // Clearing the id stops the radio buttons from reposting a document that did
                    // not arrive.
                    this.msgIdUniquePart = "";
                }
            }
        }

        /// <summary>
        /// Outer stop entry point; it only delegates to C32_StopBrowser.
        /// </summary>
        public void C32_Stop()
        {
            this.C32_StopBrowser();
        }

        // The cipher of a file under C:\c32\: at a CareView site 007 wrote it under the process's key,
        // its IV at the head (read here); else the EHR reply service wrote it keyed by the document id.
        private SymmetricAlgorithm FileDecryption(Stream encryptedFile, string keyPart, string ivPart)
        {
            if (top.IsCareView)
                return BRIRITOR32Client.BRIRITOR32Traffic.FileCipher(encryptedFile);

            // DES needs an 8-byte key and IV; both parts are at most 8 characters and padded with
            // '*', e.g. key part "ab12c" becomes "ab12c***".
            SymmetricAlgorithm provider = new DESCryptoServiceProvider();
            provider.Key = System.Text.Encoding.ASCII.GetBytes(keyPart.PadRight(8, '*'));
            provider.IV = System.Text.Encoding.ASCII.GetBytes(ivPart.PadRight(8, '*'));
            return provider;
        }

        /// <summary>
        /// Decrypts a whole file into a string with its own streams, which shadow the fields of the
        /// same names, so the stream feeding the browser is not touched.
        /// </summary>
        private string GetDecryptedFile(string keyPart, string ivPart, string fileName)
        {
            SymmetricAlgorithm provider = null;
            byte[] cleanData = null;
            FileStream encryptedFile = null;
            CryptoStream decryptStream = null;

            try
            {
                encryptedFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                provider = FileDecryption(encryptedFile, keyPart, ivPart);
                ICryptoTransform ict = provider.CreateDecryptor();

                decryptStream = new CryptoStream(encryptedFile, ict, CryptoStreamMode.Read);

                // The buffer is sized to the encrypted file's length and filled by a single Read
                // call.
                cleanData = new byte[encryptedFile.Length];
                decryptStream.Read(cleanData, 0, (int) encryptedFile.Length);
            }
            finally
            {
                if (encryptedFile != null)
                {
                    encryptedFile.Close();
                    encryptedFile.Dispose();
                    encryptedFile = null;
                }
                if (decryptStream != null)
                {
                    decryptStream.Close();
                    decryptStream.Dispose();
                    decryptStream = null;
                }
                if (provider != null)
                {
                    provider.Clear();
                    provider.Dispose();
                    provider = null;
                }
            }

            // Decrypted bytes are decoded as UTF-8.
            string results = System.Text.Encoding.UTF8.GetString(cleanData);
            return(results);
        }

        /// <summary>
        /// Returns the decrypted XML document for the current id, or an empty string when no
        /// document was received.
        /// </summary>
        public string GetXmlFile()
        {
            string results = string.Empty;

            if ((this.msgIdUniquePart != null) && (this.msgIdUniquePart.Length > 0))
            {
                String xFileName = top.IsCareView ? ("C:\\c32\\S" + top.gSession.SessionID + "_") : "C:\\c32\\";
                xFileName = xFileName + this.msgIdUniquePart + ".xml";

                // Key gets the first half of the id rounded up and IV the rest, each capped at 8.
                // E.g. length 10 gives key chars 0-4 and IV chars 5-9; length 20 gives 0-7 and
                // 8-15, ignoring the rest.
                int lk = (this.msgIdUniquePart.Length + 1) >> 1;
                if (lk > 8) lk = 8;
                int li = this.msgIdUniquePart.Length - lk;
                if (li > 8) li = 8;

                string k1 = this.msgIdUniquePart.Substring(0, lk);
                string i1 = this.msgIdUniquePart.Substring(lk, li);

                results = GetDecryptedFile(k1, i1, xFileName);
            }

            return (results);
        }

        /// <summary>
        /// Shows the decrypted document in the browser, rebuilding the browser when needed; only
        /// runs with a selected patient.
        /// </summary>
        private void C32_PostBrowser()
        {
            if (this.InvokeRequired)
            {
                Monitor.Enter(this);
                C32_PostBrowserDelegate dSc = new C32_PostBrowserDelegate(this.C32_PostBrowser);
                try { this.Invoke(dSc); }
                finally { Monitor.Exit(this); }
                return;
            }

            try
            {
                // A patient id of "-1" means none is selected, and the user is told instead of
                // showing anything.
                if (top.ptId.CompareTo("-1") != 0)
                {
                    // A browser that already showed a document, or was stopped, is replaced by one
                    // that fills the control below the radio buttons and exposes this control to
                    // page script.
                    if (browserPostSent || browserForceRepost)
                    {
                        this.C32_StopBrowser();

                        this.C32Browser = new System.Windows.Forms.WebBrowser();
                        this.C32Browser.Location = new System.Drawing.Point(3, 27);
                        // E.g. a 630x449 control yields a 624x419 browser at (3, 27), leaving 3
                        // pixels on each side and below.
                        this.C32Browser.Size = new System.Drawing.Size(this.Size.Width - 6, this.Size.Height - this.C32Browser.Location.Y - 3);
                        this.C32Browser.MinimumSize = new System.Drawing.Size(20, 20);
                        this.C32Browser.MaximumSize = new System.Drawing.Size(0, 0);
                        this.C32Browser.Name = "C32Browser";
                        this.C32Browser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                        this.C32Browser.AutoSize = true;
                        this.C32Browser.TabIndex = 0;
                        this.C32Browser.ScriptErrorsSuppressed = true;

                        this.C32Browser.AllowWebBrowserDrop = false;
                        this.C32Browser.IsWebBrowserContextMenuEnabled = false;
                        this.C32Browser.WebBrowserShortcutsEnabled = false;

                        this.C32Browser.ObjectForScripting = this;

                        this.Controls.Add(this.C32Browser);
                        this.PerformLayout();
                    }
                    // The parent is rescaled, laid out and repainted so the new browser takes its
                    // final size before loading content.
                    top.PerformAutoScale();
                    top.PerformLayout();
                    top.Refresh();

                    // With no message id the browser is shown empty, but the buttons below are
                    // still enabled.
                    if (this.msgIdUniquePart.Length > 0)
                    {
                        string Url;
                        if (this.rdbShowHtml.Checked)
                        {
                            // The HTML radio picks "<prefix><id>.html"; the XML radio picks
                            // "<prefix>xml-<id>.html".
                            Url = top.IsCareView ? ("C:\\c32\\S" + top.gSession.SessionID + "_") : "C:\\c32\\";
                        }
                        else
                        {
                            Url = top.IsCareView ? ("C:\\c32\\S" + top.gSession.SessionID + "_xml-") : "C:\\c32\\xml-";
                        }
                        Url = Url + this.msgIdUniquePart + ".html";

                        try
                        {
                            // Streams from a previous document are closed first; in the rebuild
                            // case C32_StopBrowser has already released and nulled them.
                            if (this.encryptedFile != null)
                            {
                                this.encryptedFile.Close();
                                this.encryptedFile.Dispose();
                                this.encryptedFile = null;
                            }
                            if (this.decryptStream != null)
                            {
                                this.decryptStream.Close();
                                this.decryptStream.Dispose();
                                this.decryptStream = null;
                            }

                        }
                        catch (Exception ex)
                        {
                            string msg =  "VELRIRENComp.C32Control.C32_PostBrowser Clear resources: " + ex.Message;
                            MessageBox.Show(msg, "C32Control: C32_PostBrowser ception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            this.encryptedFile = null;
                            this.decryptStream = null;
                        }

                        SymmetricAlgorithm provider = null;
                        try
                        {
                            try
                            {
                                // Same key and IV split as in GetXmlFile.
                                int lk = (this.msgIdUniquePart.Length + 1) >> 1;
                                if (lk > 8) lk = 8;
                                int li = this.msgIdUniquePart.Length - lk;
                                if (li > 8) li = 8;

                                this.encryptedFile = new FileStream(Url, FileMode.Open, FileAccess.Read);
                                provider = FileDecryption(this.encryptedFile, this.msgIdUniquePart.Substring(0, lk), this.msgIdUniquePart.Substring(lk, li));
                                ICryptoTransform ict = provider.CreateDecryptor();

                                this.decryptStream = new CryptoStream(encryptedFile, ict, CryptoStreamMode.Read);
                            }
                            catch (Exception ex)
                            {
                                string msg =  "VELRIRENComp.C32Control.C32_PostBrowser Decryption: " + ex.Message;
                                MessageBox.Show(msg, "C32Control: C32_PostBrowser  Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;     // nothing to show: the browser is not marked posted, nor save and print enabled
                            }
                        }
                        finally
                        {
                            // The provider is cleared once the decryptor exists; the CryptoStream
                            // holds that decryptor.
                            if (provider != null)
                            {
                                provider.Clear();
                                provider.Dispose();
                            }
                        }

                        // The browser reads the document from the decrypting stream, which stays
                        // open in the fields until the next post, stop or dispose.
                        this.C32Browser.DocumentStream = this.decryptStream;
                    }
                    this.C32Browser.Show();
                    this.browserPostSent = true;
                    // Save and Print are enabled only when the parent reports the matching
                    // security key.
                    top.btnSave.Enabled = top.HasSecurityKey("CCDSAVE");
                    top.btnPrint.Enabled = top.HasSecurityKey("CCDPRINT");
                    this.rdbShowHtml.Enabled = true;
                    this.rdbShowXml.Enabled = true;
                }
                else
                {
                    MessageBox.Show("You must select a patient before a C32 can be retrieved.", "C32Control: C32 Patient Selection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                string msg =  "VELRIRENComp.C32Control.C32_PostBrowser: " + ex.Message;
                MessageBox.Show(msg, "C32Control: C32_PostBrowser Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stops and disposes the browser and the streams that fed it, and flags that the next post
        /// must build a fresh browser.
        /// </summary>
        public void C32_StopBrowser()
        {
            if (this.InvokeRequired)
            {
                Monitor.Enter(this);
                C32StopDelegate dSc = new C32StopDelegate(this.C32_StopBrowser);
                try { this.Invoke(dSc); }
                finally { Monitor.Exit(this); }
                return;
            }

            try
            {
                if (this.C32Browser != null)
                {
                    this.browserPostSent = false;
                    this.browserForceRepost = false;
                    this.C32Browser.Stop();
                    // Pumps window messages at least once and until the browser is idle before it
                    // is removed and disposed.
                    do { Application.DoEvents(); } while (this.C32Browser.IsBusy);
                    this.Controls.Remove(this.C32Browser);
                    // The document stream is detached from the browser before the browser and the
                    // streams are disposed.
                    this.C32Browser.DocumentStream = null;
                    this.C32Browser.Dispose();
                    this.C32Browser = null;

                    if (this.decryptStream != null)
                    {
                        this.decryptStream.Clear();
                        this.decryptStream.Close();
                        this.decryptStream.Dispose();
                    }
                    if (this.encryptedFile != null)
                    {
                        this.encryptedFile.Close();
                        this.encryptedFile.Dispose();
                    }
                }
            }
            catch(Exception ex)
            {
                string emsg = "VELRIRENComp.C32Control: " + ex.Message;
                MessageBox.Show(emsg, "VELRIRENComp.C32Control Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Fields are nulled and the repost flag set even when cleanup failed or no browser
                // existed.
                this.decryptStream = null;
                this.encryptedFile = null;
                this.C32Browser = null;
                this.browserForceRepost = true;
            }
        }
#endregion C32 Form

        private void C32Control_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reposts in the chosen view only after a document id was received; otherwise the click
        /// changes nothing else.
        /// </summary>
        private void rdbShowHtml_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.msgIdUniquePart))
            {
                this.browserForceRepost = true;
                C32_PostBrowser();
            }
        }

        /// <summary>
        /// Same as the HTML click handler, but the checked radio now selects the "xml-" file.
        /// </summary>
        private void rdbShowXml_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.msgIdUniquePart))
            {
                this.browserForceRepost = true;
                C32_PostBrowser();
            }
        }
    }
}
