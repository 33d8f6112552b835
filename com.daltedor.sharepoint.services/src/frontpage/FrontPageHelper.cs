/*
 * Talks to a SharePoint site over HTTP in three ways and reports each outcome as a
 * FrontPageStatus: FrontPage-style RPC commands POSTed to the author script, a plain HTTP PUT, and
 * the REST chunked upload API. Most public operations pass a command format string with {n}
 * placeholders to ExecuteCommand. ExecuteCommand runs PrepareRequest inside RetryFrontPageCall.
 * PrepareRequest builds the POST, encodes and formats the command, and writes the command bytes
 * followed by an optional body. RetryFrontPageCall turns an error status into an exception, so the
 * connection's RetryWebCall sees a failed call, and turns a final failure back into a status. The
 * static getVersionAndScriptUrl reads the site info page, while the constructor takes the author
 * script URL from connection.VersionAndAuthorScriptUrl[1].
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Web;
using System.Text.RegularExpressions;

using ikvm.runtime;

using com.daltedor.obvaro.bridge;

using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.sharepoint.services.frontpage {
    public class FrontPageHelper
    {
        /// <summary>
        /// Saves the process-wide ServicePointManager.Expect100Continue flag and forces it on, then
        /// puts the saved value back on Dispose, so it is meant to wrap a using block.
        /// </summary>
        private class Expect100ContinueSuspender : IDisposable {

            private bool _state;
            public Expect100ContinueSuspender() {
                _state = ServicePointManager.Expect100Continue;
                ServicePointManager.Expect100Continue = true;
            }
            public void Dispose() {
                ServicePointManager.Expect100Continue = _state;
            }
        }

        public const string _vti_inf="/_vti_inf.html";
        /// <summary>
        /// ExplicitCapture keeps only the two named groups, and Singleline lets .* cross line
        /// breaks between the attributes; FPVersion must appear before FPAuthorScriptUrl in the
        /// page text or nothing matches.
        /// </summary>
        private static readonly Regex VtiInfRegex = new Regex("FPVersion=\"(?<Version>[^\"]+)\".*FPAuthorScriptUrl=\"(?<AuthorScriptUrl>[^\"]+)\"",RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline);

        private readonly SharePointConnection m_Connection;
        private readonly Encoding m_Encoding;
        private readonly string m_AuthorScriptUrl;
        private readonly Uri m_SiteUrl; 

        public static string[] getVersionAndScriptUrl(SharePointConnection conn) {
            WebHeaderCollection respHeaders;
            return getVersionAndScriptUrl(conn, out respHeaders);
        }

        /// <summary>
        /// Returns a two-element array, [0] the version and [1] the author script URL; the call is
        /// retried through conn.RetryWebCall.
        /// </summary>
        public static string[] getVersionAndScriptUrl(SharePointConnection conn, out WebHeaderCollection respHeaders) {
            string[] result = new string[2];

            {
                // C# does not allow an out parameter to be assigned inside an anonymous method, so
                // the headers go through this captured local and are copied out after the retry
                // loop, holding those of the last attempt.
                WebHeaderCollection lambdaRespHeaders = null; 
                var responseStr = conn.RetryWebCall<string>(delegate() {                
                    HttpStatusCode status;                    
                    return WebHelpers.GetResponseText(createSiteInfoRequest(conn), out lambdaRespHeaders, out status);
                });
                respHeaders = lambdaRespHeaders;

                var match = VtiInfRegex.Match(responseStr);
                // On a match both groups are non-empty because of [^"]+, so the fallbacks below
                // apply only when the page does not match at all.
                if (match.Success) {
                    result[0] = match.Groups["Version"].Value;
                    result[1] = match.Groups["AuthorScriptUrl"].Value;
                }
            }

            if (result[0] == null) result[0] = "14.0.0";
            if (result[1] == null) result[1] = "/_vti_bin/_vti_aut/author.dll";
            
            return result;
        }

        private static HttpWebRequest createSiteInfoRequest(SharePointConnection conn) {
            HttpWebRequest request = conn.CreateWebRequest(_vti_inf, true);
            // Redirects are followed only when the connection allows version redirects; otherwise
            // the request keeps its default setting.
            if (conn.AllowVersionRedirect) request.AllowAutoRedirect = true;
            return request;
        }

        /// <summary>
        /// SiteUrl must be an absolute URI or the Uri constructor throws; the author script URL is
        /// read once here, so later changes on the connection are not seen by this instance.
        /// </summary>
        public FrontPageHelper(SharePointConnection connection, Encoding encoding) {
            m_Connection = connection;
            m_Encoding = encoding;
            m_SiteUrl = new Uri(connection.SiteUrl);
            m_AuthorScriptUrl = connection.VersionAndAuthorScriptUrl[1];
        }

        public SharePointConnection Connection {
            get {
                return m_Connection;
            }
        }

        /// <summary>
        /// Removes resources to the shared documents for the application at the specified URL, the URL may refer to a file or folder.
        /// </summary>
        public FrontPageStatus RemoveResources(params string[] relativeUrls) {
            // Slot 0 holds the site path for {0}, and the relative URLs fill slots 1..n with
            // placeholders {1};{2}… separated by semicolons. For example, ("a.txt","b") gives
            // "url_list=[{1};{2}]\n" with values [sitePath,"a.txt","b"], and an empty array gives
            // "url_list=[]".
            var paramValues = new string[relativeUrls.Length + 1];
            paramValues[0] = m_SiteUrl.AbsolutePath;
            var sbComand = new StringBuilder("method=remove documents:6.0.2.6551&service_name={0}&url_list=[");
            for (int i = 1; i < paramValues.Length; i++) {
                paramValues[i] = relativeUrls[i - 1];
                sbComand.Append("{" + i + "}");
                if (i < relativeUrls.Length) sbComand.Append(";");
            }
            sbComand.Append("]\n");

            // With a null request every retry builds a fresh POST, and this overload URL-encodes
            // every argument, the site path included.
            return ExecuteCommand(null,
                                  sbComand.ToString(),
                                  paramValues);
        }


        /// <summary>
        /// put_option is "overwrite" or "edit", and docopy must be "true" or "false", which is why
        /// bool.ToString's "True"/"False" is lower-cased.
        /// </summary>
        private FrontPageStatus MoveResource(string sourceRelativeUrl, string targetRelativeUrl, bool overwrite, bool justCopy) {
            return ExecuteCommand(null,
                                  "method=move document:6.0.2.6551&service_name={0}" +
                                  "&oldUrl={1}&newUrl={2}&url_list=[]&rename_option=findbacklinks&put_option={3}&docopy={4}\n",
                                  m_SiteUrl.AbsolutePath, sourceRelativeUrl, targetRelativeUrl, 
                                  overwrite ? "overwrite" : "edit", 
                                  justCopy.ToString().ToLowerInvariant()
                );
        }

        public FrontPageStatus MoveResource(string sourceRelativeUrl, string targetRelativeUrl, bool overwrite) {
            return MoveResource(sourceRelativeUrl, targetRelativeUrl, overwrite, false);
        }

        public FrontPageStatus CopyResource(string sourceRelativeUrl, string targetRelativeUrl, bool overwrite) {
            return MoveResource(sourceRelativeUrl, targetRelativeUrl, overwrite, true);
        }

        /// <summary>
        /// Chunked REST upload: it creates a stub file, starts an upload session keyed by a new
        /// GUID, posts each block with the running byte offset, then finishes at the final offset.
        /// The stream is read from its current position and must support Length.
        /// </summary>
        public FrontPageStatus RESTUploadDocument(string siteUrl, string sitePrefix, string relativeFileUrl, Stream documentStream, bool overwrite, bool escapeSpecial) {
            FrontPageStatus fpStatus=null;

            var fileGuid = Guid.NewGuid();
            var offset = 0L;
            // The block is capped by the upload buffer limit and the stream length. An empty
            // stream gives a zero-length buffer, so Read returns 0 at once and only FinishUpload
            // at offset 0 is sent.
            var blockSize = Math.Min(WebHelpers.getUploadBufferLimit(), documentStream.Length);
            var buffer = new byte[blockSize];

            // Single quotes are doubled because each path sits inside %27…%27 quotes in the query.
            // For example, prefix "sites/a" and "docs/O'Neil.txt" give
            // "/sites/a/docs/O''Neil.txt", split into folder "/sites/a/docs" and file
            // "O''Neil.txt" before URL-encoding, so the last '/' is still the real separator.
            var url = string.Format("/{0}/{1}",sitePrefix, relativeFileUrl).Replace("'","''");
            var folder = url.Substring(0, url.LastIndexOf('/'));
            var file = url.Substring(folder.Length+1);
            folder= HttpUtility.UrlEncode(folder);
            file = HttpUtility.UrlEncode(file);
            url = HttpUtility.UrlEncode(url);

            try {
                try {
                    m_Connection.postRestRequest(siteUrl +
                                                 string.Format("/_api/web/GetFolderByServerRelativePath(DecodedUrl=@a1)/Files/AddStubUsingPath(DecodedUrl=@a2)?" +
                                                               "@a1=%27{0}%27&@a2=%27{1}%27", folder,file),login: true, body: string.Empty);

                } catch (WebException ex) {
                    // A WebException with no HTTP response, such as a connection failure, is
                    // rethrown unchanged.
                    var resp2 = ex.Response as HttpWebResponse;
                    if (resp2 == null)
                        throw;

                    using (var sr = new StreamReader(resp2.GetResponseStream(), Encoding.UTF8)) {
                        try {
                            // Only an "already exists" code with overwrite set falls through to
                            // continue the upload. In every other case the bare throw is caught by
                            // the inner catch, logged, and the original WebException is thrown
                            // again; JSON parse failures take the same path.
                            var obj = sr.ReadToEnd().readJson().getJsonObj("error");
                            var code = obj.get("code");
                            // An error code starting with -2130575257 is treated as "the file
                            // already exists", so with overwrite set the upload carries on and replaces its contents.
                            if (!overwrite || !code.ToString().StartsWith("-2130575257")) //already exists to update
                                throw;

                        } catch (Exception ex2) {
                            Logger.Error(ex2, "Error occured when parsing AddStubByPath responce");
                            throw ex;
                        }
                    }
                }

                m_Connection.postRestRequest(siteUrl+
                                             string.Format("/_api/web/GetFileByServerRelativePath(DecodedUrl=@a1)/StartUpload(uploadId=@a2)?@a1=%27{0}%27&@a2=guid%27{1}%27",url, fileGuid)
                                             ,login: true, body: string.Empty);

                var count = 0;
                // Each block sends count bytes of the buffer at the offset of bytes already sent.
                // For example, with a 4 MiB limit a 10 MiB file posts at offsets 0, 4194304 and
                // 8388608, then finishes at 10485760.
                while ((count = documentStream.Read(buffer, 0, buffer.Length)) > 0) {
                    m_Connection.postRestRequestForUpload(siteUrl+
                                                          string.Format("/_api/web/GetFileByServerRelativePath(DecodedUrl=@a1)/ContinueUpload(uploadId=@a2,fileOffset=@a3)?" +
                                                                        "@a1=%27{0}%27&@a2=guid%27{1}%27&@a3={2}",url, fileGuid, offset), buffer, count);
                    offset += count;
                }
                m_Connection.postRestRequestForUpload(siteUrl+
                                                      string.Format("/_api/web/GetFileByServerRelativePath(DecodedUrl=@a1)/FinishUpload(uploadId=@a2,fileOffset=@a3)?" +
                                                                    "@a1=%27{0}%27&@a2=guid%27{1}%27&@a3={2}",url, fileGuid, offset), buffer, 0);

                // The unique id reported on success is the locally generated upload GUID, not a
                // value read from the server.
                fpStatus = new FrontPageStatus(relativeFileUrl, fileGuid.ToString());
            } catch (WebException uploadEx) {
                // Any REST step that fails with an HTTP response ends here. 404 and 401 map to
                // fixed statuses; other responses need an X-MSDAVEXT_Error header of the form
                // "status;encodedName", otherwise the exception is rethrown.
                var response = uploadEx.Response as HttpWebResponse;
                if (response == null) throw;

                if (response.StatusCode == HttpStatusCode.NotFound)
                    using (response) return new FrontPageStatus(589924, string.Format(Properties.Messages.FileBlockedByAdmin, relativeFileUrl));

                if (response.StatusCode == HttpStatusCode.Unauthorized) {
                    using (response) return new FrontPageStatus(-1, "AccessDenied");
                }

                string strErr = response.Headers["X-MSDAVEXT_Error"];
                if (string.IsNullOrEmpty(strErr)) throw;

                // For example, "12345;a%20b.txt" gives status 12345 and document name "a b.txt"; a
                // header without ';' leaves the name empty.
                string[] errParts = strErr.Split(';');
                long status;
                if (!errParts[0].InvTryParse(out status)) throw;
                string docName = string.Empty;
                if (errParts.Length > 1)
                    docName = HttpUtility.UrlDecode(errParts[1]).Trim();

                using (response) return new FrontPageStatus(status, docName);
            } catch (Exception ex) {
                // A WebException rethrown from the catch above is not caught by this sibling
                // clause, so only other exception types are logged here before being rethrown.
                Logger.Error(ex, "RESTUploadDocument failed to upload '" + relativeFileUrl + "'");
                throw;
            }

            return fpStatus;
        }

        /// <summary>
        /// Uploads a document to the server.
        /// </summary>
        /// <param name="relativeUrl">Target Relative URL.</param>
        /// <param name="documentStream">Document Contents.</param>
        /// <param name="contentTypeId">Content Type ID of the uploaded docuemnt.</param>
        /// <param name="overwrite">Overwrite document if exists</param>
        /// <returns></returns>
        public FrontPageStatus WebDavPutDocument(string relativeUrl, Stream documentStream, string contentTypeId, bool overwrite) {
            // The content-type meta_info entry is URL-encoded here because only the first two
            // arguments ({0} site path and {1} relativeUrl) pass through HtmlUrlEncode. {2} to {4}
            // are inserted as given, and the document stream is written after the command bytes.
            var contentTypeIDPart = string.IsNullOrEmpty(contentTypeId) ? "" :  HttpUtility.UrlEncode(string.Format("ContentTypeId;SW|{0}",contentTypeId));
            return ExecuteCommand(documentStream, null,
                2,
                "method=put document:6.0.2.6551&service_name={0}" +
                "&document=[document_name={1};meta_info=[{2}]]" +
                "&put_option={3}&comment={4}&keep_checked_out=false\n",
                m_SiteUrl.AbsolutePath,
                relativeUrl,
                contentTypeIDPart,
                overwrite ? "overwrite" : "edit", 
                "" 
                );
        }

        public FrontPageStatus PutDocument(
            string relativeUrl, Stream documentStream, bool overwrite, bool escapeSpecial
            ) {
            // A direct HTTP PUT to the document URL; unlike the RPC commands it is not wrapped in
            // RetryFrontPageCall.
            HttpWebRequest request = CreatePutRequest(relativeUrl, escapeSpecial);
            request.ContentLength = documentStream.Length;
            try {
                    // The empty command array means only the document body is written.
                    SetVMWRequestStream(documentStream, request, new byte[]{});
                using(var response = ((HttpWebResponse)request.GetResponse())) {
                    string resourceTag = null;
                    string fileGuidValue = response.Headers["ResourceTag"] ?? string.Empty;
                    // The id is taken between "rt:" and the first '@'; for example, "rt:ABC@7"
                    // gives "ABC". A missing or differently shaped header leaves the unique id
                    // null.
                    if(fileGuidValue.StartsWith("rt:") && fileGuidValue.IndexOf('@') != -1) {
                        resourceTag = fileGuidValue.Substring(3, fileGuidValue.IndexOf('@') - 3);
                    }

                    return new FrontPageStatus(relativeUrl, resourceTag);
                }
            }
            catch(WebException ex) {
                // Maps errors the same way as RESTUploadDocument, except that a 401 carries the
                // localized AccessDenied message.
                var resp2 = (HttpWebResponse)ex.Response;
                if (resp2 == null) throw;

                if (resp2.StatusCode == HttpStatusCode.NotFound)
                    using (resp2) return new FrontPageStatus(589924, string.Format(Properties.Messages.FileBlockedByAdmin, relativeUrl));

                if (resp2.StatusCode == HttpStatusCode.Unauthorized) {
                    using (resp2) return new FrontPageStatus(-1, Properties.Messages.AccessDenied);
                }

                string strErr = resp2.Headers["X-MSDAVEXT_Error"];
                if (string.IsNullOrEmpty(strErr)) throw;

                string[] errorParts = strErr.Split(';');
                long status = -1;
                if (!errorParts[0].InvTryParse(out status)) throw;
                string docName = "";
                if (errorParts.Length > 1)
                    docName = HttpUtility.UrlDecode(errorParts[1]).Trim();

                using (resp2) return new FrontPageStatus(status, docName);
            }
        }

        public void SetVMWRequestStream(Stream bodyStream, HttpWebRequest request, byte[] commandBytes) {
            // Only bodies larger than the upload buffer limit get explicit pre-authentication and
            // write-buffering settings; smaller ones keep the request's defaults.
            if (bodyStream != null && bodyStream.Length > WebHelpers.getUploadBufferLimit()) {
                request.PreAuthenticate = NeedAuthorization();

                request.AllowWriteStreamBuffering = AllowWriteStreamBuffering(request.PreAuthenticate);

                Logger.Debug(
                    "Authentication type: {0}, PreAuthenticate: {1}, AllowWriteStreamBuffering: {2}, Connection pooling: {3}", 
                    m_Connection.AuthType, request.PreAuthenticate, request.AllowWriteStreamBuffering, m_Connection.PersistentAuth);
            }

            WebHelpers.SetVMWRequestStream(bodyStream, request, commandBytes);
        }

        private bool AllowWriteStreamBuffering(bool preAuthorize) {               
            // Buffering is turned on when the connection neither keeps authentication nor
            // pre-authenticates, or when it uses Windows integrated auth with the default
            // credentials. With buffering off, HttpWebRequest cannot resend the body after an
            // authentication challenge.
            return !(m_Connection.PersistentAuth || preAuthorize) ||
                   (m_Connection.AuthType == RESTConnection.AuthenticationType.WINDOWS_INTEGRATED &&
                   IsDefaultCredentials());
        }

        private bool NeedAuthorization() {
            var result = false;
            // True only for BASIC_SC, FBA_SC and WINDOWS_INTEGRATED; every other type gives false.
            switch (m_Connection.AuthType) {
                case RESTConnection.AuthenticationType.BASIC_SC:
                case RESTConnection.AuthenticationType.FBA_SC:
                case RESTConnection.AuthenticationType.WINDOWS_INTEGRATED: 
                    result = true;
                    break;
            }
            return result;
        }

        private bool IsDefaultCredentials() {
            // Compares by reference against CredentialCache.DefaultCredentials, so an equal but
            // separate credential object does not count.
            return m_Connection.Credentials.GetCredential(m_SiteUrl, m_Connection.AuthType.ToString()) ==
                   CredentialCache.DefaultCredentials;
        }

        public FrontPageStatus CheckOutDocument(string relativeUrl) {
            return ExecuteCommand(null,
                                  "method=checkout document:6.0.2.6551&service_name={0}&document_name={1}&force=0&timeout=0\n",
                                  m_SiteUrl.AbsolutePath, relativeUrl);
        }

        public FrontPageStatus CheckInDocument(string relativeUrl, string comment) {
            return ExecuteCommand(null,
                                  "method=checkin document:6.0.2.6551&service_name={0}&document_name={1}&comment={2}\n",
                                  m_SiteUrl.AbsolutePath, relativeUrl, comment);
        }

        /// <summary>
        /// Undo document check out
        /// </summary>
        /// <param name="relativeUrl">Document URL</param>
        public FrontPageStatus UndoCheckOutDocument(string relativeUrl) {
            return ExecuteCommand(null,
                                  "method=uncheckout document:6.0.2.6551&service_name={0}&document_name={1}&force=true&rlsshortterm=false\n",
                                  m_SiteUrl.AbsolutePath, relativeUrl);
        }

        public FrontPageStatus UpdateMetaInfo(string fileUrl, string metaInfo) {
            return ExecuteCommand(null,
                "method=set+document+meta-info:6.0.2.6551&service_name=&document_name={0}&meta_info=[{1}]",
                1, fileUrl, metaInfo);
        }

        /// <summary>
        /// On return strmResponse is positioned just past the status HTML, so the caller reads the
        /// document bytes from it and must close streamWrapper.
        /// </summary>
        public FrontPageStatus GetDocument(string relativeUrl, out Stream strmResponse, out WebResponse streamWrapper) {
            // ReSharper disable PossiblyMistakenUseOfParamsMethod
            return ExecuteStreamCommand(
                "method=get document:6.0.2.6551&service_name=&document_name={0}",
                1, out strmResponse, out streamWrapper, false,
                relativeUrl);
            // ReSharper restore PossiblyMistakenUseOfParamsMethod
        }

        /// <summary>
        /// Sends a PROPFIND with a Depth header to the given URL. Because the request is non-null,
        /// PrepareRequest returns it untouched, so no command body is written and the same request
        /// object is reused on every retry.
        /// </summary>
        public FrontPageStatus GetChildren(string absoluteUrl, int depth) {
            const string command = "";

            var request = m_Connection.CreateWebRequest(absoluteUrl);
            request.Method = "PROPFIND";
            InitializeFpRequestCommon(request);
            request.Headers.Add("Depth", depth.ToString());

            return ExecuteCommand(request, command);
        }

        private FrontPageStatus ExecuteCommand(
            HttpWebRequest request, string commandFormat, int numberOfParamsToFormat,  params string[] arguments
            ) {
            return ExecuteCommand(null, request, numberOfParamsToFormat, commandFormat, arguments);
        }

        private FrontPageStatus ExecuteCommand(HttpWebRequest request, string commandFormat, params string[] arguments) {
            return ExecuteCommand(null, request, arguments.Length, commandFormat, arguments);
        }

        /// <summary>
        /// The request is captured by the lambda. When none is passed in, each try builds a new
        /// request object.
        /// </summary>
        private FrontPageStatus ExecuteCommand(
            Stream bodyStream, HttpWebRequest request, int numberOfParamsToFormat, string commandFormat, params string[] arguments
            ) {
            // The start position is recorded once so each retry rewinds a seekable body before
            // sending it again.
            long bodyStart = (bodyStream != null && bodyStream.CanSeek) ? bodyStream.Position : 0;
            return RetryFrontPageCall( 
                () => {
                    if (bodyStream != null && bodyStream.CanSeek) bodyStream.Position = bodyStart;
                    var req = PrepareRequest(bodyStream, request, numberOfParamsToFormat, commandFormat, arguments);
                    string responseStr = WebHelpers.GetResponseText(req);
                    return new FrontPageStatus(responseStr, m_Encoding);
                });
        }

        private HttpWebRequest PrepareRequest(Stream bodyStream, HttpWebRequest request, int numberOfParamsToFormat, string commandFormat, string[] arguments) {
            // A caller-supplied request is returned as is, with no command written to it.
            if(request != null) {
                return request;
            }

            request = CreateAdminRequest();
            string command = GetCommand(commandFormat, numberOfParamsToFormat, arguments);

            // Expect100Continue is forced on for the ServicePoint only while a body is written,
            // then set back to its previous value.
            bool expect100Continue = request.ServicePoint.Expect100Continue;
                if (bodyStream != null) request.ServicePoint.Expect100Continue = true;

            byte[] commandBytes = Encoding.UTF8.GetBytes(command);
            // Content-Length covers the command and the body; for example, a 120-byte command with
            // a 5000-byte body gives 5120.
            request.ContentLength = (bodyStream == null ? 0 : bodyStream.Length) + (commandBytes == null ? 0 : commandBytes.Length);

            SetVMWRequestStream(bodyStream, request, commandBytes);

                if (bodyStream != null) request.ServicePoint.Expect100Continue = expect100Continue;

            return request;
        }

        /// <summary>
        /// Throwing on an error status makes RetryWebCall treat it like a failed call. If a
        /// FrontPageException leaves RetryWebCall, its status is returned instead, while any other
        /// exception propagates.
        /// </summary>
        private FrontPageStatus RetryFrontPageCall(Functor<FrontPageStatus> func) {
            try {
                return m_Connection.RetryWebCall(
                    () => {
                        var res = func();
                        if(res.IsError) throw new FrontPageException(res);
                        return res;
                    });
            }
            catch(FrontPageException e) {
                return e.getStatus();
            }
        }

        private FrontPageStatus ExecuteStreamCommand(string commandFormat, int numberOfParamsToFormat, out Stream strmResponse, out WebResponse streamWrapper, bool isConnectionRefreshed, params string[] arguments) {
            Stream strmResponse1 = null;
            WebResponse streamWrapper1 = null;

            FrontPageStatus fpStatus = RetryFrontPageCall(
                () => {
                    // Streams left from an earlier attempt are closed before each try, so only the
                    // last attempt's response reaches the caller.
                    if (strmResponse1 != null) strmResponse1.Close();
                    if (streamWrapper1 != null) streamWrapper1.Close();
                    var request = PrepareRequest(null, null, numberOfParamsToFormat, commandFormat, arguments);
                    string strResp = GetFPResponse(request, out  strmResponse1, out  streamWrapper1);
                    return new FrontPageStatus(strResp, m_Encoding);
                });

            strmResponse = strmResponse1;
            streamWrapper = streamWrapper1;

            return fpStatus;
        }

        /// <summary>
        /// Reads the response byte by byte up to and including "&lt;/html&gt;", skips one more
        /// byte, and decodes that prefix as the status text. The response stays open and belongs to
        /// the caller.
        /// </summary>
        private static string GetFPResponse(HttpWebRequest req, out Stream strmResponse, out WebResponse streamWrapper) {
            var resp = (HttpWebResponse)req.GetResponse();
            var respStream = new BufferedStream(resp.GetResponseStream());
            var sbResp = new MemoryStream();
            var endTag = Encoding.UTF8.GetBytes("</html>");

            var strResponse = string.Empty;
            strmResponse = null;

            // read the status part up to the closing html tag, the rest of the stream is left to the caller
            readUntil(respStream, sbResp, endTag);
            if (respStream.CanRead) respStream.ReadByte();

            using (var sr = new StreamReader(new MemoryStream(sbResp.ToArray()))) {
                strResponse = sr.ReadToEnd();
            }

            strmResponse = respStream;
            streamWrapper = resp;

            return strResponse;
        }

        /// <summary>
        /// Counts consecutive bytes that match the pattern and drops back to zero on any mismatch.
        /// It stops at end of stream or after the last pattern byte, closing outStream in both
        /// cases; MemoryStream.ToArray still works after Close.
        /// </summary>
        private static void readUntil(Stream source, MemoryStream outStream, byte[] bufferToSearch) {
            int indexToSearch = 0;
            var b = new byte[1];
            do {
                int tryRead = source.Read(b, 0, 1);
                outStream.Write(b, 0, tryRead);

                if (tryRead <= 0) { outStream.Close(); return; } // end of stream reached

                if (b[0] == bufferToSearch[indexToSearch]) indexToSearch++;
                else {
                    indexToSearch = 0;
                }

                if (indexToSearch == bufferToSearch.Length) { outStream.Close(); return; }// end of bufferToSearch reached!
            } while (true);
        }

        private static void CopyStream(Stream source, Stream dest) {
            var buffer = new byte[1024];

            var actualRead = source.Read(buffer, 0, 1024);

            while (actualRead > 0) {
                dest.Write(buffer, 0, actualRead);
                actualRead = source.Read(buffer, 0, 1024);
            }
        }

        /// <summary>
        /// The format string is encoded first; braces and digits pass through, so placeholders
        /// survive. For example, "get document:6.0.2.6551" becomes
        /// "get+document%3a6%2e0%2e2%2e6551". The first numberOfParamsToFormat arguments are
        /// HtmlUrlEncoded and the rest are inserted verbatim, so that count must not exceed
        /// arguments.Length.
        /// </summary>
        private static string GetCommand(string commandFormat, int numberOfParamsToFormat, string[] arguments) {
            commandFormat = FrontPageEncode(commandFormat);

            //Url encode
            int argumentLength = arguments.Length;
            object[] args = new object[argumentLength];
            int i;
            for (i = 0; i < numberOfParamsToFormat; i++) args[i] = HtmlUrlEncode(arguments[i]);
            for (i = numberOfParamsToFormat; i < arguments.Length; i++) args[i] = arguments[i];
            return string.Format(commandFormat, args);
        }

        private HttpWebRequest CreatePutRequest(string docUrl, bool escapeSpecial) {
            string encodedDocUrl = escapeSpecial ? WebHelpers.escapeSpecialCharacters(docUrl) : docUrl;
            
            HttpWebRequest request = m_Connection.CreateWebRequest(encodedDocUrl, false);
            request.Method = "PUT";
            return request;
        }

        private HttpWebRequest CreateAdminRequest() {
            HttpWebRequest request = m_Connection.CreateWebRequest(m_AuthorScriptUrl, false);
            request.Method = "POST";
            InitializeFpRequestCommon(request);
            return request;
        }

        private void InitializeFpRequestCommon(HttpWebRequest request) {
            // The POST body is the UTF-8 command, which matches the charset appended to
            // Content-Type; the X-Vermeer header carries the bare type.
            request.Headers["X-Vermeer-Content-Type"] = "application/" + "x-vermeer-urlencoded";
            request.ContentType = "application/" + "x-vermeer-urlencoded";
            request.ContentType = request.ContentType + "; charset=utf-8";
        }

        /// <summary>
        /// Maps seven characters to the forms shown, leaves all others as they are, and returns ""
        /// for null or empty input.
        /// </summary>
        private static string FrontPageEncode(string str)
        {
            if (string.IsNullOrEmpty(str)) return string.Empty;

            var sb = new StringBuilder();
            for (var idx = 0; idx < str.Length; idx++) {
                switch (str[idx]) {
                    case ' ': sb.Append('+'); break;
                    case ':': sb.Append("%3a"); break;
                    case '.': sb.Append("%2e"); break;
                    case '_': sb.Append("%5f"); break;
                    case '[': sb.Append("%5b"); break;
                    case ']': sb.Append("%5d"); break;
                    case '\\': sb.Append("%5c"); break;
                    default: sb.Append(str[idx]); break;
                }
            }
            return sb.ToString();

        }
        /// <summary>
        /// Puts a backslash before . : ; = [ ] _. The cases for &lt;, \ and ^ add nothing, so those
        /// characters are appended unchanged like any other.
        /// </summary>
        private static string EscapeSpecialCharacters(string str)
        {
            if (string.IsNullOrEmpty(str)) return string.Empty;
            var sb = new StringBuilder();
            for (var idx = 0; idx < str.Length; idx++) {
                switch (str[idx]) {
                    case '.':
                    case ':':
                    case ';':
                    case '=':
                    case '[':
                    case ']':
                    case '_':
                        sb.Append('\\'); break;
                    case '<':
                    case '\\':
                    case '^':
                        break;

                }
                sb.Append(str[idx]);
            }
            return sb.ToString();
        }

        private static string HtmlUrlEncode(string str) {
            // Escape, then URL-encode, then FrontPage-encode. For example, "a.b" becomes "a\.b",
            // then "a%5c.b", then "a%5c%2eb"; spaces become '+' at the URL-encoding step.
            return FrontPageEncode(HttpUtility.UrlEncode(EscapeSpecialCharacters(str)));
        }
    }
}
