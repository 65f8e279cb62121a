/*
 * Lists and fetches clinical documents from one of two web services, chosen by server type when
 * the facade is constructed, and hands every public call to that server's handler. The OV handler
 * opens a fresh channel for each call and logs in with a session token before it lists a patient's
 * documents or logs an access. It fetches a single document asynchronously; its callback unescapes
 * and normalizes the returned XML, runs two XSLT transforms and writes three AES-encrypted files
 * under C:\c32\, then raises a local session event. The EHR handler builds a single placeholder
 * list entry and sends a request whose reply is addressed elsewhere through WS-Addressing headers.
 * Static state links the parts: the service URL, the message size limit, the session and the
 * process-wide file key. RetrieveDocuments must run before the OV handler's other calls because it
 * records the URL they use.
 */
namespace BRIRITOR32Client
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Security.Cryptography;
    using System.ServiceModel;
    using CIA_CSS;

    /// <summary>
    /// Only EHR_Server and OV_Server create a handler; for any other server type itf stays null and
    /// the forwarding methods have nothing to call.
    /// </summary>
    public class BRIRITOR32Traffic : IDisposable
    {
        /// <summary>
        /// Set once by the constructor and cleared by Dispose; every public operation goes through
        /// it.
        /// </summary>
        private ITrafficHandler itf;
        /// <summary>
        /// Kept only to choose the prefix of the error text built when the handler fails to
        /// dispose.
        /// </summary>
        private serverType serverInfo;

        internal serverType remoteType;
        /// <summary>
        /// Static, so it is shared by every instance; the URL setter and the EHR handler's
        /// RetrieveDocuments both overwrite it.
        /// </summary>
        internal static string url = "http://docrepo.example:8080/MSCDocumentWS/DocumentRepositoryService";

        /// <summary>
        /// 1048576 bytes is 1 MiB. The OV handler copies this value into its binding when it is
        /// constructed, so later changes only reach handlers created afterwards.
        /// </summary>
        internal static long maxReceivedMessageSize = 1048576;
        internal static int maxReceivedBufferSize = 65536;
        /// <summary>
        /// Static: the most recently constructed facade's session wins. The document callback reads
        /// this field, not its handler's copy, for the file names and the events, and any
        /// instance's Dispose clears it for all of them.
        /// </summary>
        public static ICSS_Session gSession;
        // key of the documents written to C:\c32\ for the viewer, made for this process alone
        private static readonly byte[] fileKey = Aes.Create().Key;
        /// <summary>
        /// Reads and writes the static field, so setting it on one instance moves the endpoint for
        /// every instance. The OV handler only receives the value as an argument to
        /// RetrieveDocuments.
        /// </summary>
        public string URL
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }
        /// <summary>
        /// Writes the static limit; a handler that already exists keeps the value its binding
        /// copied when it was built.
        /// </summary>
        public long MaxReceivedMessageSize
        {
            get
            {
                return maxReceivedMessageSize;
            }
            set
            {
                maxReceivedMessageSize = value;
            }
        }

        /// <summary>
        /// The session goes into the static field before the handler is created, so both the facade
        /// and the handler hold it; ipPort is handed to whichever handler is chosen.
        /// </summary>
        public BRIRITOR32Traffic(ICSS_Session gSess, serverType server, string ipPort)
        {
            gSession = gSess;
            serverInfo = server;
            switch (server)
            {
                case serverType.EHR_Server:     itf = new EHR_TrafficHandler(ipPort, gSession); 
                                                break;
                case serverType.OV_Server:      itf = new OV_TrafficHandler(ipPort, gSession);
                                                break;
                // Leaves itf null; see the class comment.
                default:
                                                break;  
            }
        }
        /// <summary>
        /// Passes the static url along; the OV handler also records it there for its later calls.
        /// </summary>
        public DocumentInformation[] RetrieveDocuments(string patientId)
        {
            return itf.RetrieveDocuments(patientId, url);
        }
        /// <summary>
        /// For the OV server this returns once the request has started; the outcome arrives later
        /// as a "C32Data" or "C32Error" session event, not as a return value or exception.
        /// </summary>
        public void RetrieveDocumentForPatient(string docId, string patientId, DocumentType docType)
        {
            itf.RetrieveDocumentForPatient(docId, patientId, docType);
        }
        /// <summary>
        /// Packs the arguments into the request object, with patientId going into DFN; the EHR
        /// handler ignores the request entirely.
        /// </summary>
        public void ShowDocumentAccess(string docId, string patientId, DocumentOutputDestination dest, DocumentOutputFormat outFmt)
        {
            LogDocumentAccess dr = new LogDocumentAccess();
            dr.DocumentFormat = outFmt;
            dr.DocumentId = docId;
            dr.DFN = patientId;
            dr.DocumentDestination = dest;
            itf.ShowDocumentAccess(dr);
        }
        /// <summary>
        /// The cipher of the documents written to C:\c32\ (008's C32Control reads them back): AES under the
        /// process's key. Each file begins with its own IV; given the file to read, it is read from there.
        /// </summary>
        public static SymmetricAlgorithm FileCipher(Stream encryptedFile)
        {
            // With a null stream the new Aes object keeps the random IV it generated itself, and
            // the writer must store that IV at the front of the file, as ProcessC32Information
            // does.
            SymmetricAlgorithm aes = Aes.Create();
            aes.Key = fileKey;
            if (encryptedFile != null)
            {
                // The IV is one AES block, 16 bytes; reading it moves the stream past it, so
                // decryption then starts at the ciphertext.
                byte[] iv = new byte[aes.IV.Length];
                encryptedFile.Read(iv, 0, iv.Length);
                aes.IV = iv;
            }
            // The caller owns the returned object and must dispose it.
            return aes;
        }
        /// <summary>
        /// A second call finds itf already null and only clears gSession again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Use SupressFinalize in case a subclass of this type implements a finalizer.
            GC.SuppressFinalize(this);
        }

        // If disposing equals true, dispose all managed and unmanaged resources.
        protected virtual void Dispose(bool disposing)
        {
            // Attempt to close and release unmanaged resources.
            if (itf != null)
            {
                // Any exception from the handler's Dispose is caught here, so the finally block
                // and the clearing of gSession still run.
                try
                {
                    itf.Dispose();
                }
                catch (Exception ex)
                {
                    string prefix = serverInfo == serverType.EHR_Server ? "GARRALIN" : "Carevue";
                    string errmsg = prefix + " BRIRITOR32Traffic.itf.Dispose: " + ex.Message;
                }
                finally
                {
                    // Set this pointer to null even if Close throws an exception.
                    itf = null;
                }
            }

            // Release all references to any managed resources.
            // Do this last so that Close (which might use these references) can run first.
            gSession = null;
        }

        /// <summary>
        /// Only RetrieveDocuments receives the URL, so the other two operations depend on whatever
        /// state a handler kept from that call.
        /// </summary>
        internal interface ITrafficHandler : IDisposable
        {
            DocumentInformation[] RetrieveDocuments(string patientId, string url);
            void RetrieveDocumentForPatient(string docId, string patientId, DocumentType docType);
            void ShowDocumentAccess(LogDocumentAccess docInfo);
        }

        /// <summary>
        /// Each operation builds its own channel factory and channel on the shared binding, logs in
        /// with a fresh token, makes its call and closes both; the proxy and channelFactory fields
        /// are overwritten on every call.
        /// </summary>
        internal class OV_TrafficHandler : ITrafficHandler
        {
            /// <summary>
            /// Built once in the constructor and reused by every factory this handler creates.
            /// </summary>
            private BasicHttpBinding binding;
            private ICSS_Session gSession;
            private IAsyncResult asyncResult;
            private DocumentRepositoryServiceChannel proxy;
            private System.ServiceModel.Channels.IChannelFactory<DocumentRepositoryServiceChannel> channelFactory;
            /// <summary>
            /// Set only by RetrieveDocuments. RetrieveDocumentForPatient and ShowDocumentAccess
            /// build a Uri from it outside their try blocks, so calling them first throws to the
            /// caller.
            /// </summary>
            private string localUrl;
            private string pgmDirectory;
            private DocumentType docTypeRequested;          // determines which chopped c32 file for this document has been asked for: CCD/CCR
            /// <summary>
            /// One escaped entity paired with the character it is replaced by.
            /// </summary>
            private struct EntityRef
            {
                public string entity;
                public string equivalent;
                public EntityRef(string e, string v)    { entity = e;
                                                          equivalent = v; }
            }
            /// <summary>
            /// Each pair is applied as a whole-text Replace, in list order, which unescapes exactly
            /// one level: "&amp;amp;lt;" contains no "&amp;lt;" during the first pass and only
            /// becomes "&amp;lt;" at the final "&amp;amp;" pass, where it stays.
            /// </summary>
            private List<EntityRef> entityList = new List<EntityRef>
            {
                new EntityRef("&lt;", "<"),     // must be first
                new EntityRef("&gt;", ">"),
                new EntityRef("&quot;", "\""),
                new EntityRef("&apos;", "'"),
                new EntityRef("&amp;", "&")     // must be last
            };
            private string currentDocId = string.Empty;

            /// <summary>
            /// Every size setting reads the same static limit, so with the default each is 1 MiB;
            /// WCF requires MaxBufferSize to equal MaxReceivedMessageSize when transfer is
            /// Buffered.
            /// </summary>
            internal OV_TrafficHandler(string port, ICSS_Session gSess)
            {
                gSession = gSess;

                binding = new BasicHttpBinding();
                binding.Name = "binding1";
                binding.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
                // With no transport or message security, WCF accepts only an http endpoint address
                // here, not https.
                binding.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.None;
                binding.MaxReceivedMessageSize = maxReceivedMessageSize;
                binding.MaxBufferPoolSize = maxReceivedMessageSize;
                binding.MaxBufferSize = (int) maxReceivedMessageSize;
                binding.AllowCookies = true;
                binding.UseDefaultWebProxy = true;
                binding.BypassProxyOnLocal = false;
                binding.MessageEncoding = System.ServiceModel.WSMessageEncoding.Text;
                binding.TextEncoding = Encoding.UTF8;
                binding.TransferMode = System.ServiceModel.TransferMode.Buffered;
                // The document arrives as one string in the response, so MaxStringContentLength is
                // raised to the whole message limit; MaxDepth 32 caps how deeply the response XML
                // may nest.
                XmlDictionaryReaderQuotas xmlreader = new XmlDictionaryReaderQuotas();
                xmlreader.MaxDepth = 32;
                xmlreader.MaxStringContentLength = (int) maxReceivedMessageSize;
                xmlreader.MaxArrayLength = 16384;
                xmlreader.MaxBytesPerRead = 4096;
                xmlreader.MaxNameTableCharCount = 16384;
                binding.ReaderQuotas = xmlreader;

                pgmDirectory = Directory.GetCurrentDirectory();
                if (!pgmDirectory.EndsWith("\\"))
                    pgmDirectory += "\\";
            }
            /// <summary>
            /// Only drops references and closes nothing; a callback still in flight keeps its own
            /// proxy and factory through the values it captured.
            /// </summary>
            public void Dispose()
            {
                binding = null;
                channelFactory = null;
                proxy = null;
                gSession = null;
            }
            /// <summary>
            /// Returns null when the login returns false or when any exception occurs after the
            /// factory opens (a message box is shown in that case); otherwise it returns the
            /// service's array as is.
            /// </summary>
            public DocumentInformation[] RetrieveDocuments(string patientId, string url)
            {
                DocumentInformation[] ret_val = null;
                System.ServiceModel.EndpointAddress endpoint = new System.ServiceModel.EndpointAddress(new Uri(url), new System.ServiceModel.Channels.AddressHeader[] { });
                // Stored before anything can fail, so later calls use this URL even if the listing
                // itself fails.
                localUrl = url;     // save for retrieval of C32 later in this session

                // Opening the factory happens outside the try, so a failure here reaches the
                // caller without a message box.
                channelFactory = new System.ServiceModel.ChannelFactory<DocumentRepositoryServiceChannel>(binding);
                channelFactory.Open();
                proxy = channelFactory.CreateChannel(endpoint);

                try
                {
                    // A new token is fetched for every call; GetMSCSessionToken returns an empty
                    // string after showing its own error.
                    LoginWithTokenResponse loginsubresult = proxy.LoginWithToken(new LoginWithTokenRequest(GetMSCSessionToken()));
                    if (loginsubresult.@return)
                    {
                        GetDocumentsForPatientResponse result = proxy.GetDocumentsForPatient(new GetDocumentsForPatientRequest(patientId));
                        ret_val = result.@return;
                    }
                }
                catch (Exception ex)
                {
                    ShowExceptionError(ex, "Carevue C32 Web Service Exception for " + url);
                }
                finally
                {
                    // Both are closed whether the login succeeded, failed or threw.
                    proxy.Close();
                    channelFactory.Close();
                }
                return ret_val;
            }
            /// <summary>
            /// On success this returns as soon as the asynchronous request has started and leaves
            /// the closing to the callback; after a refused login or an exception it falls through
            /// and closes here.
            /// </summary>
            public void RetrieveDocumentForPatient(string docId, string patientId, DocumentType docType)
            {
                System.ServiceModel.EndpointAddress endpoint = new System.ServiceModel.EndpointAddress(new Uri(localUrl), new System.ServiceModel.Channels.AddressHeader[] { });
                channelFactory = new System.ServiceModel.ChannelFactory<DocumentRepositoryServiceChannel>(binding);
                channelFactory.Open();
                proxy = channelFactory.CreateChannel(endpoint);
                try
                {
                    LoginWithTokenResponse loginsubresult = proxy.LoginWithToken(new LoginWithTokenRequest(GetMSCSessionToken()));
                    if (loginsubresult.@return)
                    {
                        try
                        {
                            currentDocId = docId;
                            docTypeRequested = docType;
                            // The lambda captures these locals, which no later call reassigns,
                            // while the fields may be replaced before the reply arrives.
                            DocumentRepositoryServiceChannel docProxy = proxy;
                            System.ServiceModel.Channels.IChannelFactory<DocumentRepositoryServiceChannel> docFactory = channelFactory;
                            // docId is passed as the async state; the callback reads it back to
                            // name its files and events.
                            asyncResult = proxy.BeginGetDocumentById(new GetDocumentByIdRequest(docId), r => ProcessC32Information(r, docProxy, docFactory, docType), docId);
                            return;     // the callback closes the proxy and the factory
                        }
                        catch (Exception ex)
                        {
                            ShowExceptionError(ex, "Carevue C32 Web Document Request Exception for " + localUrl);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowExceptionError(ex, "Carevue C32 Web Service Exception for " + localUrl);
                }
                // Reached only when the login returned false or an exception was caught.
                proxy.Close();
                channelFactory.Close();
            }
            // The proxy, factory and document type are this request's own: a later retrieval or access log
            // replaces the fields of the same names before this callback runs.
            private void ProcessC32Information(IAsyncResult result, DocumentRepositoryServiceChannel proxy,
                                               System.ServiceModel.Channels.IChannelFactory<DocumentRepositoryServiceChannel> channelFactory, DocumentType docTypeRequested)
            {
                // The same docId that was given as the async state when the request started.
                string docId = (string)result.AsyncState;
                // Each stage assigns its own label to this before rethrowing, and the enclosing
                // catches reassign or prefix it on the way out, so the text shown in the final
                // message box is the one left by the outermost catch that ran.
                string ErrMsg = string.Empty;
                FileStream outputFile = null;
                SymmetricAlgorithm cipher = null;
                ICryptoTransform encryptor = null;
                CryptoStream crypto = null;
                MemoryStream chopStream = null;
                XslCompiledTransform xslt = null;
                XPathDocument chopDoc = null;
                try
                {
                    // A service or transport fault is thrown here and reaches the outer catch
                    // while ErrMsg is still empty.
                    GetDocumentByIdResponse c32results = proxy.EndGetDocumentById(result);
                    if (c32results != null)
                    {
                        // "Chop & write" out just the clinical document information - transform from SOAP def like this
                        String transformSheet = docTypeRequested == DocumentType.CCR ? "<?xml-stylesheet type=\"text/xsl\" href=\"CCR-MSC.xsl\"?>" : "<?xml-stylesheet type=\"text/xsl\" href=\"CCD.xsl\"?>";
                        // The sheet is looked up in the assembly's folder, taken from its
                        // CodeBase, not in the working directory.
                        string transformSheetFile = Path.Combine(Path.GetDirectoryName(new Uri(typeof(BRIRITOR32Traffic).Assembly.CodeBase).LocalPath), docTypeRequested == DocumentType.CCR ? "CCR-MSC.xsl" : "CCD.xsl");
                        StringBuilder workSb = new StringBuilder(c32results.@return);
                        foreach (EntityRef er in entityList)
                            workSb.Replace(er.entity, er.equivalent);

                        string workPiece = workSb.ToString();
                        //
                        // Make sure doc starts with the xml start tag, update the string builder if it doesn't
                        int i = 0; while (workPiece[i] != '<') i++;       // agressive but must check for white space we don't want
                        if (i != 0)
                        {
                            workPiece = workPiece.Substring(i);
                            // Rebuilt because the insert offsets below are measured on the trimmed
                            // text.
                            workSb = new StringBuilder(workPiece);
                        }
                        int endOfFirstTag;
                        // A declaration at position 0 keeps its place, and the stylesheet
                        // instruction goes right after its '>': for `<?xml version="1.0"?><doc>`
                        // the '>' is at index 20, so the insert happens at 21.
                        if (workPiece.IndexOf("<?xml version=") == 0)       
                        {
                            endOfFirstTag = workPiece.IndexOf('>');  // end of the xml tag
                            // Any stylesheet instruction already present anywhere in the text
                            // prevents a second one.
                            if (workPiece.IndexOf("<?xml-stylesheet ") == -1)
                                workSb.Insert(endOfFirstTag + 1, transformSheet);
                        }
                        else
                        {
                            if (workPiece.IndexOf("<?xml-stylesheet ") == -1)       // makes simple tag string assumptions
                                workSb.Insert(0, transformSheet);
                            // Inserted at 0 after the stylesheet instruction, so the declaration
                            // comes first, as XML requires.
                            if (workPiece.IndexOf("<?xml version=") == -1)
                                workSb.Insert(0, "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
                        }
                        // Put adjusted C32 "page 1" in output plus transform sheet - encrypt about
                        byte []docBytes = Encoding.UTF8.GetBytes(workSb.ToString());
                        // Null means a fresh random IV under the process key.
                        cipher = BRIRITOR32Traffic.FileCipher(null);
                        try
                        {
                            // This encryptor is bound to the current IV; the later files generate
                            // a new IV and create a new encryptor.
                            encryptor = cipher.CreateEncryptor();

                            try
                            {
                                try
                                {
                                    // For session 42 and document A7 the name is
                                    // C:\c32\S42_A7.xml. FileMode.Create overwrites an earlier
                                    // file of the same name, and the folder must already exist.
                                    outputFile = new FileStream(@"C:\c32\S" + BRIRITOR32Traffic.gSession.SessionID.ToString() + "_" + docId + ".xml", FileMode.Create, FileAccess.Write);
                                    // The IV is written first in plain text, where FileCipher
                                    // reads it back from.
                                    outputFile.Write(cipher.IV, 0, cipher.IV.Length);
                                    crypto = new CryptoStream(outputFile, encryptor, CryptoStreamMode.Write);
                                    crypto.Write(docBytes, 0, docBytes.Length);
                                }
                                catch (Exception)
                                {
                                    ErrMsg = "Carevue C32Service Encryption for .XML Exception";
                                    throw;
                                }
                                finally
                                {
                                    // Closing the CryptoStream flushes the final padded block and
                                    // closes the file under it, so it must come before the file's
                                    // own Close, which then finds the file already closed.
                                    if (crypto != null)
                                    {
                                        crypto.Close();
                                        crypto.Clear();
                                        crypto.Dispose();
                                        crypto = null;
                                    }
                                    if (outputFile != null)
                                    {
                                        outputFile.Close();
                                        outputFile.Dispose();
                                        outputFile = null;
                                    }
                                }

                                // Continue by transforming the document to HTML in order to display it properly, using the compiled CCD or CCR stylesheet
                                MemoryStream transFormStream = null;
                                try
                                {
                                    // Read the document into an XmlReader and create an XPath document
                                    transFormStream = new MemoryStream(docBytes);
                                    // DTDs are ignored and no resolver is set, so no external
                                    // entities or document types are fetched; the embedded
                                    // stylesheet instruction is only a node here, because the
                                    // transform uses the sheet loaded explicitly below.
                                    chopDoc = new XPathDocument(XmlReader.Create(transFormStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }));
                                    // The true argument turns on XSLT debug support; the sheet is
                                    // the CCD or CCR one chosen above.
                                    xslt = new XslCompiledTransform(true);
                                    xslt.Load(transformSheetFile);

                                    // Output the transform result to a new memory stream
                                    chopStream = new MemoryStream();
                                    // chopDoc is kept after this so the second transform can reuse
                                    // the already parsed document.
                                    xslt.Transform(chopDoc, null, chopStream);
                                }
                                catch (Exception)
                                {
                                    ErrMsg = "Carevue C32Service Transformation for .HTML Exception";
                                    throw;
                                }
                                finally
                                {
                                    if (transFormStream != null)
                                    {
                                        transFormStream.Close();
                                        transFormStream.Dispose();
                                    }
                                }

                                //Write out the final "page 1" to html
                                try
                                {
                                    // The transform leaves the position at the end, so it must be
                                    // rewound before reading.
                                    chopStream.Position = 0;
                                    docBytes = new byte[chopStream.Length];
                                    chopStream.Read(docBytes, 0, (int)chopStream.Length);
                                    // Same naming pattern as the .xml file, for example
                                    // S42_A7.html.
                                    outputFile = new FileStream(@"C:\c32\S" + BRIRITOR32Traffic.gSession.SessionID.ToString() + "_" + docId + ".html", FileMode.Create, FileAccess.Write);
                                    // Each of the three files gets its own IV under the same key,
                                    // so a new encryptor has to be created for it.
                                    cipher.GenerateIV();
                                    outputFile.Write(cipher.IV, 0, cipher.IV.Length);
                                    crypto = new CryptoStream(outputFile, encryptor = cipher.CreateEncryptor(), CryptoStreamMode.Write);
                                    crypto.Write(docBytes, 0, docBytes.Length);
                                }
                                catch (Exception)
                                {
                                    ErrMsg = "Carevue C32Service Encryption for .html Exception";
                                    throw;
                                }                   
                                finally
                                {
                                    // Disposed but not nulled here; the next transform assigns a
                                    // new stream to it.
                                    if (chopStream != null)
                                    {
                                        chopStream.Close();
                                        chopStream.Dispose();
                                    }
                                    if (crypto != null)
                                    {
                                        crypto.Close();
                                        crypto.Clear();
                                        crypto.Dispose();
                                        crypto = null;
                                    }
                                    if (outputFile != null)
                                    {
                                        outputFile.Close();
                                        outputFile.Dispose();
                                        outputFile = null;
                                    }
                                }

                                // Previous transform only for the nice html writing; a basic xslt style in this dll
                                // shows the original xml as text inside an html file.
                                try
                                {
                                    // Reuses chopDoc, so the source document is parsed only once
                                    // for both transforms.
                                    xslt = new XslCompiledTransform(true);
                                    xslt.Load(Path.Combine(Path.GetDirectoryName(new Uri(typeof(BRIRITOR32Traffic).Assembly.CodeBase).LocalPath), "XMLStyleSheet.xsl"));
                                    chopStream = new MemoryStream();
                                    xslt.Transform(chopDoc, null, chopStream);
                                }
                                catch (Exception)
                                {
                                    ErrMsg = "Carevue C32Service Transformation for displayable .xml Exception";
                                    if (chopStream != null)
                                    {
                                        chopStream.Close();
                                        chopStream.Dispose();
                                        chopStream = null;
                                    }
                                    throw;
                                }
                                finally
                                {
                                    if (xslt != null)
                                        xslt = null;
                                }
                                //Write out the final "page 1" to html, but xml displayable one
                                try
                                {
                                    chopStream.Position = 0;        // always remember this after the transform 
                                    docBytes = new byte[chopStream.Length];
                                    chopStream.Read(docBytes, 0, (int) chopStream.Length);
                                    // The "_xml-" part keeps this name apart from the other html
                                    // file, for example S42_xml-A7.html.
                                    outputFile = new FileStream(@"C:\c32\S" + BRIRITOR32Traffic.gSession.SessionID.ToString() + "_xml-" + docId + ".html", FileMode.Create, FileAccess.Write);
                                    cipher.GenerateIV();
                                    outputFile.Write(cipher.IV, 0, cipher.IV.Length);
                                    crypto = new CryptoStream(outputFile, encryptor = cipher.CreateEncryptor(), CryptoStreamMode.Write);
                                    crypto.Write(docBytes, 0, docBytes.Length);
                                }
                                catch (Exception)
                                {
                                    ErrMsg = "Carevue C32Service Encryption for displayable .xml Exception";
                                    throw;
                                }
                                finally
                                {
                                    if (chopStream != null)
                                    {
                                        chopStream.Close();
                                        chopStream.Dispose();
                                        chopStream = null;
                                    }
                                    if (crypto != null)
                                    {
                                        crypto.Close();
                                        crypto.Clear();
                                        crypto.Dispose();
                                        crypto = null;
                                    }
                                    if (outputFile != null)
                                    {
                                        outputFile.Close();
                                        outputFile.Dispose();
                                        outputFile = null;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                ErrMsg = "Carevue C32Service transformation general exception";
                                throw;
                            }
                            finally
                            {
                                // encryptor now refers to the last one created, for the third
                                // file, and that is the one disposed here.
                                chopDoc = null;
                                docBytes = null;
                                encryptor.Dispose();
                            }
                        }
                        catch (Exception)
                        {
                            ErrMsg = "Carevue C32Service transformation general exception " + ErrMsg;
                            throw;
                        }
                        finally
                        {
                            // Clear wipes this object's copy of the key; the static fileKey is
                            // unaffected, so later files use the same key.
                            if (cipher != null)
                            {
                                cipher.Clear();
                                cipher.Dispose();
                                cipher = null;
                            }
                        }
                        // Fired only after all three files are written, with docId repeated on
                        // both sides of the '^'; the error event below sends docId, -1 and the
                        // message instead.
                        BRIRITOR32Traffic.gSession.EventFireLocal("C32Data", docId + "^" + docId);
                    }
                }
                catch (Exception ex)
                {
                    // ErrMsg is empty when the failure came before any stage labelled it, for
                    // example in EndGetDocumentById.
                    System.Windows.Forms.MessageBox.Show(String.Format(ErrMsg + " Exception: {0} Inner exception: {1}.", ex.Message, ex.InnerException != null && (!string.IsNullOrEmpty(ex.InnerException.Message)) ? ex.InnerException.Message : ""), "CCD/CCR Web Service",
                                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    BRIRITOR32Traffic.gSession.EventFireLocal("C32Error", docId + "^-1^" + ex.Message);
                }
                // Runs after both success and failure, since the catch above swallows the
                // exception.
                try
                {
                    proxy.Close();
                    channelFactory.Close();
                }
                catch (Exception)
                {
                    // a faulted channel cannot close; nothing on this thread-pool thread would catch it
                    proxy.Abort();
                    channelFactory.Abort();
                }
            }
            /// <summary>
            /// Synchronous, with the same factory, login and close sequence; it needs localUrl from
            /// an earlier RetrieveDocuments.
            /// </summary>
            public void ShowDocumentAccess(LogDocumentAccess docInfo)
            {
                System.ServiceModel.EndpointAddress endpoint = new System.ServiceModel.EndpointAddress(new Uri(localUrl), new System.ServiceModel.Channels.AddressHeader[] { });
                channelFactory = new System.ServiceModel.ChannelFactory<DocumentRepositoryServiceChannel>(binding);
                channelFactory.Open();
                proxy = channelFactory.CreateChannel(endpoint);
                try
                {
                    LoginWithTokenResponse loginsubresult = proxy.LoginWithToken(new LoginWithTokenRequest(GetMSCSessionToken()));
                    if (loginsubresult.@return)
                    {
                        try
                        {
                            proxy.LogDocumentAccess(docInfo);
                        }
                        catch (Exception ex)
                        {
                            ShowExceptionError(ex, "Carevue C32 Log Document Access Exception for " + localUrl);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowExceptionError(ex, "C32 Log Document Access Exception for " + localUrl);
                }
                proxy.Close();
                channelFactory.Close();
            }
            /// <summary>
            /// Uses the handler's own session copy, which Dispose clears; on a null session or an
            /// RPC failure it shows an error and returns an empty string, which the caller still
            /// sends to LoginWithToken.
            /// </summary>
            public string GetMSCSessionToken()
            {
                try
                {
                    if (gSession != null)
                        return gSession.CallRPCStr("XUS GET TOKEN", null);
                    else
                    {
                        ShowGeneralError("Session context is null", "Carevue Get Token Exception");
                        return "";
                    }
                        
                }
                catch (Exception ex)
                {
                    ShowExceptionError(ex, "Carevue Get Token Exception");
                    return "";
                }
            }
            /// <summary>
            /// The inner exception's message is appended when there is one.
            /// </summary>
            private void ShowExceptionError(Exception ex, string title)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + (ex.InnerException != null && ex.InnerException.Message != null ? " InnerException: " + ex.InnerException.Message : ""), title,
                                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            /// <summary>
            /// Shows the given text without any exception details.
            /// </summary>
            private void ShowGeneralError(string content, string title)
            {
                System.Windows.Forms.MessageBox.Show(content, title,
                                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Makes no listing call to the service: RetrieveDocuments only builds a placeholder entry,
        /// and RetrieveDocumentForPatient sends a request whose reply is addressed to a separate
        /// service at ipPort.
        /// </summary>
        internal class EHR_TrafficHandler : ITrafficHandler
        {
            /// <summary>
            /// WS binding with MTOM encoding and no security, reliable sessions or transaction
            /// flow.
            /// </summary>
            private WSHttpBinding binding;
            /// <summary>
            /// Rebuilt from useIpPort on every request.
            /// </summary>
            private System.ServiceModel.EndpointAddress rep;
            private string useIpPort;
            private ICSS_Session gSession;

            internal EHR_TrafficHandler(string ipPort, ICSS_Session gSess)
            {
                gSession = gSess;

                useIpPort = ipPort;
                binding = new System.ServiceModel.WSHttpBinding();
                binding.Name = "binding1";
                binding.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
                binding.Security.Mode = System.ServiceModel.SecurityMode.None;
                binding.ReliableSession.Enabled = false;
                binding.TransactionFlow = false;
                binding.MessageEncoding = System.ServiceModel.WSMessageEncoding.Mtom;
            }
            public void Dispose()
            {
                binding = null;
                rep = null;
                gSession = null;
            }
            /// <summary>
            /// Returns one entry whose DFN is patientId and whose DocumentId is new on every call.
            /// It writes the outer class's static url, changing the endpoint for every instance,
            /// and RetrieveDocumentForPatient later sends to that URL.
            /// </summary>
            public DocumentInformation[] RetrieveDocuments(string patientId, string urlinfo)
            {
                DocumentInformation[] ret_val = new DocumentInformation[1];
                ret_val[0] = new DocumentInformation();
                ret_val[0].DFN = patientId;
                // A parameterless UniqueId wraps a new Guid, and its string form is "urn:uuid:"
                // followed by that Guid.
                ret_val[0].DocumentId = new UniqueId().ToString();
                url = urlinfo;
                return ret_val;
            }
            
            /// <summary>
            /// Sends the request and returns; the document itself is delivered later to the ReplyTo
            /// address, and docType plays no part here.
            /// </summary>
            public void RetrieveDocumentForPatient(string docId, string patientId, DocumentType docType)
            {
                System.ServiceModel.Channels.IChannelFactory<C32DocumentRepositoryServiceSoap> channelFactory = null;
                try
                {
                    // ChannelFactory and IChannelFactory are .NET classes
                    channelFactory = new System.ServiceModel.ChannelFactory<C32DocumentRepositoryServiceSoap>(binding);
                    rep = new System.ServiceModel.EndpointAddress("http://" + useIpPort + "/C32ReplyServiceSpace");

                    // Uses the static url last set by RetrieveDocuments or the URL setter.
                    System.ServiceModel.EndpointAddress endpoint = new System.ServiceModel.EndpointAddress(new Uri (url), new System.ServiceModel.Channels.AddressHeader[] { });

                    channelFactory.Open();

                    C32DocumentRepositoryServiceSoap proxy = channelFactory.CreateChannel(endpoint);

                    // below is the .NET way of packaging as Soap - important in WSHttpBinding is setting the reply id which is mapped into the WS-Addressing header
                    // so when GARRALIN replies we know what code we sent them, since EHR gets asynchronous replies; second part is using EHR assigned uri to both send the
                    // command and to receive the reply
                    using (new System.ServiceModel.OperationContextScope((System.ServiceModel.IContextChannel)proxy))
                    {
                        // These headers apply only to calls made inside this scope. The reply can
                        // be matched to the request through the MessageId, which carries docId.
                        System.ServiceModel.OperationContext.Current.OutgoingMessageHeaders.ReplyTo = rep;
                        // An empty docId makes UniqueId throw, which lands in the outer catch and
                        // is reported as an open failure.
                        System.ServiceModel.OperationContext.Current.OutgoingMessageHeaders.MessageId = new System.Xml.UniqueId(docId);
                        try
                        {
                            // The request carries only patientId; docId travels in the MessageId
                            // header.
                            RetrieveDocument request = new RetrieveDocument(patientId);
                            proxy.RetrieveDocument(request);
                        }
                        catch (Exception ex)
                        {
                            ShowExceptionError(ex, "GARRALIN C32 Web Service Exception for " + url);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowExceptionError(ex, "GARRALIN C32 Web Service Open failed for " + url);
                }
                finally
                {
                    // Closing the factory also closes the channel it created, whether or not the
                    // request succeeded.
                    if (channelFactory != null)
                    {
                        channelFactory.Close();    
                        ((IDisposable)channelFactory).Dispose();
                    }
                }
            }

            /// <summary>
            /// Does nothing, so no access is logged for this server type.
            /// </summary>
            public void ShowDocumentAccess(LogDocumentAccess docInfo)
            {
                // Not implemented in GARRALIN - pointless as BEH event call calls this so no lit chcek off for GARRALIN always assume displayed
            }
            /// <summary>
            /// The inner exception's message is appended when there is one.
            /// </summary>
            private void ShowExceptionError(Exception ex, string title)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + (ex.InnerException != null && ex.InnerException.Message != null ? " InnerException: " + ex.InnerException.Message : ""), title,
                                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            /// <summary>
            /// Shows the given text without any exception details.
            /// </summary>
            private void ShowGeneralError(string content, string title)
            {
                System.Windows.Forms.MessageBox.Show(content, title,
                                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
