/*
 * Looks up Microsoft 365 groups, teams and team channels for sidebar view items and URLs, always
 * going through the groups manager of the user's social site. Each lookup of the manager is
 * wrapped in a small runnable, which is handed to WebProxySettings.retryWithProxy with GraphProxy.
 * getOffice365GroupsManager yields null when there is no social site or teams cannot be shown, and
 * each runnable turns a null manager into a null result or an empty array. Channel lookups first
 * resolve the containing team, then filter its channels with a URL-prefix or case-insensitive
 * URL-equality predicate. Breadcrumbs join labels with Favorite.splitter().
 */
namespace com.daltedor.sharepoint.sidebar.social
{
	using System.Runtime.CompilerServices;

	using ca.beq.util.win32.registry;

	using com.daltedor.common;
	using com.daltedor.common.collections;
	using com.daltedor.contentlibrary;
	using com.daltedor.social;
	using com.daltedor.utils;
	using com.daltedor.obvaro.bridge;
	using com.daltedor.obvaro.bridge.outlook;
	using com.daltedor.sharepoint.services;
	using com.daltedor.sharepoint.services.microsoftgraph;
	using com.daltedor.sharepoint.sidebar.services;

	using org.eclipse.core.runtime;
	using org.eclipse.jface.dialogs;
	using org.eclipse.swt.browser;
	using org.eclipse.swt.graphics;
	using org.eclipse.swt.widgets;
	using org.eclipse.ui;

	using IKVM.Runtime;

	using java = global::java;
	using javax = global::javax;
	using System = global::System;
	using org = global::org;
	using ikvm = global::ikvm;
	using com = global::com;

	public class Office365GroupsHelper : MicrosoftGraphServicesHelper
	{

		private static readonly java.util.logging.Logger Log;

		/// <summary>
		/// Created lazily by getCallerId; the static constructor calls getCallerId, so it is set
		/// before Log is built.
		/// </summary>
		private static ikvm.@internal.CallerID callerId;

