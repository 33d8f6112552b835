/*
 * Sends authenticated Microsoft Graph REST calls and generates PKCE values for sign-in. GET, POST,
 * DELETE and batch helpers each build their request in a lambda. The lambda's HttpWebRequest
 * carries a bearer token from MicrosoftGraphAuthentication, and handleRequest runs it, rebuilding
 * it once when the first failure is reported as an expired token. runBatchRequests splits items
 * into groups of BatchRequestsLim, posts each group to the $batch endpoint on its own thread, and
 * waits for all of them. PKCEGenerator makes a random code verifier and its SHA-256 code
 * challenge, both base64url-encoded without padding.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.usagelogs;
using com.daltedor.utils.log;
using MicrosoftGraphAuthentication = com.daltedor.sharepoint.services.microsoftgraph.MicrosoftGraphAuthentication;
using System.Collections.Generic;

namespace com.daltedor.sharepoint.services.microsoftgraph
{
    public static class Connectivity
    {
		public const string RequestAcceptJson = "application/json;odata.streaming=true;IEEE754Compatible=false";
		public const string RequestAcceptTxt = "application/json, text/plain, */*";

		/// <summary>
		/// Maximum number of sub-requests packed into one $batch body, and so the number of items
		/// each batch thread handles.
		/// </summary>
		private const int BatchRequestsLim = 20;

		private static readonly MixpanelLogger Log;
		public static IWebProxy Proxy;

		public enum RequestMetadataType
		{
			None = 0,
			Full = 1,
			Default = 2,
		}

		/// <summary>
		/// Sets process-wide networking state once: the system proxy used by every request, SSL
		/// protocols from configuration, and a connection limit of 100 so that parallel batch
		/// threads can hold several connections at the same time.
		/// </summary>
		static Connectivity()
		{
			Log = new MixpanelLogger(typeof(Connectivity));
			Proxy = WebRequest.GetSystemWebProxy();
			utils.RESTConnection.setSupportedSslProtocols(GlobalSitesConfiguration.SupportedSSLProtocols.getValue());
			System.Net.ServicePointManager.DefaultConnectionLimit = 100;
		}

		/// <summary>
		/// Joins url and what into the full address and fetches a token for it. It returns null,
		/// after logging, when no token is available; callers treat null as "give up with an empty
		/// result".
		/// </summary>
		internal static HttpWebRequest CreateGraphRequest(string url,
			string what, string method)
		{
			string callingUrl = url + what;
			string token = MicrosoftGraphAuthentication.getAccessToken(callingUrl, true);
			if (CultureUtils.isEmpty(token))
			{
				Log.TrackError(callingUrl, null, "Failed to create graph request. No token for {0}.", callingUrl);
				return null;
			}
			HttpWebRequest request = CreateRequest(callingUrl, method);
			request.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
			return request;
		}

		internal static HttpWebRequest CreateRequest(string fullUrl, string method)
        {
			HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(fullUrl);
			WebHelpers.ConfigureRequest(request, Proxy);
			request.Method = method;
			// 30000 ms, a 30 second timeout per request.
			request.Timeout = 30000;
			return request;
		}

		public static string getRequest(string apiUrl, string what, RequestMetadataType metadataType)
		{
			return getRequest(apiUrl, what, RequestAcceptJson, metadataType);
		}

		internal static string getRequest(string apiUrl, string what, string requestAccept, RequestMetadataType metadataType)
		{
			return getRequest(apiUrl, what, requestAccept, metadataType, false);
		}

		internal static string getRequest(string apiUrl,
			string what, string requestAccept,
			RequestMetadataType metadataType, bool throwOnError)
		{
			HttpStatusCode status;
			return handleRequest(throwOnError, out status, () =>
			{
				// Full appends ";odata.metadata=full", None appends ";odata.metadata=none", and
				// Default appends nothing, so the server's default metadata level applies.
				string metadata = metadataType == RequestMetadataType.Full ? ";odata.metadata=full" :
					metadataType == RequestMetadataType.None ? ";odata.metadata=none" : string.Empty;
				HttpWebRequest request = CreateGraphRequest(apiUrl, what, "GET");
				if (request != null)
					request.Accept = requestAccept + metadata;
				return request;
			});
		}

		/// <summary>
		/// Runs at most two attempts. createRequest is invoked again on the retry, so the second
		/// try gets a freshly built request with a newly fetched token. Success returns the
		/// response text. A null request or a non-retried failure returns an empty string, unless
		/// throwOnError makes the failure rethrow.
		/// </summary>
		internal static string handleRequest(bool throwOnError, out HttpStatusCode status, Functor<HttpWebRequest> createRequest)
		{
			status = HttpStatusCode.OK;

			bool[] attempts = new bool[] { true, false };
			foreach(bool first in attempts)
			{
				HttpWebRequest request = createRequest.Invoke();
				if (request == null) return string.Empty;
				try
				{
					WebHeaderCollection headers;
					string result = WebHelpers.GetResponseText(request, out headers, out status);
					Log.Debug("Graph endpoint {0} succeeded", request.RequestUri);
					return result;
				}
				catch (WebException e)
				{
					string endpointHost = request.RequestUri.Host;
					string Url = request.RequestUri.ToString();

					// Only the first attempt may retry, and only for an expired-token error; any
					// other failure, or a second expired-token error, falls through to logging.
					if (first && MicrosoftGraphAuthentication.isTokenExpiredError(e))
					{
						Log.TrackError(endpointHost, e, "MSGraphServices.handleRequest retry. Method: {0}, Endpoint: '{1}'",
							request.Method, Url);
						continue;
					}
					else if (e != null)
					{
						if (e.Response != null && e.Response is HttpWebResponse)
						{
							HttpWebResponse resp = (HttpWebResponse)e.Response;
							Log.TrackError(endpointHost, e,
								"MSGraphServices.handleRequest failed. Message: {0}, Status: {1}, Method: {2}, Endpoint: '{3}'.",
								WebHelpers.GetResponseText(resp), resp.StatusCode, request.Method, Url);
						}
						else
							Log.TrackError(endpointHost, e,
								"MSGraphServices.handleRequest failed. Method: {0}, Endpoint: '{1}'", request.Method, Url);
						if (throwOnError)
							throw;
					}
					// Ends the loop after a logged, non-thrown failure so that the empty string is
					// returned.
					break;
				}
			}
			return string.Empty;
		}

		public delegate void BatchAction<T>(T item, IDictionary<string, object> resp);

		/// <summary>
		/// For each item, reqCreator supplies the relative Graph URL, and withResp receives that
		/// item with its response body. Example: 45 items give iter 0, 1 and 2, so three threads
		/// run with offsets 0, 20 and 40 and counts 20, 20 and 5. The call blocks until every
		/// thread has joined. An empty array starts no thread.
		/// </summary>
		public static void runBatchRequests<T>(object ClientId, T[] items, Functor<T, string> reqCreator, BatchAction<T> withResp)
		{
			List<Thread> x = new List<Thread>();
			int iter = 0;
			while (items.Length > BatchRequestsLim * iter)
			{
				object myIter = iter++; //for some reason closure doesn't work here with the captured iter variable for mono dlls
				Thread t = Localize.CreateThread(true, (batchIndex) =>
				{
					int offset = BatchRequestsLim * (int)batchIndex;
					int count = Math.Min(BatchRequestsLim, items.Length - offset);
					string req = "{\"requests\":[";
					for (int i = 0; i < count; i++)
						req += "{" + string.Format("\"id\":\"{0}\",\"method\":\"GET\",\"url\":\"{1}\"", i + 1, reqCreator(items[i + offset])) + "},";
					// Drops the trailing comma. The while condition keeps offset below
					// items.Length, so count is at least 1 and a comma is always present.
					req = req.Substring(0, req.Length - 1) + "]}";
					IDictionary<string, object> allResp = ExtJson.readJson(getBatchRequest(MicrosoftGraphServices.getGraphv1_0_Url(ClientId), req));
					// A missing "responses" array is treated as no responses, so withResp is
					// simply not called for that group.
					foreach (IDictionary<string, object> e in ExtJson.getArray(allResp, "responses") ?? new IDictionary<string, object>[0])
					{
						string id = ExtJson.getString(e, "id");
						IDictionary<string, object> body = ExtJson.getJsonObj(e, "body");
						// Sub-request ids were numbered from 1 within the group, so id 3 at offset
						// 40 maps back to items[42]; responses may arrive in any order.
						withResp(items[int.Parse(id) - 1 + offset], body);
					}
				});
				t.Start(myIter);
				x.Add(t);
			}

			foreach (Thread t in x)
				t.Join();
		}

		public static string getBatchRequest(string apiUrl, string requestBody)
        {
			string responseText;
			// The success flag is ignored; on failure responseText is an empty string.
			postRequest(apiUrl, "/$batch", requestBody, out responseText);
			return responseText;
        }

		internal static bool postRequest(string apiUrl, string what, string requestBody)
        {
			string ret;
			return postRequest(apiUrl, what, requestBody, out ret);
		}

		public static bool postRequest(string apiUrl, string what, string requestBody, out string responseText)
        {
			return postOrDeleteRequest(apiUrl, what, requestBody, true, out responseText);
		}

		internal static bool deleteRequest(string apiUrl, string what, out string responseText)
		{
			return postOrDeleteRequest(apiUrl, what, string.Empty, false, out responseText);
		}

		internal static bool postOrDeleteRequest(string apiUrl, string what, string requestBody, bool post, out string responseText)
		{
			return postOrDeleteRequest(apiUrl, what, requestBody, RequestAcceptJson, post, out responseText);
		}

		/// <summary>
		/// POST and DELETE share this path; DELETE passes an empty body, which is still written
		/// with a JSON content type.
		/// </summary>
		internal static bool postOrDeleteRequest(string apiUrl, string what, string requestBody, string requestAccept, bool post, out string responseText)
		{
			HttpStatusCode status;
			responseText = handleRequest(false, out status, () =>
			{
				HttpWebRequest request = CreateGraphRequest(apiUrl, what, post ? "POST" : "DELETE");
				if (request == null) return null;
				request.Accept = requestAccept;
				WebHelpers.SetBody(request, "application/json", requestBody);
				return request;
			});
			// 200, 201 and 204 count as success.
			return status == HttpStatusCode.OK || status == HttpStatusCode.Created || status == HttpStatusCode.NoContent;
		}
	}

    public class PKCEGenerator
	{
		/// <summary>
		/// 32 random bytes encode to 44 base64 characters with one '=' pad, so the result is 43
		/// URL-safe characters after trimming and swapping '+' and '/'.
		/// </summary>
		public static string GenerateCodeVerifier()
		{
			var rng = RandomNumberGenerator.Create();
			var bytes = new byte[32];
			rng.GetBytes(bytes);

			if (rng is IDisposable)
				(rng as IDisposable).Dispose();

			return Convert.ToBase64String(bytes)
					 .TrimEnd('=')
					 .Replace('+', '-')
					 .Replace('/', '_');
		}

		public static string GenerateCodeChallenge(string codeVerifier)
		{
			// An empty verifier yields null rather than the hash of an empty string.
			if (CultureUtils.isEmpty(codeVerifier)) return null;
			using (var sha256 = SHA256.Create())
			{
				// Hashes the verifier's UTF-8 bytes; the 32-byte digest becomes 43 base64url
				// characters in the same way as the verifier.
				byte[] challengeBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(codeVerifier));
				return Convert.ToBase64String(challengeBytes)
						 .TrimEnd('=')
						 .Replace('+', '-')
						 .Replace('/', '_');
			}
		}

	}
}
