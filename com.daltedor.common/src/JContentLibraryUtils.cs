/*
 * Builds authentication arguments and appends them to a caller's argument list, and also closes
 * content streams quietly. Each non-string addAuthParams overload gathers cookies, user and
 * password from its own source and passes them on to the string overload, which does all the
 * appending. One source is a site's connection info, another a credential looked up by URL, and a
 * third a network credential plus a request provider. The argument list is shared and changed in
 * place, so new entries land after whatever the caller already put there.
 */
using System;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using IKVM.Attributes;
using java.util;

namespace com.daltedor.common
{
	
	public class JContentLibraryUtils : java.lang.Object
	{
		private const string USER_PWD_PLACE_HOLDER = "SDFSDF$%G";
		
		[LineNumberTable(new byte[]
			{
				159, 131, 130, 100, 109, 109, 169, 100, 104, 105,
				109, 137, 100, 104, 109, 105
			})]
		public static void  addAuthParams(string serialCookies, string userName, string password, java.util.ArrayList args)
		{
			// The cookie block is three entries, two fixed markers and then the cookies, and it is
			// added only when cookies are non-null, so args grows by 5 entries with cookies and by
			// 2 without.
			if (serialCookies != null)
			{
				args.add("vmw$%12^^");
				args.add("cookieDelm$$23$$");
				args.add(serialCookies);
			}
			
			// A null name or password is replaced by the placeholder, so both credential slots are
			// always filled and encrypt is never handed null from here.
			if ((System.Object) userName == null)
			{
				userName = USER_PWD_PLACE_HOLDER;
			}
			userName = JTextUtil.getShortAccountName(userName);
			userName = CryptoProviders.alb.encrypt(userName);
			args.add(userName);
			if ((System.Object) password == null)
			{
				password = USER_PWD_PLACE_HOLDER;
			}
			password = CryptoProviders.alb.encrypt(password);
			args.add(password);
		}
		
		[LineNumberTable(new byte[]
			{
				159, 133, 130, 104, 114, 114, 108
			})]
		public static void  addAuthParams(string url, WebRequestProvider requestProvider, SiteNetworkCredential networkCred, java.util.ArrayList args)
		{
			System.String cookies = requestProvider.getCookies();
			// A missing credential becomes an empty string rather than null, so the placeholder
			// substitution in the string overload does not apply to it.
			System.String username = networkCred != null?networkCred.UserName:"";
			System.String password = networkCred != null?networkCred.Password:"";
			addAuthParams(cookies, username, password, args);
		}
		
		[LineNumberTable(18)]
		public JContentLibraryUtils()
		{
		}
		
		[LineNumberTable(new byte[]
			{
				159, 136, 66, 109, 109, 109, 108
			})]
		public static void addAuthParams(ContentSite site, java.util.ArrayList args)
		{
			// The cast throws if the site's connection info is not a ConnectionInfo.
			ConnectionInfo connectionInfo = (ConnectionInfo) site.getConnectionInfo();
			System.String cookies = connectionInfo.getCookies();
			System.String user = connectionInfo.getUser();
			System.String password = connectionInfo.getPassword();
			addAuthParams(cookies, user, password, args);
		}
		
		[LineNumberTable(new byte[]
			{
				159, 134, 66, 110, 108
			})]
		public static void  addAuthParams(string url, WebRequestProvider requestProvider, SiteCredentials credentials, java.util.ArrayList args)
		{
			// Only the credential for this URL under the basic scheme is used, and a null result
			// reaches the next overload, which then sends empty strings.
			SiteNetworkCredential networkCred = credentials.getCredential(url, "basic");
			addAuthParams(url, requestProvider, networkCred, args);
		}
		
		[LineNumberTable(66), ThrowsAttribute(new System.String[]{"com.daltedor.contentlibrary.ContentLibraryException"})]
		public static void  throwsContentLibraryException()
		{
		}
		
		[LineNumberTable(70), ThrowsAttribute(new System.String[]{"com.daltedor.sharepoint.services.SharePointException"})]
		public static void  throwsSharePointException()
		{
		}
		
		[LineNumberTable(new byte[]
			{
				159, 124, 130, 132, 148, 98
			})]
		public static void  closeInputStream(ContentInputStream stream)
		{
			// Null streams are ignored and a ContentIOException from close is swallowed, but any
			// other exception still propagates.
			if (stream != null)
			{
				try
				{
					stream.close();
				}
				catch (ContentIOException)
				{
				}
			}
		}
	}
}
