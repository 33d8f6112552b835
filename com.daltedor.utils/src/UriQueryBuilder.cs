/*
 * Builds and edits URI strings by keeping the path and the query in two separate buffers. Its
 * chainable instance methods append path segments, append or remove query parameters and then join
 * both parts in ToString. Its static helpers read, remove or strip parameters on whole URI
 * strings. The query buffer is held without its leading '?', and parameters are joined with '&'.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace com.daltedor.utils
{
	public class UriQueryBuilder
	{
		private readonly StringBuilder _path;
		private readonly StringBuilder _query;
		private readonly bool _spaceEncode;

		public UriQueryBuilder(String path)
			: this(path, String.IsNullOrEmpty(path) || path.IndexOf('/') != -1 && path.IndexOf('?') == -1 ? "?" : "&") // if no path given the default is "?"
		{			
		}

		public UriQueryBuilder(String path,bool spaceEncode)
			: this(path, String.IsNullOrEmpty(path) || path.IndexOf('/') != -1 && path.IndexOf('?') == -1 ? "?" : "&",spaceEncode) // if no path given the default is "?"
		{
		}

		public UriQueryBuilder(String path, String firstSeparator):
			this(path, firstSeparator, false)
		{
			
		}
		
		public UriQueryBuilder(String path, String firstSeparator,bool spaceEncode)
		{
			_spaceEncode = spaceEncode;
			// The string is split at the first '?' only, so "a/b?x=1" gives the path "a/b" and the
			// query "x=1".
			var queryIndex = path.IndexOf('?');
			if (queryIndex == -1)
			{
				_path = new StringBuilder(path);
				_query = new StringBuilder();
			}
			else
			{
				_path = new StringBuilder(path.Substring(0, queryIndex));
				_query = new StringBuilder(path.Substring(queryIndex + 1));
			}
		}

		public static String addQueryParam(String uri, String paramName, String value)
		{
			return new UriQueryBuilder(uri)
				.addQueryParam(paramName, value)
				.ToString();
		}

		public static String stripQuery(String uri)
		{
			if (CultureUtils.NotEmpty(uri))
			{
				var queryIndex = uri.IndexOf('?');
				// The string is cut at the first '?', so "p?a=1" becomes "p".
				return queryIndex != -1 ? uri.Substring(0, queryIndex) : uri;
			}
			return uri;
		}

		public UriQueryBuilder addPathSegment(String pathSegmentFormat, params Object[] args)
		{
			return addPathSegment(MiscExts.format(pathSegmentFormat, args));
		}

		public UriQueryBuilder addPathSegment(String pathSegment)
		{
			if (String.IsNullOrEmpty(pathSegment))
				return this;
			// A '/' is added only when the path does not already end in one, so "api" plus "v1"
			// gives "api/v1", while an empty path gives "/v1".
			if (_path.Length == 0 || _path[_path.Length - 1] != '/')
				_path.Append('/');

			_path.Append(pathSegment);
			return this;
		}

		public UriQueryBuilder addQueryParam(String paramAndValue)
		{
			if (String.IsNullOrEmpty(paramAndValue))
				return this;
			// The raw text is appended as it is, with no encoding.
			AppendQuerySperator(_query).Append(paramAndValue);
			return this;
		}

		public UriQueryBuilder addQueryParam(String key, String value)
		{
			return addQueryParam(key, value, false);
		}		
		
		public UriQueryBuilder addQueryParam(String key, String value, bool addQuotes)
		{
			// An empty value is not written at all unless addQuotes is set, in which case the
			// result is key=''. The key itself is never encoded.
			value = CultureUtils.NotEmpty(value) ? HttpUtility.UrlEncode(value) : String.Empty;
			if (CultureUtils.NotEmpty(value) || addQuotes)
				AppendQuerySperator(_query).AppendFormat(addQuotes ? "{0}='{1}'" : "{0}={1}", key, _spaceEncode ? value.Replace("+", "%20") : value);
			return this;
		}

		public UriQueryBuilder addQueryParam(String key, long value)
		{
			return addQueryParam(key, value.ToString());
		}

		public UriQueryBuilder addQueryParam(String key, bool value)
		{
			return addQueryParam(key, value ? "true" : "false");
		}
		
		public UriQueryBuilder replaceQueryParam(String key, String value)
		{
			// If the new value is empty, the key is removed and nothing is added back.
			return removeQueryParam(key)
				.addQueryParam(key, value, false);
		}

		public UriQueryBuilder removeQueryParam(String paramName)
		{
			try
			{
				// The query is parsed and written back from the collection, so the parameters that
				// remain are re-serialised by HttpUtility rather than kept as they were.
				NameValueCollection queryParams = HttpUtility.ParseQueryString(_query.ToString());
				queryParams.Remove(paramName);
				_query.Length = 0;
				_query.Append(queryParams);
			}
			catch (Exception)
			{
				log.Logger.Error("UriQueryBuilder.removeParam failed. Url: {0}, param: {1}", _path, ToString());
			}
			return this;
		}

		public override String ToString()
		{
			// A '?' is added only when both parts are non-empty, so an empty path returns the bare
			// query.
			return _path + (_path.Length > 0 && _query.Length > 0 ? "?" : "") + _query;
		}

		public static String getParamValue(Uri url, String paramName)
		{
			return getParamValue(url.Query, paramName);
		}

		public static String getParamValue(String url, String paramName)
		{
			if (String.IsNullOrEmpty(url))
				return null;
			try
			{				
				// new Uri needs an absolute address; a missing parameter gives an empty string,
				// while a null or empty url gives null.
				var values = HttpUtility.ParseQueryString(new Uri(url).Query)[paramName];
				return CultureUtils.NotEmpty(values) ? values : String.Empty;
			}
			catch (UriFormatException)
			{
				// Relative or malformed addresses fail Uri parsing, so the value is searched for
				// by pattern instead, ignoring case; paramName is escaped so it is matched
				// literally.
				var match = System.Text.RegularExpressions.Regex.Match(url, String.Format("[\\?&]{0}=([^&]*)", System.Text.RegularExpressions.Regex.Escape(paramName)), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				return match.Success ? HttpUtility.UrlDecode(match.Groups[1].Value) : String.Empty;
			}
			catch (Exception)
			{
				log.Logger.Error("UriQueryBuilder.getParamValue failed. Url: {0}, param: {1}", url, paramName);
			}
			return String.Empty;
		}

		private static StringBuilder AppendQuerySperator(StringBuilder query)
		{
			// The first parameter gets no leading '&' because the buffer is still empty.
			if (query.Length > 0)
				query.Append('&');
			return query;
		}

		public static String removeParam(String url, String paramName)
		{
			try
			{
				var uri = new Uri(url);
				NameValueCollection queryParams = HttpUtility.ParseQueryString(uri.Query);
				queryParams.Remove(paramName);
				// GetLeftPart(Path) drops both the old query and any fragment.
				var stringPath = uri.GetLeftPart(UriPartial.Path);
				return queryParams.Count > 0 ? String.Format("{0}?{1}", stringPath, queryParams) : stringPath;
			}
			catch (Exception)
			{
				log.Logger.Error("UriQueryBuilder.removeParam failed. Url: {0}, param: {1}", url, paramName);
			}
			// On failure, the original url is returned unchanged.
			return url;
		}

	}
}
