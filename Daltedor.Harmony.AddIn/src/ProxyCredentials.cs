/*
 * Supplies fixed proxy credentials, splitting a domain-qualified user name into domain and user
 * for NTLM and Negotiate and passing the name unchanged for other schemes.
 */
using System.Net;

using com.daltedor.utils;

namespace Daltedor.Harmony.AddIn
{
	internal class ProxyCredentials : ICredentials
	{
		private readonly string _user;
		private readonly string _password;

		public ProxyCredentials(string user, string password)
		{
			_user = user;
			_password = password;
		}

		public NetworkCredential GetCredential(System.Uri uri, string authType)
		{
			if (CultureUtils.EqualsIgnoreCase(authType, "ntlm") ||
				CultureUtils.EqualsIgnoreCase(authType, "negotiate"))
			{
				string username, domain;
				// Split at the first backslash, e.g. "CORP\jdoe" gives domain "CORP" and user
				// "jdoe"; without one the domain is null.
				int domainSeparator = _user.IndexOfAny(new[] { '\\' });
				if (domainSeparator > -1)
				{
					domain = _user.Substring(0, domainSeparator);
					username = _user.Substring(domainSeparator + 1);
				}
				else
				{
					username = _user;
					domain = null;
				}
				return new NetworkCredential(username, _password, domain);
			}
			return new NetworkCredential(_user, _password);
		}

	}
}
