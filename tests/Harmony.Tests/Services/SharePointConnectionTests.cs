using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using com.daltedor.sharepoint.services;
using Xunit;

namespace Harmony.Tests.Services
{
    /// <summary>
    /// SharePoint web-service calls through SharePointConnection, answered by a fake server
    /// registered for http://sp.test/ (no network): the SOAP request a proxy writes, the reading
    /// of canned replies, and the error and retry rules around them.
    /// </summary>
    public class SharePointConnectionTests
    {
        private const string SiteUrl = "http://sp.test/sites/a";
        private const string SoapNs = "http://schemas.microsoft.com/sharepoint/soap/";

        private static readonly FakeServer Server = new FakeServer();

        static SharePointConnectionTests()
        {
            WebRequest.RegisterPrefix("http://sp.test/", Server);
        }

        private static SharePointConnection Connect()
        {
            Server.Requests.Clear();
            return SharePointConnection.CreateConnection(SiteUrl, null, null, null, null);
        }

        private static string Envelope(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                   body + "</soap:Body></soap:Envelope>";
        }

        [Fact]
        public void GetList_PostsDocumentLiteralEnvelopeToListsService_AndReturnsTheListElement()
        {
            var conn = Connect();
            Server.Reply = r => FakeResponse.Ok(Envelope("<GetListResponse xmlns=\"" + SoapNs + "\"><GetListResult><List Title=\"Docs\" ID=\"{1}\" /></GetListResult></GetListResponse>"));

            var list = conn.Lists.GetList("Docs");

            Assert.Equal("List", list.Name);
            Assert.Equal("Docs", list.Attributes["Title"].Value);
            var request = Server.Requests[0];
            Assert.Equal(SiteUrl + "/_vti_bin/lists.asmx", request.Uri.ToString());
            Assert.Equal("POST", request.Method);
            Assert.Equal("\"" + SoapNs + "GetList\"", request.Headers["SOAPAction"]);
            var body = new XmlDocument();
            body.LoadXml(request.Body);
            var ns = new XmlNamespaceManager(body.NameTable);
            ns.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
            ns.AddNamespace("sp", SoapNs);
            Assert.Equal("Docs", body.SelectSingleNode("/s:Envelope/s:Body/sp:GetList/sp:listName", ns).InnerText);
        }

        [Fact]
        public void SoapFault_BecomesSharePointExceptionWithTheServerErrorString()
        {
            var conn = Connect();
            Server.Reply = r => FakeResponse.Error(500, Envelope(
                "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>Exception of type 'Microsoft.SharePoint.SoapServer.SoapServerException' was thrown.</faultstring>" +
                "<detail><errorstring xmlns=\"" + SoapNs + "\">List does not exist.</errorstring><errorcode xmlns=\"" + SoapNs + "\">0x82000006</errorcode></detail></soap:Fault>"));

            var ex = Assert.Throws<SharePointException>(() => conn.Lists.GetListItems("Missing", null, null, null, 0, null, null));

            Assert.Equal("List does not exist.", ex.Message);
            Assert.Equal(unchecked((int)0x82000006), ex.ErrorCode);
        }

        [Fact]
        public void ThrottledCall_IsMadeOnceMoreAfterTheWait()
        {
            var conn = Connect();
            Server.Reply = r => Server.Requests.Count == 1
                                    ? FakeResponse.Error(429, "Too many requests")
                                    : FakeResponse.Ok(Envelope("<GetListCollectionResponse xmlns=\"" + SoapNs + "\"><GetListCollectionResult><Lists><List Title=\"Docs\" /></Lists></GetListCollectionResult></GetListCollectionResponse>"));

            var lists = conn.Lists.GetListCollection();

            Assert.Equal("Lists", lists.Name);
            Assert.Equal(2, Server.Requests.Count);
        }

