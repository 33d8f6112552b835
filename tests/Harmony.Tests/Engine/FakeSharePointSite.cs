using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;

namespace Harmony.Tests.Engine
{
    // A SharePoint server on 127.0.0.1 for the sidebar's jobs: it records every request and answers first through the
    // running test's reply function, then as the one site below (SOAP envelopes, REST JSON, the FrontPage info page);
    // what neither answers gets a 404.
    internal sealed class FakeSharePointSite
    {
        internal const string SoapNs = "http://schemas.microsoft.com/sharepoint/soap/";

        internal sealed class Request
        {
            internal string Method;
            internal string Path;
            internal string Action;
            internal string Body;
            internal string Digest;
            internal string Authorization;

            public override string ToString() => Method + " " + Path + (Action == null ? "" : " [" + Action + "]");
        }

        internal static readonly FakeSharePointSite Instance = new FakeSharePointSite();

        private readonly HttpListener _listener = new HttpListener();
        private readonly List<Request> _requests = new List<Request>();
        internal readonly string Root;
        // The same server by the name localhost: a Microsoft 365 tenant's site, Graph and sign-in services (its host must
        // not be that of the sites above), with the tenant's application id.
        internal readonly string LocalhostRoot;
        internal const string TenantClientId = "0d0c0b0a-0000-4000-8000-000000000012";
        private Func<Request, string> _reply = r => null;

        // The one site the tests browse: /sites/a with the library "Documents" (/sites/a/Docs) holding a.docx (ID 1).
        internal const string LibraryId = "{11111111-1111-1111-1111-111111111111}";
        private const string Fields =
            "<Field ID=\"{1d22ea11-1e32-424e-89ab-9fedbadb6ce1}\" Name=\"ID\" StaticName=\"ID\" DisplayName=\"ID\" Type=\"Counter\" ReadOnly=\"TRUE\" />" +
            "<Field ID=\"{fa564e0f-0c70-4ab9-b863-0177e6ddd247}\" Name=\"Title\" StaticName=\"Title\" DisplayName=\"Title\" Type=\"Text\" />" +
            "<Field ID=\"{8553196d-ec8d-4564-9861-3dbe931050c8}\" Name=\"FileLeafRef\" StaticName=\"FileLeafRef\" DisplayName=\"Name\" Type=\"File\" Required=\"TRUE\" />" +
            "<Field ID=\"{94f89715-e097-4e8b-ba79-ea02aa8b7adb}\" Name=\"FileRef\" StaticName=\"FileRef\" DisplayName=\"URL Path\" Type=\"Lookup\" ReadOnly=\"TRUE\" />" +
            "<Field ID=\"{30bb605f-5bae-48fe-b4e3-1f81d9772af9}\" Name=\"FSObjType\" StaticName=\"FSObjType\" DisplayName=\"Item Type\" Type=\"Lookup\" ReadOnly=\"TRUE\" />" +
            "<Field ID=\"{28cf69c5-fa48-462a-b5cd-27b6f9d2bd5f}\" Name=\"Modified\" StaticName=\"Modified\" DisplayName=\"Modified\" Type=\"DateTime\" ReadOnly=\"TRUE\" />" +
            "<Field ID=\"{1df5e554-ec7e-46a6-901d-d85a3881cb18}\" Name=\"Author\" StaticName=\"Author\" DisplayName=\"Created By\" Type=\"User\" List=\"UserInfo\" ReadOnly=\"TRUE\" />" +
            "<Field ID=\"{d31655d1-1d5b-4511-95a1-7a09e9b75bf2}\" Name=\"Editor\" StaticName=\"Editor\" DisplayName=\"Modified By\" Type=\"User\" ReadOnly=\"TRUE\" />" +
            "<Field ID=\"{3881510a-4e4a-4ee8-b102-8ee8e2d0dd4b}\" Name=\"CheckoutUser\" StaticName=\"CheckoutUser\" DisplayName=\"Checked Out To\" Type=\"User\" ReadOnly=\"TRUE\" />" +
            "<Field ID=\"{dce8262a-3ae9-45aa-aab4-83bd75fb738a}\" Name=\"_UIVersionString\" StaticName=\"_UIVersionString\" DisplayName=\"Version\" Type=\"Text\" ReadOnly=\"TRUE\" />" +
            "<Field ID=\"{4b1bf6c6-4f39-45ac-acd5-16fe7a214e5e}\" Name=\"UniqueId\" StaticName=\"UniqueId\" DisplayName=\"Unique Id\" Type=\"Lookup\" ReadOnly=\"TRUE\" />" +
            "<Field ID=\"{03e45e84-1992-4d42-9116-26f756012634}\" Name=\"ContentTypeId\" StaticName=\"ContentTypeId\" DisplayName=\"Content Type ID\" Type=\"ContentTypeId\" ReadOnly=\"TRUE\" />" +
            "<Field ID=\"{c042a256-787d-4a6f-8a8a-cf6ab767f12d}\" Name=\"ContentType\" StaticName=\"ContentType\" DisplayName=\"Content Type\" Type=\"Computed\" />";

