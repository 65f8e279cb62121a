using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BRIRITOR32Client;
using Example;
using Stubs;
using VELRIREN;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The C32 viewer (VELRIRENComp as the example creates it) with its C32Control and
    /// BRIRITOR32Traffic against the stand-in repository on 127.0.0.1. Begin is left out: its
    /// C32_Stop waits on WebBrowser.IsBusy, which never ends under Mono; so the tests drop the
    /// browser before each reload and read the page C32_PostBrowser decrypted for it.
    /// </summary>
    public class C32ViewerTests : IDisposable
    {
        public C32ViewerTests()
        {
            MServer.Load();
            Host.SetContext(new Dictionary<string, string>());
        }

        private VELRIRENComp form;

        public void Dispose() => Program.Repository?.Dispose();

        /// <summary>
        /// Runs the test on a thread of its own, as the host's UI thread (xunit's own context would hold
        /// the completions of the service calls back), then closes the viewer without the browser, whose
        /// stop would wait on IsBusy for ever.
        /// </summary>
        private void OnSta(Action test)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                // no WinForms context on this thread: under Mono a blocking service call made from a thread
                // with one never gets its reply read
                WindowsFormsSynchronizationContext.AutoInstall = false;
                try { test(); }
                catch (Exception ex) { failure = ex; }
                finally { if (form != null) { DropBrowser(form); form.Dispose(); } }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }

        private VELRIRENComp Open(string option = null, string value = null)
        {
            if (option != null) Host.SetContext(new Dictionary<string, string> { [option] = value });
            form = Program.Create008("C32", DocumentRepositoryServer.FreePort().ToString());
            form.Handle.ToString(); // a handle for the session's calls to be marshalled to
            // Under Mono the form's own Resize handler (which sets its size, AutoSize GrowAndShrink) never settles.
            form.Resize -= form.VELRIRENComp_Resize;
            form.c32.C32Browser = null;
            // as VELRIRENComp_Begin readies the C32 viewer (its C32_Stop is the wait left out)
            form.btnSave.Enabled = form.btnPrint.Enabled = form.c32.rdbShowHtml.Enabled = form.c32.rdbShowXml.Enabled = false;
            return form;
        }

        /// <summary>
        /// Drops the browser as C32_StopBrowser does, less its wait on IsBusy: the page's streams are
        /// closed with it (C32_StopBrowser without a browser forgets them open).
        /// </summary>
        private static void DropBrowser(VELRIRENComp form)
        {
            foreach (string name in new[] { "decryptStream", "encryptedFile" })
                ((Stream)typeof(C32Control).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.c32))?.Dispose();
            form.c32.C32Browser = null;
        }

        private static void WaitFor(Func<bool> done, Dialogs dialogs = null)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 20000) { Application.DoEvents(); Thread.Sleep(20); }
            Assert.True(done(), "timed out: " + string.Join(" / ", Host.Session.EventLog.Concat(dialogs?.Seen ?? new List<string>())));
        }

        private static List<string> RepositoryLog { get { lock (Program.Repository.Log) return Program.Repository.Log.ToList(); } }

        /// <summary>Answers C32Selection by clicking the row of that document.</summary>
        private static Action<Form> Pick(string docId) => dialog =>
        {
            if (!(dialog is C32Selection)) { dialog.Close(); return; }
            var grid = dialog.Controls.OfType<DataGridView>().Single();
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["colId"].Value == docId);
            grid.ClearSelection();
            row.Selected = true;
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, row.Index) });
        };

        /// <summary>Retrieves the document picked in the list; returns the HTML put into the browser.</summary>
        private static string Retrieve(VELRIRENComp form, string docId)
        {
            using (var dialogs = new Dialogs(Pick(docId)))
            {
                form.c32.C32_RetrieveDoc(form.c32LocalIpPort);
                WaitFor(() => form.c32.rdbShowHtml.Enabled, dialogs);
            }
            return Shown(form);
        }

        /// <summary>The decrypted page C32_PostBrowser handed to the browser.</summary>
        private static string Shown(VELRIRENComp form)
        {
            var stream = (Stream)typeof(C32Control).GetField("decryptStream", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.c32);
            return new StreamReader(stream).ReadToEnd();
        }

        private static string Status(VELRIRENComp form) => form.c32.Controls.Find("lblReqStatus", true).Single().Text;

        [Fact]
        public void ThePickedDocumentIsRetrievedRenderedAndShown() => OnSta(() =>
        {
            VELRIRENComp form = Open();
            {
                string html = Retrieve(form, "CCD-1001");
                Assert.Equal(new[] { "GetDocumentsForPatient^1", "GetDocumentById^CCD-1001" }, RepositoryLog.Where(l => l.StartsWith("Get")));
                Assert.Contains("C32Data^CCD-1001^CCD-1001", Host.Session.EventLog);
                Assert.Equal("Complete", Status(form));
                Assert.Contains("<title>Continuity of Care Document: DEMO,PATIENT ONE</title>", html);
                Assert.Contains("ALICE PROVIDER, Demo Health Center &amp; Clinics", html);
                Assert.Contains("Table of Contents", html);
                foreach (string text in new[] { "Problems", "Essential hypertension", "Lisinopril 10 mg tablet, once daily", "Penicillin: hives" })
                    Assert.Contains(text, html);
                Assert.True(form.btnSave.Enabled && form.btnPrint.Enabled);
            }
        });

        [Fact]
        public void TheXmlViewShowsTheSourceAsText() => OnSta(() =>
        {
            VELRIRENComp form = Open();
            {
                Retrieve(form, "CCD-1001");
                DropBrowser(form);
                form.c32.rdbShowXml.PerformClick();
                string html = Shown(form);
                Assert.Contains("&lt;ClinicalDocument", html);
                Assert.Contains("Essential hypertension", html);
                Assert.Contains("&lt;/section&gt;", html);
            }
        });

        [Fact]
        public void TheDocumentPickedAfterAColumnHeaderSortIsTheOneRetrieved() => OnSta(() =>
        {
            VELRIRENComp form = Open();
            DialogResult afterHeaderClick = DialogResult.Abort;
            // with the first row (CCD-1001) selected, a click on the Message Id header sorts CCR-2001 to the
            // top and fires the click with no row (as .NET's grid does; Mono's OnCellClick takes no header
            // cell, so the dialog's handler is called); then the CCD-1001 row is clicked
            using (var dialogs = new Dialogs(dialog =>
            {
                if (dialog is C32Selection)
                {
                    var grid = dialog.Controls.OfType<DataGridView>().Single();
                    grid.Rows[0].Selected = true;
                    grid.Sort(grid.Columns["colId"], System.ComponentModel.ListSortDirection.Descending);
                    typeof(C32Selection).GetMethod("dgvDocSelection_CellClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(dialog, new object[] { grid, new DataGridViewCellEventArgs(grid.Columns["colId"].Index, -1) });
                    afterHeaderClick = dialog.DialogResult;
                }
                Pick("CCD-1001")(dialog);
            }))
            {
                form.c32.C32_RetrieveDoc(form.c32LocalIpPort);
                WaitFor(() => form.c32.rdbShowHtml.Enabled, dialogs);
            }
            Assert.Equal(DialogResult.None, afterHeaderClick);
            Assert.Equal(new[] { "GetDocumentsForPatient^1", "GetDocumentById^CCD-1001" }, RepositoryLog.Where(l => l.StartsWith("Get")));
            Assert.Contains("Essential hypertension", Shown(form));
        });

        [Fact]
        public void SaveAsXmlWritesTheDocumentAndLogsTheAccess() => OnSta(() =>
        {
            string file = Path.Combine(Path.GetTempPath(), "c32-" + Guid.NewGuid().ToString("N")); // the filter's .xml is added
            VELRIRENComp form = Open();
            {
                Retrieve(form, "CCD-1001");
                using (new Dialogs(dialog =>
                {
                    var boxes = Dialogs.All(dialog).OfType<ComboBox>().ToList();
                    ComboBox types = boxes.Single(b => b.Items.Cast<object>().Any(i => i.ToString().Contains("Xml File")));
                    types.SelectedIndex = 2;
                    boxes.First(b => b != types && b.DropDownStyle != ComboBoxStyle.DropDownList).Text = file;
                    Dialogs.All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                }))
                {
                    Assert.True(form.btnSave.Enabled);
                    form.btnSave_Click(form.btnSave, EventArgs.Empty);
                }
                WaitFor(() => RepositoryLog.Any(l => l.StartsWith("LogDocumentAccess")));
            }
            // (the dialog adds .xml to the name typed; the format sent is the filter's all the same)
            Assert.Contains("LogDocumentAccess^CCD-1001^1^XML^FILE", RepositoryLog);
            string xml = File.ReadAllText(file + ".xml");
            File.Delete(file + ".xml");
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"UTF-8\"?><?xml-stylesheet type=\"text/xsl\" href=\"CCD.xsl\"?>", xml);
            Assert.Contains("<title>Continuity of Care Document: DEMO,PATIENT ONE</title>", xml);
            Assert.Contains("Demo Health Center &amp; Clinics", xml);
        });

        [Fact]
        public void AtAnISiteTheEhrRequestGoesOutWithPatientReplyAddressAndMessageId() => OnSta(() =>
        {
            VELRIRENComp form = Open("site", "2");
            // Mono's OperationContextScope throws on Dispose after the send ("TransactionScope is already
            // complete"), which C32_RetrieveDoc shows as "Web Service Open failed": the request is out by then.
            using (new Dialogs())
            {
                form.c32.C32_RetrieveDoc(form.c32LocalIpPort);
                WaitFor(() => RepositoryLog.Any());
                string messageId = Status(form).Replace("In Progress - ", "");
                Assert.StartsWith("urn:uuid:", messageId);
                Assert.Equal("RetrieveDocument^1^http://127.0.0.1:" + (Program.Repository.Port + 1) + "/C32ReplyServiceSpace^" + messageId, RepositoryLog.Single());
            }
        });

        [Fact]
        public void OptParamsReadsBackWhatItSetAndTheServerKeepsIt() => OnSta(() =>
        {
            string key = "Viewer-" + Guid.NewGuid().ToString("N");
            OptParams.set_Param(key, "XML");
            Assert.Equal("XML", OptParams.get_Param(key));
            Assert.Contains("101^BGO_Param" + key.Replace('-', '_') + "^XML", MServer.Rows("optparams"));
            Assert.Equal("HTML", OptParams.get_Param("C32-Format", "PDF"));
        });

        [Fact]
        public void ACcrDocumentIsRenderedWithTheCcrStylesheet() => OnSta(() =>
        {
            VELRIRENComp form = Open();
            {
                string html = Retrieve(form, "CCR-2001");
                foreach (string text in new[] { "<title>Continuity of Care Record</title>", "Referral summary: DEMO,PATIENT ONE", "CAROL  DOCTOR",
                                                "Type 2 diabetes mellitus", "Metformin", "500 (mg)", "HbA1c: 7.2 (%)", "2026-11-20 14:15" })
                    Assert.Contains(text, html);
                Assert.Contains("href=\"CCR-MSC.xsl\"", form.c32.GetXmlFile());
            }
        });

        [Fact]
        public void ADocumentWhoseXmlWasReadIsRetrievedAgain() => OnSta(() =>
        {
            VELRIRENComp form = Open();
            Retrieve(form, "CCD-1001");
            Assert.Contains("<ClinicalDocument", form.c32.GetXmlFile());
            DropBrowser(form);
            form.c32.rdbShowHtml.Enabled = false;
            Assert.Contains("Essential hypertension", Retrieve(form, "CCD-1001"));
            Assert.DoesNotContain(Host.Session.EventLog, e => e.StartsWith("C32Error^CCD-1001"));
        });

        [Fact]
        public void AFailedLoginListsNothing() => OnSta(() =>
        {
            VELRIRENComp form = Open("user", "0");
            using (var dialogs = new Dialogs())
            {
                form.c32.C32_RetrieveDoc(form.c32LocalIpPort);
                Assert.Equal(new[] { "LoginWithToken^^0" }, RepositoryLog);
                Assert.Contains(dialogs.Seen, s => s.StartsWith("C32Control: C32 Web Service Open failed"));
            }
        });

        [Fact]
        public void AnUnknownDocumentIdFiresC32Error() => OnSta(() =>
        {
            VELRIRENComp form = Open();
            using (var dialogs = new Dialogs())
            {
                form.c32.traffic.RetrieveDocuments("1");
                form.c32.traffic.RetrieveDocumentForPatient("NO-SUCH", "1", DocumentType.CCD);
                WaitFor(() => Status(form).StartsWith("Error"));
                Assert.Equal("Error: -1 - No document NO-SUCH", Status(form));
                Assert.Contains("C32Error^NO-SUCH^-1^No document NO-SUCH", Host.Session.EventLog);
            }
        });

        [Fact]
        public void TheDocumentOnDiskDoesNotOpenWithAKeyMadeFromItsId() => OnSta(() =>
        {
            VELRIRENComp form = Open();
            Retrieve(form, "CCD-1001");
            byte[] file = File.ReadAllBytes(@"C:\c32\S" + Host.Session.SessionID + "_CCD-1001.xml");
            string text = "";
            using (var des = new DESCryptoServiceProvider { Key = Encoding.ASCII.GetBytes("CCD-****"), IV = Encoding.ASCII.GetBytes("1001****") })
                try { text = Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(file, 0, file.Length)); }
                catch (CryptographicException) { }
            Assert.DoesNotContain("ClinicalDocument", text);
        });

        [Fact]
        public void TwoRetrievalsInFlightEachEndWithTheirOwnDocument() => OnSta(() =>
        {
            VELRIRENComp form = Open();
            Host.Session.EventUnsubscribe("C32Data", form); // no browser to post to twice (its stop waits on IsBusy)
            int before = Host.Session.EventLog.Count;
            using (new Dialogs())
            {
                // the second is asked for (the patient changed, say) while the first is on its way
                Program.Repository.Answering.Reset();
                form.c32.traffic.RetrieveDocuments("1");
                form.c32.traffic.RetrieveDocumentForPatient("CCD-1001", "1", DocumentType.CCD);
                form.c32.traffic.RetrieveDocuments("1");
                form.c32.traffic.RetrieveDocumentForPatient("CCR-2001", "1", DocumentType.CCR);
                WaitFor(() => RepositoryLog.Count(l => l.StartsWith("GetDocumentById")) == 2);
                Program.Repository.Answering.Set();
                WaitFor(() => Host.Session.EventLog.Skip(before).Count(e => e.StartsWith("C32")) == 2);
                Assert.Equal(new[] { "C32Data^CCD-1001^CCD-1001", "C32Data^CCR-2001^CCR-2001" }, Host.Session.EventLog.Skip(before).OrderBy(e => e));
                form.c32.msgIdUniquePart = "CCR-2001";
                Assert.Contains("<ContinuityOfCareRecord", form.c32.GetXmlFile());
                form.c32.msgIdUniquePart = "CCD-1001";
                Assert.Contains("<ClinicalDocument", form.c32.GetXmlFile());
            }
        });

        [Fact]
        public void ADocumentWhoseFilesAreGoneIsNotShownAsLoaded() => OnSta(() =>
        {
            VELRIRENComp form = Open();
            using (var dialogs = new Dialogs())
            {
                // C32Data for a document whose files are no longer there (removed when the session's other viewer of it closed)
                form.c32.HandleResponse(false, "CCD-1002^CCD-1002");
                Assert.Contains(dialogs.Seen, s => s.StartsWith("C32Control: C32_PostBrowser"));
                Assert.False(form.btnSave.Enabled || form.btnPrint.Enabled || form.c32.rdbShowHtml.Enabled);
            }
        });
    }
}
