/*
 * Answers a direct message that carries a URL with an encoded favorite for the location that URL
 * resolves to. The handler looks up a site configuration for the URL through SiteHelper, builds a
 * view item from it, wraps that in a Favorite and Base64-encodes it with SiteHelper. A URL with no
 * matching configuration, or an exception while resolving it, yields an empty string. One static
 * logger, set up in the static constructor, is shared by all instances.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.sharepoint.sidebar.favorites;

namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	public class GetResolvedLocationOperation : global::com.daltedor.sharepoint.sidebar.messaging.DirectMessage
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::java.util.logging.Logger Log;

		[SpecialName]
		private static global::ikvm.@internal.CallerID callerID;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeClass()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 135, 26
		})]
		static GetResolvedLocationOperation()
		{
			com.daltedor.sharepoint.sidebar.messaging.DirectMessage.__n3f1040d18b54b1c2cd1e4b5e();
			// The logger is named after this class's full name and is given this class's caller
			// ID.
			GetResolvedLocationOperation.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<GetResolvedLocationOperation>.Value.getName(), GetResolvedLocationOperation.GetCallerID());
		}

		[LineNumberTable(16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GetResolvedLocationOperation()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 130, 99, 133, 127, 6, 105,
			100, 159, 2, 131, 159, 8
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		protected internal override string handle(string[] msgParams)
		{
			global::com.daltedor.sharepoint.view.ViewItem viewItem = null;
			// Only the first parameter is read, and this read sits outside the try, so an empty
			// array's error reaches the caller.
			string strA = msgParams[0];
			try
			{
				GetResolvedLocationOperation.Log.log(global::java.util.logging.Level.FINE, new global::java.lang.StringBuilder().append("GetResolvedLocationOperation start: ").append(strA).toString());
				global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfigurationByProtocolAndHost = SiteHelper.resolveFullUrlConfiguration(strA, false);
				// With no configuration, viewItem stays null and the reply is "".
				if (siteConfigurationByProtocolAndHost != null)
				{
					viewItem = SiteHelper.createViewItemFromUrl(siteConfigurationByProtocolAndHost, strA);
				}
			}
			catch (global::System.Exception ex)
			{
				// Converts the caught exception to its mapped form before it is passed to the
				// logger.
				global::System.Exception exception = (global::System.Exception)global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				GetResolvedLocationOperation.Log.log(global::java.util.logging.Level.SEVERE, new global::java.lang.StringBuilder().append("GetResolvedLocationOperation failed for url: ").append(strA).toString(), exception);
			}
			// Encoding runs outside the try, so a failure in Favorite.create or toBase64 is not
			// logged here.
			return (viewItem != null) ? SiteHelper.toBase64((IFavorite)Favorite.create(viewItem)) : "";
		}

		internal static global::ikvm.@internal.CallerID GetCallerID()
		{
			// Created on the first call and reused after that.
			if (GetResolvedLocationOperation.callerID == null)
			{
				GetResolvedLocationOperation.callerID = new GetResolvedLocationOperation.CallerIDImpl();
			}
			return GetResolvedLocationOperation.callerID;
		}

		private sealed class CallerIDImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
	}
}