        private string ListXml() =>
            "<List ID=\"" + LibraryId + "\" Title=\"Documents\" BaseType=\"1\" ServerTemplate=\"101\" DefaultViewUrl=\"/sites/a/Docs/Forms/AllItems.aspx\" WebFullUrl=\"/sites/a\" " +
            "RootFolder=\"/sites/a/Docs\" EnableVersioning=\"True\" EnableMinorVersion=\"False\" EnableModeration=\"False\"><Fields>" + Fields + "</Fields></List>";

        private const string ViewXml = "<View Name=\"{33333333-3333-3333-3333-333333333333}\" DefaultView=\"TRUE\" Type=\"HTML\" DisplayName=\"All Documents\" Url=\"/sites/a/Docs/Forms/AllItems.aspx\" BaseViewID=\"1\">" +
                                       "<Query><OrderBy><FieldRef Name=\"FileLeafRef\" /></OrderBy></Query><ViewFields><FieldRef Name=\"FileLeafRef\" /><FieldRef Name=\"Modified\" /><FieldRef Name=\"Editor\" /></ViewFields><RowLimit Paged=\"TRUE\">30</RowLimit></View>";

        private const string DocumentRow = "<z:row ows_ID=\"1\" ows_Title=\"Plan\" ows_FileLeafRef=\"1;#a.docx\" ows_FileRef=\"1;#sites/a/Docs/a.docx\" ows_FSObjType=\"1;#0\" " +
                                            "ows_Modified=\"2020-01-02 03:04:05\" ows_Editor=\"7;#Ann Lee\" ows__UIVersionString=\"1.0\" ows_UniqueId=\"1;#{44444444-4444-4444-4444-444444444444}\" " +
                                            "ows_ContentTypeId=\"0x010100AA\" ows_ContentType=\"Document\" />";

        internal static string Rows(params string[] rows) =>
            "<listitems xmlns:rs=\"urn:schemas-microsoft-com:rowset\" xmlns:z=\"#RowsetSchema\"><rs:data ItemCount=\"" + rows.Length + "\">" + string.Concat(rows) + "</rs:data></listitems>";

        // A REST (odata=verbose) collection reply.
        internal static string JsonResults(params string[] objects) => "{\"d\":{\"results\":[" + string.Join(",", objects) + "]}}";

        internal static string JsonString(string text) => "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

