/*
 * Classifies a link by its href for `HtmlFeedParser`. If the href splits into exactly two parts on
 * a profile-view pattern and the second part is non-empty, it is a Person link and that part is
 * stored as USER_NAME. Any other non-empty href is a Web link. A missing or empty href returns
 * None, so the caller falls back to its own check.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary.feed;
using Obvaro.SDK.Social.Internal;
using java.util;
using java.util.logging;
using com.daltedor.utils;
using System.Runtime.CompilerServices;
using System;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	public class LinkTypeResolver : java.lang.Object, Obvaro.SDK.Social.Internal.ILinkTypeResolver
	{
		private static bool AssertionsEnabled = ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.social.profile.sidebar.activities.sources.LinkTypeResolver>.Value.desiredAssertionStatus();

		private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.social.profile.sidebar.activities.sources.LinkTypeResolver>.Value.getName());

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual Obvaro.SDK.Social.Internal.LinkType getLinkTypeProps(com.daltedor.utils.IProperties linkProps)
		{
			Obvaro.SDK.Social.Internal.LinkType linkType = LinkType.None;
			System.String href = linkProps.getString(Obvaro.SDK.Social.Internal.PConst.ATTR_HREF);
			if (JTextUtil.IsNullOrEmpty(href))
			{
				Log.log(java.util.logging.Level.WARNING, "getLinkTypeProps link with empty href attribute !");
				return linkType;
			}
            // The pattern matches "profileView.do" followed by anything up to "userid=", or
            // "contacts/profiles/view/". An href ending in "contacts/profiles/view/abc" splits
            // into two tokens, the second being "abc". No match or several matches give a count
            // other than 2.
            String[] tokens = JTextUtil.splitAndTrim(href, "profileView.do.*?userid=|contacts/profiles/view/");
			linkType = LinkType.Web;
			if (tokens.Length!=2)
			{
				Log.fine("getLinkTypeProps - return Web link");
                return linkType;
			}
            String userId = tokens[1];
            if (JTextUtil.IsNullOrEmpty(userId))
            {
                Log.fine("getLinkTypeProps - emptry userId return Web link");
                return linkType;
            }
            // Stored under USER_NAME, which `parseAnchorTag` reads to build the profile param.
            linkProps.setProperty(PConst.USER_NAME, userId);
			linkType = LinkType.Person;
			// With assertions enabled, a Person link whose CONTEXT is not an `IFeedItem` raises an
			// `AssertionError` instead of returning.
			if(AssertionsEnabled && !(linkProps.getProperty(PConst.CONTEXT) is IFeedItem))
				throw new java.lang.AssertionError();
			Log.fine("getLinkTypeProps - return Person link");
			return linkType;
		}
	}
}
