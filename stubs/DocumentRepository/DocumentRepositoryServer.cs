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
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Stubs
{
    public sealed class DocumentRepositoryServer : IDisposable
    {
        private const string Ns = "http://service.document.bramelio.org/";
        private readonly TcpListener listener;
        public readonly int Port;

        /// <summary>Each call received, as OPERATION^arg^arg..., in order.</summary>
        public readonly List<string> Log = new List<string>();

        /// <summary>While reset (by a test), the answers to GetDocumentById wait, each after its call is logged.</summary>
        public readonly ManualResetEvent Answering = new ManualResetEvent(true);

        public string Url => "http://127.0.0.1:" + Port + "/MSCDocumentWS/DocumentRepositoryService";

        public static string Folder =>
            Path.Combine(Path.GetDirectoryName(new Uri(typeof(DocumentRepositoryServer).Assembly.CodeBase).LocalPath), "DocumentRepository", "documents");

        public DocumentRepositoryServer(int port = 0)
        {
            Port = port > 0 ? port : FreePort();
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose() => listener.Stop();

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>One HTTP request (headers, then a Content-Length or chunked body) and its answer; the connection is then closed.</summary>
        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var head = new StringBuilder();
                while (!head.ToString().EndsWith("\r\n\r\n"))
                {
                    int b = stream.ReadByte();
                    if (b < 0) return;
                    head.Append((char)b);
                }
                string Header(string name) => Regex.Match(head.ToString(), "^" + name + ":\\s*(.*?)\r$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Groups[1].Value;
                // no interim "100 Continue": the client sends the body after its short wait for one
                var body = new MemoryStream();
                if (Header("Transfer-Encoding").ToLower() == "chunked")
                    for (int size; (size = Convert.ToInt32(Line(stream).Split(';')[0], 16)) > 0; Line(stream)) Copy(stream, body, size);
                else
                    Copy(stream, body, int.TryParse(Header("Content-Length"), out int length) ? length : 0);
                int status;
                string envelope;
                try { envelope = Answer(Header("Content-Type"), Encoding.UTF8.GetString(body.ToArray()).TrimStart((char)0xFEFF), out status); }
                catch (Exception ex) { envelope = Fault("s:Server", ex.Message); status = 500; }
                byte[] reply = Encoding.UTF8.GetBytes(envelope ?? "");
                // Every reply is labelled text/xml, and a fault is always a SOAP 1.1 fault
                // (faultcode, faultstring), even when the request was SOAP 1.2. A SOAP 1.2
                // endpoint answers with application/soap+xml and a 1.2 fault, which has Code and
                // Reason in the 1.2 envelope namespace.
                Write(stream, "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 202 ? " Accepted" : " Internal Server Error") +
                    "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(reply, 0, reply.Length);
                // Close gracefully: what the client still sends is read first, else the close
                // resets the connection and the client can lose the reply.
                client.Client.Shutdown(SocketShutdown.Send);
                client.ReceiveTimeout = 5000;
                try { while (stream.Read(new byte[4096], 0, 4096) > 0) { } } catch (IOException) { }
            }
        }

        private static string Line(Stream stream)
        {
            var line = new StringBuilder();
            for (int b; (b = stream.ReadByte()) >= 0 && b != '\n'; ) if (b != '\r') line.Append((char)b);
            return line.ToString();
        }

        private static void Copy(Stream from, Stream to, int count)
        {
            var buffer = new byte[8192];
            for (int n; count > 0 && (n = from.Read(buffer, 0, Math.Min(count, buffer.Length))) > 0; count -= n) to.Write(buffer, 0, n);
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        private void Record(params string[] pieces) { lock (Log) Log.Add(string.Join("^", pieces)); }

        private string Answer(string contentType, string text, out int status)
        {
            var request = new XmlDocument();
            request.LoadXml(Envelope(contentType, text));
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
                    return Reply(out status, 200, Response("LoginWithTokenResponse", "<return>" + (known ? "true" : "false") + "</return>"));
                case "GetDocumentsForPatient":
                    Record("GetDocumentsForPatient", Part("patientId"));
                    string folder = Path.Combine(Folder, Part("patientId"));
                    var list = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml").OrderBy(f => f) : Enumerable.Empty<string>();
                    return Reply(out status, 200, Response("GetDocumentsForPatientResponse", string.Concat(list.Select(f => Information(Part("patientId"), f)))));
                case "GetDocumentById":
                    Record("GetDocumentById", Part("docId"));
                    Answering.WaitOne();
                    string file = Directory.GetFiles(Folder, "*.xml", SearchOption.AllDirectories)
                        .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Part("docId"));
                    if (file == null)
                        return Reply(out status, 500, Fault("s:Server", "No document " + Part("docId")));
                    else // the service returns the document as entity-escaped text
                        return Reply(out status, 200, Response("GetDocumentByIdResponse", "<return>" + SecurityElement.Escape(SecurityElement.Escape(File.ReadAllText(file))) + "</return>"));
                case "LogDocumentAccess":
                    Record("LogDocumentAccess", Part("DocumentId"), Part("DFN"), Part("DocumentFormat"), Part("DocumentDestination"));
                    return Reply(out status, 202, null);
                case "RetrieveDocument":
                    Record("RetrieveDocument", Part("patientId"), request.SelectSingleNode("//a:ReplyTo/a:Address", ns)?.InnerText ?? "",
                        request.SelectSingleNode("//a:MessageID", ns)?.InnerText ?? "");
                    return Reply(out status, 202, null);
                default:
                    Record(call.LocalName);
                    return call.LocalName == "Logout" ? Reply(out status, 202, null) : Reply(out status, 500, Fault("s:Client", "Unknown operation " + call.LocalName));
            }
        }

        /// <summary>The SOAP envelope of the request; of an MTOM request, its root (xop) part.</summary>
        private static string Envelope(string contentType, string text)
        {
            if (!contentType.StartsWith("multipart/related")) return text;
            string boundary = Regex.Match(contentType, "boundary=\"?([^\";]+)").Groups[1].Value;
            // An MTOM request is read only through its envelope part here: xop:Include elements
            // stay in place and are not replaced by the parts they reference, as an XOP receiver
            // would do, so a call parameter sent as an attachment reads as empty text in Part.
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

        private static string Fault(string code, string text) =>
            "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault><faultcode>" + code + "</faultcode><faultstring>" +
            SecurityElement.Escape(text) + "</faultstring></s:Fault></s:Body></s:Envelope>";

        private static string Reply(out int status, int code, string envelope)
        {
            status = code;
            return envelope;
        }
    }
}
