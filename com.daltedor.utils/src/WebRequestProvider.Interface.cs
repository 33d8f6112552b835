/*
 * Source of web requests by URL that also carries properties and exposes cookies, credentials and
 * per-URL passwords.
 */
using System;
using System.Net;

namespace com.daltedor.utils
{
	public interface WebRequestProvider : IProperties{
		object createWebRequest(String url);
		CookieContainer CookieContainer{get;}
		ICredentials Credentials{ get; }
		String getPassword(String url);
		String getCookies();
	}
}