		static Office365GroupsHelper()
		{
			Log = java.util.logging.Logger.getLogger(typeof(Office365GroupsHelper).FullName, getCallerId());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Office365GroupsHelper()
		{
		}

		/// <summary>
		/// Returns the cached caller ID, creating a CallerIdImpl on the first call.
		/// </summary>
		internal static ikvm.@internal.CallerID getCallerId()
		{
			if (callerId == null)
			{
				callerId = new CallerIdImpl();
			}
			return callerId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static object getClientId()
		{
			ContentSite socialSite = UserProfileHelper.getSocialSite();
			return !com.daltedor.sharepoint.view.Office365TeamViewItem.canShowTeams() || socialSite == null ? null : com.daltedor.sharepoint.services.microsoftgraph.MicrosoftGraphAuthentication.getClientId(socialSite.getUrl());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isOffice365Group(com.daltedor.sharepoint.view.ViewItem vi)
		{
			if (vi is com.daltedor.sharepoint.view.SiteItem && isOffice365Group(vi.getAccessUrl()))
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isOffice365TeamLocation(com.daltedor.sharepoint.view.ViewItem vi)
		{
			if (vi != null && isOffice365Team(vi.getSiteUrl()))
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isOffice365GroupLocation(com.daltedor.sharepoint.view.ViewItem vi)
		{
			if (vi != null && isOffice365Group(vi.getSiteUrl()))
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IOffice365Group[] getOffice365Groups()
		{
			return getOffice365Groups(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IOffice365Group[] getOffice365Groups(bool refreshGroups)
		{
			IOffice365GroupsManager iOffice365GroupsManager = getOffice365GroupsManager(refreshGroups);
			return (IOffice365Group[])(object)WebProxySettings.retryWithProxy(GraphProxy, (Shell)null, (RunnableWithResult)new GetGroupsRunnable(iOffice365GroupsManager, refreshGroups));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string computeOffice365GroupBreadCrumb(string groupName, bool isTeam)
		{
			java.lang.StringBuffer localStringBuffer = new java.lang.StringBuffer();
			localStringBuffer.append(isTeam ? SideBarMessages.Office365Teams : SideBarMessages.Office365Groups);
			// localStringBuffer2 and localStringBuffer3 refer to the same buffer, so every append
			// lands in localStringBuffer.
			java.lang.StringBuffer localStringBuffer2 = localStringBuffer;
			localStringBuffer2.append(com.daltedor.sharepoint.sidebar.favorites.Favorite.splitter());
			java.lang.StringBuffer localStringBuffer3 = localStringBuffer2;
			localStringBuffer3.append(groupName);
			return localStringBuffer.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isOffice365Group(string siteUrl)
		{
			if (getOffice365Group(siteUrl) != null)
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isOffice365Team(string siteUrl)
		{
			IOffice365Group iOffice365Group = getOffice365Group(siteUrl);
			if (iOffice365Group != null && iOffice365Group.isTeam())
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IOffice365GroupsManager getOffice365GroupsManager(bool refresh)
		{
			ContentSite socialSite = UserProfileHelper.getSocialSite();
			if (socialSite == null || !com.daltedor.sharepoint.view.Office365TeamViewItem.canShowTeams())
			{
				return null;
			}
			validateGraphRefreshToken(refresh);
			return (IOffice365GroupsManager)socialSite.getManager("IOffice365GroupsManager");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IOffice365Group getOffice365GroupById(string id)
		{
			return getOffice365Group(id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IOffice365Group getOffice365Group(string groupKey)
		{
			IOffice365GroupsManager iOffice365GroupsManager = getOffice365GroupsManager(false);
			return (IOffice365Group)(object)WebProxySettings.retryWithProxy(GraphProxy, (Shell)null, (RunnableWithResult)new GetGroupRunnable(iOffice365GroupsManager, groupKey));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IOffice365Group getContainingOffice365Group(string fullUrl)
		{
			IOffice365GroupsManager iOffice365GroupsManager = getOffice365GroupsManager(false);
			return (IOffice365Group)(object)WebProxySettings.retryWithProxy(GraphProxy, (Shell)null, (RunnableWithResult)new GetContainingGroupRunnable(iOffice365GroupsManager, fullUrl));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IOffice365Group getContainingOffice365Team(string fullUrl)
		{
			IOffice365Group iOffice365Group = getContainingOffice365Group(fullUrl);
			if (iOffice365Group == null || !iOffice365Group.isTeam())
			{
				return null;
			}
			return iOffice365Group;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void validateGraphRefreshToken(bool refresh)
		{
			if (JTextUtil.IsNullOrEmpty(MicrosoftGraphAuthentication.getRefreshToken(getGraphResource(), true)))
			{
				getOAuthData(refresh, false, "", new ExtLONG(-1L));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string computeOffice365ChannelBreadCrumb(string groupName, string channelName)
		{
			java.lang.StringBuffer localStringBuffer = new java.lang.StringBuffer(computeOffice365GroupBreadCrumb(groupName, true));
			localStringBuffer.append(com.daltedor.sharepoint.sidebar.favorites.Favorite.splitter());
			java.lang.StringBuffer localStringBuffer2 = localStringBuffer;
			localStringBuffer2.append(channelName);
			return localStringBuffer.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IOffice365TeamChannel getContainingOffice365Channel(string fullUrl)
		{
			return getContainingOffice365Channel(getContainingOffice365Team(fullUrl), fullUrl);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IOffice365TeamChannel getOffice365Channel(string fullUrl)
		{
			return getOffice365Channel(getContainingOffice365Team(fullUrl), fullUrl);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IOffice365TeamChannel getContainingOffice365Channel(IOffice365Group team, string fullUrl)
		{
			if (JTextUtil.IsNullOrEmpty(fullUrl) || !com.daltedor.sharepoint.view.Office365TeamChannelViewItem.areChannelsEnabled() || team == null)
			{
				return null;
			}
			string u = JFileUtil.normalizeUrl(fullUrl, true);
			return (IOffice365TeamChannel)(object)JColl.find(team.getTeamChannels(false, true), new ChannelUrlPrefixPredicate(u));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IOffice365TeamChannel getOffice365Channel(IOffice365Group team, string fullUrl)
		{
			if (JTextUtil.IsNullOrEmpty(fullUrl) || !com.daltedor.sharepoint.view.Office365TeamChannelViewItem.areChannelsEnabled())
			{
				return null;
			}
			return team != null ? (IOffice365TeamChannel)(object)JColl.find(team.getTeamChannels(false, true), new ChannelUrlEqualsPredicate(fullUrl)) : null;
		}

		private sealed class CallerIdImpl : ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}

		/// <summary>
		/// Captures the manager and key so that retryWithProxy can run the lookup, and run it
		/// again, through its own call.
		/// </summary>
		internal class GetGroupRunnable : java.lang.Object, RunnableWithResult
		{
			private readonly IOffice365GroupsManager manager;
			private readonly string groupKey;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal GetGroupRunnable(IOffice365GroupsManager iOffice365GroupsManager, string groupKey)
			{
				this.manager = iOffice365GroupsManager;
				this.groupKey = groupKey;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual IOffice365Group run()
			{
				// A null manager or an empty key gives null instead of a manager call.
				return this.manager != null && JTextUtil.notEmpty(this.groupKey) ? this.manager.getGroup(this.groupKey) : null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			object RunnableWithResult.run()
			{
				return this.run();
			}
		}

		/// <summary>
		/// Same pattern as GetGroupRunnable, but calls the manager's getContainingGroup with the
		/// full URL.
		/// </summary>
		internal class GetContainingGroupRunnable : java.lang.Object, RunnableWithResult
		{
			private readonly IOffice365GroupsManager manager;
			private readonly string fullUrl;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal GetContainingGroupRunnable(IOffice365GroupsManager iOffice365GroupsManager, string fullUrl)
			{
				this.manager = iOffice365GroupsManager;
				this.fullUrl = fullUrl;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual IOffice365Group run()
			{
				return this.manager != null && JTextUtil.notEmpty(this.fullUrl) ? this.manager.getContainingGroup(this.fullUrl) : null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			object RunnableWithResult.run()
			{
				return this.run();
			}
		}

		/// <summary>
		/// Stores the normalized URL and, when evaluating, passes it first and the channel's URL
		/// second to WebHelpers.urlStartsWith.
		/// </summary>
		internal class ChannelUrlPrefixPredicate : java.lang.Object, Predicate
		{
			private readonly string url;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ChannelUrlPrefixPredicate(string url)
			{
				this.url = url;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool evaluate(IOffice365TeamChannel channel)
			{
				return WebHelpers.urlStartsWith(this.url, ((IOData)channel).getUrl());
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool evaluate(object obj)
			{
				return this.evaluate((IOffice365TeamChannel)obj);
			}
		}

		/// <summary>
		/// Compares the stored URL with the channel's URL using Java's equalsIgnoreCase, so letter
		/// case does not matter.
		/// </summary>
		internal class ChannelUrlEqualsPredicate : java.lang.Object, Predicate
		{
			private readonly string url;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ChannelUrlEqualsPredicate(string url)
			{
				this.url = url;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool evaluate(IOffice365TeamChannel channel)
			{
				return java.lang.String.instancehelper_equalsIgnoreCase(this.url, ((IOData)channel).getUrl());
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool evaluate(object obj)
			{
				return this.evaluate((IOffice365TeamChannel)obj);
			}
		}

		/// <summary>
		/// Carries the refresh flag through to the manager's getGroups on each run.
		/// </summary>
		internal class GetGroupsRunnable : java.lang.Object, RunnableWithResult
		{
			private readonly IOffice365GroupsManager manager;
			private readonly bool refreshGroups;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal GetGroupsRunnable(IOffice365GroupsManager iOffice365GroupsManager, bool refreshGroups)
			{
				this.manager = iOffice365GroupsManager;
				this.refreshGroups = refreshGroups;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual IOffice365Group[] run()
			{
				// A null manager yields an empty array rather than null, so callers of
				// getOffice365Groups can iterate the result directly.
				return this.manager == null ? new IOffice365Group[0] : this.manager.getGroups(this.refreshGroups);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			object RunnableWithResult.run()
			{
				return this.run();
			}
		}
	}

}
