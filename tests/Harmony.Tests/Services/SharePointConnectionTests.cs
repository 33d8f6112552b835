using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using com.daltedor.sharepoint.services;
using Xunit;

namespace Harmony.Tests.Services
{
    /// <summary>
    /// SharePoint web-service calls through SharePointConnection, the connection the content library makes for a site:
    /// a throttled call, which the SharePoint stand-in never answers, goes to a server registered for
    /// http://throttled.test/ (no network) that refuses the first call with 429. (Faults, list items and page
    /// addresses are taken by the browse tests, Engine/BrowseTests.)
    /// </summary>
    public class SharePointConnectionTests
    {
        private static readonly FakeServer Server = new FakeServer();

        static SharePointConnectionTests()
        {
            WebRequest.RegisterPrefix("http://throttled.test/", Server);
        }

        [Fact]
        public void ThrottledCall_IsMadeOnceMoreAfterTheWait()
        {
            Server.Requests.Clear();
            Server.Reply = r => Server.Requests.Count == 1
                                    ? FakeResponse.Error(429, "Too many requests")
                                    : FakeResponse.Ok("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                                                      "<GetListCollectionResponse xmlns=\"http://schemas.microsoft.com/sharepoint/soap/\"><GetListCollectionResult><Lists><List Title=\"Docs\" /></Lists>" +
                                                      "</GetListCollectionResult></GetListCollectionResponse></soap:Body></soap:Envelope>");

            var lists = SharePointConnection.CreateConnection("http://throttled.test/sites/a", null, null, null, null).Lists.GetListCollection();

            Assert.Equal("Lists", lists.Name);
            Assert.Equal(2, Server.Requests.Count);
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
            public override Uri ResponseUri { get { return new Uri("http://throttled.test/sites/a"); } }
            public override Stream GetResponseStream() { return new MemoryStream(_body); }
            public override void Close() { }
        }
    }
}