        [Fact]
        public void ListItemsReader_TypesRowValuesByTheListSchema()
        {
            var conn = Connect();
            var listName = "Tasks" + Guid.NewGuid().ToString("N");
            Server.Reply = r => r.Headers["SOAPAction"].Contains("GetListAndView")
                                    ? FakeResponse.Ok(Envelope("<GetListAndViewResponse xmlns=\"" + SoapNs + "\"><GetListAndViewResult><ListAndView><List Title=\"Tasks\" ServerTemplate=\"107\"><Fields>" +
                                                               "<Field Name=\"ID\" Type=\"Counter\" /><Field Name=\"Title\" Type=\"Text\" /><Field Name=\"DueDate\" Type=\"DateTime\" /><Field Name=\"Hours\" Type=\"Number\" />" +
                                                               "</Fields></List></ListAndView></GetListAndViewResult></GetListAndViewResponse>"))
                                    : FakeResponse.Ok(Envelope("<GetListItemsResponse xmlns=\"" + SoapNs + "\"><GetListItemsResult><listitems xmlns:rs=\"urn:schemas-microsoft-com:rowset\" xmlns:z=\"#RowsetSchema\">" +
                                                               "<rs:data ItemCount=\"1\"><z:row ows_ID=\"3\" ows_Title=\"Write report\" ows_DueDate=\"2020-01-02 03:04:05\" ows_Hours=\"1.5\" /></rs:data>" +
                                                               "</listitems></GetListItemsResult></GetListItemsResponse>"));

            using (var reader = conn.Lists.ExecuteReader(listName, null, null, null, 0, null, null))
            {
                Assert.True(reader.Read());
                Assert.Equal(3, reader["ID"]);
                Assert.Equal("Write report", reader["Title"]);
                Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), reader["DueDate"]);
                Assert.Equal(1.5, reader["Hours"]);
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void GetSPUrlParts2_SplitsAPageUrlIntoSiteLibraryAndPath()
        {
            var conn = Connect();
            Server.Reply = r => FakeResponse.Ok(Envelope("<WebUrlFromPageUrlResponse xmlns=\"" + SoapNs + "\"><WebUrlFromPageUrlResult>" + SiteUrl + "</WebUrlFromPageUrlResult></WebUrlFromPageUrlResponse>"));

            var parts = conn.GetSPUrlParts2(SiteUrl + "/Shared%20Documents/Plans/2020/budget.xlsx", true);

            Assert.Equal(SiteUrl, parts.site);
            Assert.Equal("Shared Documents", parts.documentLibrary.TrimEnd('/'));
            Assert.Equal("Plans/2020/budget.xlsx", parts.pathAfterDocLib);
        }

        internal sealed class FakeServer : IWebRequestCreate
        {
            public readonly List<FakeRequest> Requests = new List<FakeRequest>();

            public Func<FakeRequest, FakeResponse> Reply;

            public WebRequest Create(Uri uri)
            {
                return new FakeRequest(this, uri);
            }
        }

        internal sealed class FakeRequest : WebRequest
        {
            private readonly FakeServer _server;
            private readonly MemoryStream _body = new MemoryStream();
            private WebHeaderCollection _headers = new WebHeaderCollection();

            public FakeRequest(FakeServer server, Uri uri)
            {
                _server = server;
                Uri = uri;
                Method = "GET";
            }

            public Uri Uri { get; private set; }

            public string Body
            {
                get { return Encoding.UTF8.GetString(_body.ToArray()); }
            }

            public override Uri RequestUri { get { return Uri; } }
            public override string Method { get; set; }
            public override WebHeaderCollection Headers { get { return _headers; } set { _headers = value; } }
            public override string ContentType { get; set; }
            public override long ContentLength { get; set; }
            public override ICredentials Credentials { get; set; }
            public override bool UseDefaultCredentials { get; set; }
            public override bool PreAuthenticate { get; set; }
            public override int Timeout { get; set; }
            public override string ConnectionGroupName { get; set; }
            public override IWebProxy Proxy { get; set; }

            public override Stream GetRequestStream()
            {
                return _body;
            }

            public override WebResponse GetResponse()
            {
                _server.Requests.Add(this);
                var response = _server.Reply(this);
                if ((int)response.StatusCode >= 400)
                    throw new WebException("The remote server returned an error: (" + (int)response.StatusCode + ").", null, WebExceptionStatus.ProtocolError, response);
                return response;
            }
        }

        /// <summary>
        /// Marked obsolete so it may call the obsolete HttpWebResponse constructor.
        /// </summary>
        [Obsolete("test double")]
        internal sealed class FakeResponse : HttpWebResponse
        {
            private readonly HttpStatusCode _status;
            private readonly byte[] _body;
            private readonly WebHeaderCollection _headers = new WebHeaderCollection();

            private FakeResponse(int status, string contentType, string body)
            {
                _status = (HttpStatusCode)status;
                _body = Encoding.UTF8.GetBytes(body);
                _headers[HttpResponseHeader.ContentType] = contentType;
            }

            public static FakeResponse Ok(string soap)
            {
                return new FakeResponse(200, "text/xml; charset=utf-8", soap);
            }

            public static FakeResponse Error(int status, string body)
            {
                return new FakeResponse(status, status == 500 ? "text/xml; charset=utf-8" : "text/plain", body);
            }

            public override HttpStatusCode StatusCode { get { return _status; } }
            public override string StatusDescription { get { return _status.ToString(); } }
            public override WebHeaderCollection Headers { get { return _headers; } }
            public override string ContentType { get { return _headers[HttpResponseHeader.ContentType]; } }
            public override long ContentLength { get { return _body.Length; } }
            public override CookieCollection Cookies { get { return new CookieCollection(); } }
            public override Uri ResponseUri { get { return new Uri(SiteUrl); } }
            public override Stream GetResponseStream() { return new MemoryStream(_body); }
            public override void Close() { }
        }
    }
}
