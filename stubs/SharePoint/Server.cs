// The stand-in SharePoint server's HTTP side: it takes each request on its listener, finds the site it is for and hands
// it to the service the address names (Lists.cs, Services.cs, Taxonomy.cs, Rest.cs, FrontPage.cs, Graph.cs, PermissionsReport.cs,
// and K2.cs, the K2 workflow server's service, under any address);
// every answer is computed from the Store under one lock. What no service here answers gets a 404. The sites of a host
// that signs in through the browser refuse requests without a sign-in cookie, which its sign-in page sets, and a wrong
// password is refused (SignIn.cs).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace SharePoint
{
    public partial class Server
    {
        public const string SoapNs = "http://schemas.microsoft.com/sharepoint/soap/";

        public sealed class Request
        {
            public string Method;
            public Uri Url;
            public string Path;
            public string Action;
            public byte[] Bytes;
            public string Body;
            public string Digest;
            public string Authorization;
            public string Cookie;

            // The scheme and host the client used, e.g. http://127.0.0.1:8080.
            public string Base => Url.GetLeftPart(UriPartial.Authority);

            public override string ToString() => Method + " " + Path + (Action == null ? "" : " [" + Action + "]");
        }

        public sealed class Reply
        {
            public int Status = 200;
            public string Type;
            public byte[] Body;
            public readonly WebHeaderCollection Headers = new WebHeaderCollection();

            public Reply(string body, int status = 200)
            {
                Status = status;
                Body = Encoding.UTF8.GetBytes(body);
                Type = body.StartsWith("<") ? "text/xml; charset=utf-8" : "application/json;odata=verbose;charset=utf-8";
            }
        }

        private readonly HttpListener _listener = new HttpListener();
        internal readonly Store Store;
        // Held while an answer is computed: one request at a time reads or changes the Store.
        protected readonly object Gate = new object();
        // Where each request is written with the status of its answer (the program writes them to its output).
        public TextWriter Log;

        public Server(string folder, int port)
        {
            Store = new Store(folder);
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Prefixes.Add("http://localhost:" + port + "/");
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            var r = new Request
            {
                Method = ctx.Request.HttpMethod,
                Url = ctx.Request.Url,
                Path = ctx.Request.Url.PathAndQuery,
                Action = ctx.Request.Headers["SOAPAction"]?.Trim('"'),
                Digest = ctx.Request.Headers["X-RequestDigest"],
                Authorization = ctx.Request.Headers["Authorization"],
                Cookie = ctx.Request.Headers["Cookie"]
            };
            // A client that drops its connection (a transfer cancelled) ends its own request only: a body cut short is not
            // taken, and an answer the client is gone from is left.
            try
            {
                using (var bytes = new MemoryStream())
                {
                    ctx.Request.InputStream.CopyTo(bytes);
                    r.Bytes = bytes.ToArray();
                }
                if (r.Bytes.Length < ctx.Request.ContentLength64) throw new IOException("The request's body was cut short.");
            }
            catch (Exception e) when (Dropped(e))
            {
                Log?.WriteLine("dropped " + r);
                ctx.Response.Abort();
                return;
            }
            r.Body = Encoding.UTF8.GetString(r.Bytes);
            Reply reply;
            try { reply = Answer(r); }
            catch (Exception e)
            {
                Console.Error.WriteLine(r + ": " + e);
                reply = new Reply(e.Message, 500);
            }
            Log?.WriteLine(reply.Status + " " + r);
            try
            {
                ctx.Response.StatusCode = reply.Status;
                ctx.Response.ContentType = reply.Type;
                ctx.Response.Headers.Add(reply.Headers);
                ctx.Response.ContentLength64 = reply.Body.Length;
                ctx.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                ctx.Response.Close();
            }
            catch (Exception e) when (Dropped(e))
            {
                Log?.WriteLine("dropped " + r);
                ctx.Response.Abort();
            }
        }

        private static bool Dropped(Exception e) => e is IOException || e is HttpListenerException || e is ObjectDisposedException;

        protected static readonly Reply NotFound = new Reply("404 NOT FOUND", 404);

        protected virtual Reply Answer(Request r)
        {
            string path = Uri.UnescapeDataString(r.Url.AbsolutePath);
            lock (Gate)
            {
                if (path.EndsWith("/_vti_inf.html")) return FrontPageInfo();
                if (path.StartsWith("/v1.0/") || path.StartsWith("/beta/") || path.EndsWith("/oauth2/v2.0/token")) return Graph(r, path);
                if (path.IndexOf("/K2Services/REST.svc/", StringComparison.OrdinalIgnoreCase) >= 0) return K2(r, path);
                if (path == "/_forms/default.aspx") return SignInPage(r);
                Match site = Regex.Match(path, "^/sites/([^/]+)");
                string name = site.Success ? Store.Find(site.Groups[1].Value) : null;
                if (name == null || name.Contains("/")) return NotFound;
                if (!SignedIn(r)) return SignInRequired(r, site.Value);
                if (!Authorized(r)) return PasswordRequired(r);
                if (path.EndsWith("/_vti_bin/_vti_aut/author.dll")) return Author(r, name);
                if (path.EndsWith("/_vti_bin/client.svc/ProcessQuery")) return ProcessQuery(r, name);
                if (path.Contains("/_vti_bin/") && r.Action != null) return Soap(r, name);
                if (path.EndsWith("/PermissionsReportService.asmx")) return PermissionsReport(r);
                if (path.EndsWith("/_layouts/activityfeed.aspx") || path.EndsWith("/_layouts/15/activityfeed.aspx")) return ActivityFeed(r, name);
                int api = path.IndexOf("/_api/", StringComparison.OrdinalIgnoreCase);
                if (api >= 0) return Rest(r, name, path.Substring(api + 6));
                if (r.Method == "PUT") return Put(r, path);
                if (r.Method == "GET") return Get(path);
            }
            return NotFound;
        }

        // A SOAP call: the method the SOAPAction names, with the parameters of its element in the body.
        private Reply Soap(Request r, string site)
        {
            string method = r.Action.Substring(r.Action.LastIndexOf('/') + 1);
            XElement call = XDocument.Parse(r.Body).Descendants().FirstOrDefault(e => e.Name.LocalName == method);
            if (call == null) return NotFound;
            if (r.Action.StartsWith(ProfileNs)) return Profiles(r, site, method, call);
            if (r.Action.StartsWith(TaxonomyNs)) return Taxonomy(method, call);
            return Lists(r, site, method, call) ?? Services(r, site, method, call) ?? NotFound;
        }

        internal static string P(XElement call, string name) => call.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;

        // A parameter that is an XML fragment (a query, fields, options, a batch): its element, names without namespace.
        internal static XElement X(XElement call, string name)
        {
            XElement e = call.Elements().FirstOrDefault(p => p.Name.LocalName == name)?.Elements().FirstOrDefault();
            if (e == null) return null;
            e = new XElement(e);
            foreach (XElement d in e.DescendantsAndSelf()) d.Name = d.Name.LocalName;
            return e;
        }

        internal static Reply Soap(string method, string result, string ns = SoapNs) =>
            new Reply("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
                      "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body><" + method +
                      "Response xmlns=\"" + ns + "\">" + result + "</" + method + "Response></soap:Body></soap:Envelope>");

        internal static Reply Fault(string message, string code = "0x81020016") =>
            new Reply("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
                      "<faultcode>soap:Server</faultcode><faultstring>Exception of type 'Microsoft.SharePoint.SoapServer.SoapServerException' was thrown.</faultstring>" +
                      "<detail><errorstring xmlns=\"" + SoapNs + "\">" + Esc(message) + "</errorstring><errorcode xmlns=\"" + SoapNs + "\">" + code +
                      "</errorcode></detail></soap:Fault></soap:Body></soap:Envelope>", 500);

        internal static string Esc(string text) => SecurityElement.Escape(text ?? "");

        internal static string Js(string text) =>
            text == null ? "null" : "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "") + "\"";

        // A value of the request's JSON (or the single-quoted JSON some calls send), by property name.
        internal static string Json(string body, string name)
        {
            Match m = Regex.Match(body, "['\"]" + name + "['\"]\\s*:\\s*(?:(['\"])((?:\\\\.|(?!\\1).)*)\\1|([-\\w.]+))");
            if (!m.Success) return null;
            return m.Groups[2].Success ? Regex.Unescape(m.Groups[2].Value) : m.Groups[3].Value;
        }

        // The item an absolute or server-relative address names, as a path of the Store; null when it is not there.
        internal string PathOf(string url)
        {
            if (url == null) return null;
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) url = uri.AbsolutePath;
            url = Uri.UnescapeDataString(url).TrimStart('/');
            return url.StartsWith("sites/", StringComparison.OrdinalIgnoreCase) ? Store.Find(url.Substring(6)) : null;
        }

        // A site-relative address (e.g. "Docs/a.docx") or a server-relative one, as a path of the Store.
        internal string SitePath(string site, string url)
        {
            url = Uri.UnescapeDataString(url ?? "").Trim('/');
            return url.Contains("://") || url.StartsWith("sites/", StringComparison.OrdinalIgnoreCase) ? PathOf(url) : Store.Find(site + "/" + url);
        }
    }
}
