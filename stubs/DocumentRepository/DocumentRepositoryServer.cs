// Stand-in for the document repository web services that part 007 calls, on 127.0.0.1: the
// Carevue DocumentRepositoryService (SOAP 1.1: LoginWithToken, GetDocumentsForPatient,
// GetDocumentById, LogDocumentAccess, Logout) and the EHR repository's one-way RetrieveDocument
// (SOAP 1.2 over MTOM). The documents are the files documents/<DFN>/<id>.xml under this folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Stubs
{
    public sealed class DocumentRepositoryServer : IDisposable
    {
        private const string Ns = "http://service.document.bramelio.org/";
        private readonly HttpListener listener = new HttpListener();
        public readonly int Port;

        /// <summary>Each call received, as OPERATION^arg^arg..., in order.</summary>
        public readonly List<string> Log = new List<string>();

        public string Url => "http://127.0.0.1:" + Port + "/MSCDocumentWS/DocumentRepositoryService";

        public static string Folder =>
            Path.Combine(Path.GetDirectoryName(new Uri(typeof(DocumentRepositoryServer).Assembly.CodeBase).LocalPath), "DocumentRepository", "documents");

        public DocumentRepositoryServer(int port = 0)
        {
            Port = port > 0 ? port : FreePort();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            listener.BeginGetContext(Accept, null);
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose() => listener.Close();

        private void Accept(IAsyncResult ar)
        {
            HttpListenerContext context;
            try { context = listener.EndGetContext(ar); listener.BeginGetContext(Accept, null); }
            catch (Exception) { return; }
            try { Answer(context); }
            catch (Exception ex) { Console.Error.WriteLine("ERR " + ex); Reply(context, 500, Fault("s:Server", ex.Message, null)); }
        }

        private void Record(params string[] pieces) { lock (Log) Log.Add(string.Join("^", pieces)); }

        private void Answer(HttpListenerContext context)
        {
            var request = new XmlDocument();
            string raw = Envelope(context.Request); Console.Error.WriteLine("REQ " + context.Request.ContentType + " " + raw);
            request.LoadXml(raw);
            var ns = new XmlNamespaceManager(request.NameTable);
            ns.AddNamespace("a", "http://www.w3.org/2005/08/addressing");
            XmlElement body = request.DocumentElement.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "Body");
            XmlElement call = body.ChildNodes.OfType<XmlElement>().First();
            string Part(string name) => call.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == name)?.InnerText ?? "";
            switch (call.LocalName)
            {
                case "LoginWithToken":
                    bool known = Part("token") != "" && MServer.Find("tokens", Part("token")) != null;
                    Record("LoginWithToken", Part("token"), known ? "1" : "0");
                    Reply(context, 200, Response("LoginWithTokenResponse", "<return>" + (known ? "true" : "false") + "</return>"));
                    break;
                case "GetDocumentsForPatient":
                    Record("GetDocumentsForPatient", Part("patientId"));
                    string folder = Path.Combine(Folder, Part("patientId"));
                    var list = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml").OrderBy(f => f) : Enumerable.Empty<string>();
                    Reply(context, 200, Response("GetDocumentsForPatientResponse", string.Concat(list.Select(f => Information(Part("patientId"), f)))));
                    break;
                case "GetDocumentById":
                    Record("GetDocumentById", Part("docId"));
                    string file = Directory.GetFiles(Folder, "*.xml", SearchOption.AllDirectories)
                        .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Part("docId"));
                    if (file == null)
                        Reply(context, 500, Fault("s:Server", "No document " + Part("docId"), "DocumentRepositoryException"));
                    else // the service returns the document as entity-escaped text
                        Reply(context, 200, Response("GetDocumentByIdResponse", "<return>" + SecurityElement.Escape(SecurityElement.Escape(File.ReadAllText(file))) + "</return>"));
                    break;
                case "LogDocumentAccess":
                    Record("LogDocumentAccess", Part("DocumentId"), Part("DFN"), Part("DocumentFormat"), Part("DocumentDestination"));
                    Reply(context, 202, null);
                    break;
                case "RetrieveDocument":
                    Record("RetrieveDocument", Part("patientId"), request.SelectSingleNode("//a:ReplyTo/a:Address", ns)?.InnerText ?? "",
                        request.SelectSingleNode("//a:MessageID", ns)?.InnerText ?? "");
                    Reply(context, 202, null);
                    break;
                default:
                    Record(call.LocalName);
                    Reply(context, call.LocalName == "Logout" ? 202 : 500, call.LocalName == "Logout" ? null : Fault("s:Client", "Unknown operation " + call.LocalName, null));
                    break;
            }
        }

        /// <summary>The SOAP envelope of the request; of an MTOM request, its root (xop) part.</summary>
        private static string Envelope(HttpListenerRequest request)
        {
            string text;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
            if (!(request.ContentType ?? "").StartsWith("multipart/related")) return text;
            string boundary = Regex.Match(request.ContentType, "boundary=\"?([^\";]+)").Groups[1].Value;
            string root = text.Split(new[] { "--" + boundary }, StringSplitOptions.None).First(p => p.Contains("Envelope"));
            return root.Substring(root.IndexOf("\r\n\r\n", StringComparison.Ordinal) + 4).Trim();
        }

        private static string Information(string dfn, string file)
        {
            var document = new XmlDocument();
            document.Load(file);
            XmlElement root = document.DocumentElement;
            bool ccr = root.LocalName == "ContinuityOfCareRecord";
            XmlNode title = ccr ? root.SelectSingleNode("*[local-name()='Purpose']/*[local-name()='Description']/*[local-name()='Text']")
                                : root.SelectSingleNode("*[local-name()='title']");
            string id = Path.GetFileNameWithoutExtension(file);
            return "<return><DFN>" + dfn + "</DFN><Description>" + SecurityElement.Escape(title?.InnerText ?? id) + "</Description><DocumentId>" + id +
                   "</DocumentId><DocumentType>" + (ccr ? "CCR" : "CCD") + "</DocumentType><URL>" + SecurityElement.Escape(Folder) + "</URL></return>";
        }

        private static string Response(string name, string content) =>
            "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><" + name + " xmlns=\"" + Ns + "\">" + content +
            "</" + name + "></s:Body></s:Envelope>";

        private static string Fault(string code, string text, string detail) =>
            "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault><faultcode>" + code + "</faultcode><faultstring>" +
            SecurityElement.Escape(text) + "</faultstring>" + (detail == null ? "" : "<detail><" + detail + " xmlns=\"" + Ns + "\"><message>" +
            SecurityElement.Escape(text) + "</message></" + detail + "></detail>") + "</s:Fault></s:Body></s:Envelope>";

        private static void Reply(HttpListenerContext context, int status, string envelope)
        {
            context.Response.StatusCode = status;
            context.Response.KeepAlive = false;
            if (envelope != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(envelope);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            context.Response.Close(); Console.Error.WriteLine("RESP " + status);
        }
    }
}
