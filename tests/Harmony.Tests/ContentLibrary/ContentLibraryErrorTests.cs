using System;
using System.IO;
using System.Net;
using com.daltedor.contentlibrary;
using Xunit;

namespace Harmony.Tests.ContentLibrary
{
    /// <summary>
    /// How failed server calls are classified for the user.
    /// </summary>
    public class ContentLibraryErrorTests
    {
        private static WebException HttpError(int status)
        {
            return new WebException("The remote server returned an error.", null, WebExceptionStatus.ProtocolError, new StatusResponse((HttpStatusCode)status));
        }

        [Fact]
        public void GetError_ClassifiesTheHttpStatusOfAFailedCall()
        {
            Assert.Same(ContentLibraryError.UsernameOrPasswordIncorrect, ContentLibraryError.getError(HttpError(401)));
            Assert.Same(ContentLibraryError.Forbidden, ContentLibraryError.getError(HttpError(403)));
            Assert.Same(ContentLibraryError.ItemNotFound, ContentLibraryError.getError(new Exception("wrapped", HttpError(404))));
            Assert.Same(ContentLibraryError.ItemExists, ContentLibraryError.getError(HttpError(409)));
            Assert.Same(ContentLibraryError.Unknown, ContentLibraryError.getError(HttpError(500)));
            Assert.Same(ContentLibraryError.Unknown, ContentLibraryError.getError(new WebException("no route", WebExceptionStatus.ConnectFailure)));
        }

        /// <summary>
        /// An HTTP response that carries only a status. Marked obsolete so it may call the obsolete
        /// HttpWebResponse constructor.
        /// </summary>
        [Obsolete("test double")]
        private sealed class StatusResponse : HttpWebResponse
        {
            private readonly HttpStatusCode _status;

            public StatusResponse(HttpStatusCode status)
            {
                _status = status;
            }

            public override HttpStatusCode StatusCode { get { return _status; } }
            public override Stream GetResponseStream() { return new MemoryStream(); }
            public override void Close() { }
        }
    }
}
