/*
 * Defines entries of the sidebar's navigation history: each item can navigate the view part,
 * supplies an icon and titles, and can be tied to a social server. Adapter supplies defaults and
 * records the social server configured when the item is created. Later, changeSocialIfNeeded
 * switches the configuration back to that server, and addSocialServerPrefixToTitle puts the
 * server's friendly name before titles. Both act only while BrandingProvider.evv.isTrue holds.
 * Adapter equality and hashing depend solely on the recorded server.
 */
namespace com.daltedor.sharepoint.sidebar
{
	using com.daltedor.common;
	using com.daltedor.sharepoint.sidebar.extensions;
	using com.daltedor.sharepoint.sidebar.favorites;
	using com.daltedor.utils;
	using ikvm.@internal;
	using IKVM.Attributes;
	using org.eclipse.core.runtime;
	using org.eclipse.swt.graphics;
	using System.Runtime.CompilerServices;

	public interface IHistoryItem : IPropertiesBase
	{
		public abstract class Adapter : java.lang.Object, IHistoryItem, IPropertiesBase
		{
			/// <summary>
			/// Set once in the constructor and never refreshed here, so it keeps the server the
			/// item was created under even after the configured server changes.
			/// </summary>
			protected internal string socialServer;

			public abstract string getTitle();

			public abstract Image getIcon();

			public abstract bool isSocialServerRelated();

			[LineNumberTable(59)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool isTrue(string propertyName)
			{
				return JTextUtil.isTrue(getString(propertyName));
			}

			[LineNumberTable(new byte[] { 159, 132, 66, 137, 113 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Adapter()
			{
				// Reading the provider at construction ties the item to the server active when it
				// was recorded.
				socialServer = ExtensionsHelper.getConfigurationProvider().getSocialServer();
			}

			[LineNumberTable(60)]
			public virtual IHistoryItem getParent()
			{
				return null;
			}

			[LineNumberTable(new byte[] { 159, 130, 162, 127, 19, 120, 149 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal virtual void changeSocialIfNeeded(SideBarViewPart viewPart, IProperties prms)
			{
				// The switch happens only if the recorded server is non-null and differs from the
				// current one. For example, recorded "A" with current "B" switches to "A", while
				// equal values or a null recorded server leave the configuration untouched.
				if (BrandingProvider.evv.isTrue(new object[0]) && socialServer != null && !java.lang.String.instancehelper_equals(socialServer, (object)ExtensionsHelper.getConfigurationProvider().getSocialServer()))
				{
					viewPart.getProperties().setProperty("INITIATE_CHANGE_SOCIAL_SERVER", (object)java.lang.Boolean.valueOf(true));
					ExtensionsHelper.getConfigurationProvider().setSocialServer(socialServer, false, prms);
				}
			}

			[LineNumberTable(new byte[] { 159, 125, 66, 115, 109, 117, 143 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal virtual string addSocialServerPrefixToTitle(string title)
			{
				if (BrandingProvider.evv.isTrue(new object[0]))
				{
					ISiteConfiguration siteConfiguration = SiteHelper.findSiteConfiguration(socialServer);
					// The name is added only when the server has a site configuration and the
					// title does not already start with its friendly name, so repeated calls do
					// not stack it. A null title is also joined with the name.
					if (siteConfiguration != null && (title == null || !java.lang.String.instancehelper_startsWith(title, siteConfiguration.getFriendlyName())))
					{
						// For example, friendly name "Team" and title "Docs" give
						// Favorite.joinCrumbs("Team", "Docs"), while a title already beginning
						// with "Team" is returned unchanged.
						title = Favorite.joinCrumbs(siteConfiguration.getFriendlyName(), title);
					}
				}
				return title;
			}

			[LineNumberTable(56)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getCrumbTitle()
			{
				return getTitle();
			}

			/// <summary>
			/// Navigation does nothing by default, so items that really navigate must override it.
			/// Overrides may throw NavigationFailedException.
			/// </summary>
			[LineNumberTable(47)]
			[Throws(new string[] { "com.daltedor.sharepoint.sidebar.model.NavigationFailedException" })]
			public virtual void navigate(SideBarViewPart viewPart, IProgressMonitor monitor)
			{
			}

			[LineNumberTable(57)]
			public virtual object getProperty(string propName)
			{
				return null;
			}

			[LineNumberTable(58)]
			public virtual string getString(string propertyName)
			{
				return null;
			}

			[LineNumberTable(61)]
			public virtual string getSocialServer()
			{
				return socialServer;
			}

			[LineNumberTable(63)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool equals(object that)
			{
				// Two adapters compare equal whenever their recorded social servers match,
				// regardless of title or any subclass fields. A subclass that needs finer equality
				// has to override this method.
				if (that is Adapter && JTextUtil.nullEquals((object)socialServer, (object)((Adapter)that).socialServer))
				{
					return true;
				}
				return false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(64)]
			public override int hashCode()
			{
				// Uses only socialServer, as equals does, so equal adapters get equal hash codes.
				// The value goes through JTextUtil.nullToEmpty before hashing.
				return java.lang.String.instancehelper_hashCode(JTextUtil.nullToEmpty(socialServer));
			}
		}

		[HideFromJava]
		public static class __Fields
		{
			public static readonly java.util.logging.Logger Log;

			public const string HIST_NAV_DEST_TABID = "HIST_NAV_DEST_TABID";

			public const string HIST_NAV_DEST_FSTYPE = "HIST_NAV_DEST_FSTYPE";

			static __Fields()
			{
				Log = IHistoryItem.Log;
			}
		}

		private static class CallerIdHolder
		{
			/// <summary>
			/// Creates the CallerID on the first request and returns that same instance on later
			/// calls.
			/// </summary>
			internal static CallerID getCallerId()
			{
				if (IHistoryItem.callerId == null)
				{
					IHistoryItem.callerId = new CallerIdImpl();
				}
				return IHistoryItem.callerId;
			}
		}

		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}

		public static readonly java.util.logging.Logger Log;

		[SpecialName]
		private static CallerID callerId;

		public const string HIST_NAV_DEST_TABID = "HIST_NAV_DEST_TABID";

		public const string HIST_NAV_DEST_FSTYPE = "HIST_NAV_DEST_FSTYPE";

		[Throws(new string[] { "com.daltedor.sharepoint.sidebar.model.NavigationFailedException" })]
		void navigate(SideBarViewPart sbvp, IProgressMonitor ipm);

		Image getIcon();

		string getTitle();

		string getCrumbTitle();

		object getProperty(string str);

		bool isSocialServerRelated();

		string getSocialServer();

		IHistoryItem getParent();
	}
}
