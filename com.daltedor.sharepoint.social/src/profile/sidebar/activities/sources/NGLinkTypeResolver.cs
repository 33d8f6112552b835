/*
 * Resolves what kind of target a link in a feed activity points to, from the activity type name
 * given at construction and the link's position. Only an activity type that resolves to
 * NGActivityType.EditDocument yields a specific LinkType. For it, link index 1 gives Document and
 * index 2 gives Folder. Every other combination gives None. When assertions are enabled, each call
 * first checks that the link's CONTEXT property holds an IFeedItem.
 */
using System;
using LinkType = Obvaro.SDK.Social.Internal.LinkType;
using PConst = Obvaro.SDK.Social.Internal.PConst;
using ILinkTypeResolver = Obvaro.SDK.Social.Internal.ILinkTypeResolver;
using IFeedItem = com.daltedor.contentlibrary.feed.IFeedItem;
namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
public class NGLinkTypeResolver : global::System.Object, ILinkTypeResolver
{
	/// <summary>
	/// Raw activity type name, resolved through NGActivityType.tryGetValue on every call rather
	/// than once at construction.
	/// </summary>
	internal global::System.String _activityType;
	static NGLinkTypeResolver()
	{
		// Set once when the class loads from the class's desired assertion status; the CONTEXT
		// check below runs only when this is false.
		__assertionsDisabled = !global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGLinkTypeResolver>.Value.desiredAssertionStatus();
	}
	public NGLinkTypeResolver(global::System.String activityType)
	{
		_activityType = activityType;
	}
	
	public virtual global::Obvaro.SDK.Social.Internal.LinkType getLinkTypeProps(global::com.daltedor.utils.IProperties linkProps)
	{
		global::Obvaro.SDK.Social.Internal.LinkType linkType;
		linkType = global::Obvaro.SDK.Social.Internal.LinkType.None;
		// Throws AssertionError if CONTEXT is not an IFeedItem; when assertions are disabled the
		// property is not even read.
		if (!global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NGLinkTypeResolver.__assertionsDisabled && !(linkProps.getProperty(global::Obvaro.SDK.Social.Internal.PConst.CONTEXT) is global::com.daltedor.contentlibrary.feed.IFeedItem))
		{
			throw new global::java.lang.AssertionError();
		}
		// Compares by reference against the EditDocument constant, so any name that resolves to a
		// different value leaves the result at None.
		if ((object)global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NewsGatorActivitiesProvider.NGActivityType.tryGetValue(_activityType) == (object)global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.NewsGatorActivitiesProvider.NGActivityType.EditDocument)
		{
			global::System.Int32 linkIndex;
			// LINK_INDEX is stored as a boxed java.lang.Integer, hence the cast and intValue; for
			// example 1 maps to Document, 2 to Folder, and 3 stays None.
			linkIndex = ((global::java.lang.Integer)(object)linkProps.getProperty(global::Obvaro.SDK.Social.Internal.PConst.LINK_INDEX)).intValue();
			if (linkIndex == 1)
			{
				linkType = global::Obvaro.SDK.Social.Internal.LinkType.Document;
			}
			else
			{
				if (linkIndex == 2)
				{
					linkType = global::Obvaro.SDK.Social.Internal.LinkType.Folder;
				}
			}
		}
		return linkType;
	}
	
	internal static bool __assertionsDisabled;
}
}
