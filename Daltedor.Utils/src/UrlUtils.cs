/*
 * Compares and takes apart URL strings, stripping the query and trailing slashes and unescaping
 * before comparing, and reads single query values.
 */
using System;
using com.daltedor.utils;

namespace Daltedor.Utils
{
	public static class UrlUtils
	{
		public static bool IsBaseUrlOf(this string s1, string s2)
		{
			s1 = Uri.UnescapeDataString(s1.StripQuery().TrimEnd('/'));
			s2 = Uri.UnescapeDataString(s2.StripQuery().TrimEnd('/'));
			return s2.StartsWithIgnoreCase(s1) && (s2.Length == s1.Length || s2[s1.Length] == '/');
		}
		
		public static string StripQuery(this string s)
		{
			var i = s.NotEmpty() ? s.IndexOf('?') : -1;
			return i == -1 ? s : s.Substring(0, i);
		}
		
		public static string GetParam(this Uri url, string paramName)
		{
			string query = url.Query;
			if (query.StartsWith("?")) query = query.Substring(1);
			string[] parts = query.Split('&');
			foreach (string p in parts)
			{
				if (p.StartsWithIgnoreCase(paramName))
				{
					// For example, in "?idx=7" GetParam("id") matches the prefix but skips the
					// part, because "x=7" does not start with '='. The first matching part wins,
					// and its value is returned without unescaping.
					string r = p.Substring(paramName.Length).TrimStart();
					if (r.StartsWith("=")) return r.Substring(1);
				}
			}
			return null;
		}
	}
}