        // What the site answers when the test's own Reply has nothing to say.
        private string SiteReply(Request r)
        {
            if (r.Path.EndsWith("/_vti_inf.html"))
                return "<!-- FrontPage Configuration Information\n FPVersion=\"16.0.0.4327\"\nFPAuthorScriptUrl=\"_vti_bin/_vti_aut/author.dll\"\n-->";
            // The search service is online (the sidebar asks once per site, whichever job comes first, and keeps the answer).
            if (r.Path.EndsWith("/_api/search"))
                return "{}";
            if (r.Path.EndsWith("/effectiveBasePermissions"))
                return "{\"d\":{\"EffectiveBasePermissions\":{\"High\":\"2147483647\",\"Low\":\"4294967295\"}}}";
            if (r.Path.Contains("/contentTypes"))
                return JsonResults("{\"Id\":{\"StringValue\":\"0x010100AA\"},\"Name\":\"Document\",\"Description\":\"\",\"SchemaXml\":" +
                                   JsonString("<ContentType ID=\"0x010100AA\" Name=\"Document\"><Fields>" + Fields + "</Fields></ContentType>") + "}");
            switch (r.Action)
            {
                case "Mode": return Soap("Mode", "<ModeResult>Windows</ModeResult>");
                case "WebUrlFromPageUrl": return Soap("WebUrlFromPageUrl", "<WebUrlFromPageUrlResult>" + Site + "</WebUrlFromPageUrlResult>");
                case "GetUpdatedFormDigestInformation":
                    return Soap("GetUpdatedFormDigestInformation", "<GetUpdatedFormDigestInformationResult><DigestValue>0xD1,01 Jan 2020 00:00:00 -0000</DigestValue>" +
                                "<TimeoutSeconds>1800</TimeoutSeconds><WebFullUrl>" + Site + "</WebFullUrl></GetUpdatedFormDigestInformationResult>");
                case "GetWeb":
                    return Soap("GetWeb", "<GetWebResult><Web Title=\"Team A\" Url=\"" + Site + "\" Description=\"\" Language=\"1033\" Theme=\"\" " +
                                "Id=\"{77777777-7777-7777-7777-777777777777}\" /></GetWebResult>");
                case "GetSiteUrl": return Soap("GetSiteUrl", "<GetSiteUrlResult>0</GetSiteUrlResult><siteUrl>" + Site + "</siteUrl><siteId>{22222222-2222-2222-2222-222222222222}</siteId>");
                case "GetListCollection": return Soap("GetListCollection", "<GetListCollectionResult><Lists>" + ListXml() + "</Lists></GetListCollectionResult>");
                case "GetList": return Soap("GetList", "<GetListResult>" + ListXml() + "</GetListResult>");
                case "GetListAndView" when r.Body.Contains("<listName>UserInfo</listName>"):
                    return Soap("GetListAndView", "<GetListAndViewResult><ListAndView><List ID=\"{55555555-5555-5555-5555-555555555555}\" Title=\"User Information List\"><Fields>" +
                                "<Field Name=\"ID\" Type=\"Counter\" /><Field Name=\"Name\" Type=\"Text\" /><Field Name=\"Title\" Type=\"Text\" /><Field Name=\"EMail\" Type=\"Text\" />" +
                                "</Fields></List></ListAndView></GetListAndViewResult>");
                case "GetListAndView": return Soap("GetListAndView", "<GetListAndViewResult><ListAndView>" + ListXml() + ViewXml + "</ListAndView></GetListAndViewResult>");
                case "GetListItems":
                    if (r.Body.Contains("<listName>UserInfo</listName>"))
                        return Soap("GetListItems", "<GetListItemsResult>" + Rows("<z:row ows_ID=\"7\" ows_Name=\"corp\\ann\" ows_Title=\"Ann Lee\" ows_EMail=\"ann@corp.test\" />") + "</GetListItemsResult>");
                    return Soap("GetListItems", "<GetListItemsResult>" + Rows(DocumentRow) + "</GetListItemsResult>");
            }
            return null;
        }

        private FakeSharePointSite()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Root = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Root);
            LocalhostRoot = "http://localhost:" + port;
            _listener.Prefixes.Add(LocalhostRoot + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        internal string Site => Root + "sites/a";

        // The sidebar's configuration of the site (Windows sign-in, so no password is asked for).
        internal ISiteConfiguration Config() =>
            SiteConfiguration.createSyncedSiteConfiguration("Team A", Site, false, ISiteConfiguration.ePreviewStatus.Default, false, null, false, true);

        // An item of the site as the sidebar makes it from an address (a.docx is a DocumentItem).
        internal ViewItem Item(string path) => SiteHelper.createViewItemFromUrl(Config(), Site + path);

        // Starts a test: forgets the earlier requests and answers with the given function (null = 404).
        internal void Answer(Func<Request, string> reply)
        {
            lock (_requests) _requests.Clear();
            _reply = reply;
        }

        internal Request[] Taken()
        {
            lock (_requests) return _requests.ToArray();
        }

        internal static string Soap(string method, string result)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><" + method +
                   "Response xmlns=\"" + SoapNs + "\">" + result + "</" + method + "Response></soap:Body></soap:Envelope>";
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
                Path = ctx.Request.Url.PathAndQuery,
                Action = ctx.Request.Headers["SOAPAction"]?.Trim('"').Replace(SoapNs, ""),
                Digest = ctx.Request.Headers["X-RequestDigest"],
                Authorization = ctx.Request.Headers["Authorization"]
            };
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) r.Body = reader.ReadToEnd();
            lock (_requests) _requests.Add(r);
            string body = null;
            try { body = _reply(r) ?? SiteReply(r); }
            catch (Exception e) { Console.WriteLine("The fake site failed to answer " + r + ": " + e); }
            var response = ctx.Response;
            if (body == null)
            {
                response.StatusCode = 404;
                body = "not found";
            }
            response.ContentType = body.StartsWith("<") ? "text/xml; charset=utf-8" : "application/json;odata=verbose;charset=utf-8";
            var bytes = Encoding.UTF8.GetBytes(body);
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
