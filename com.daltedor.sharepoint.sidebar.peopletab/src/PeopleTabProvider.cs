/*
 * Builds the people tab for a sidebar after making sure that the global services it depends on are
 * registered. createPeopleTab first calls registerServices, which can install a
 * ColleaguesEventDispatcher and an UpdatesActivityManager in the global service registry when the
 * social configuration flags allow it and no such service is present yet. It then asks the
 * HideProfilesTab branding setting whether to build the tab at all.
 */
using System.Runtime.CompilerServices;

using java.lang;

using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.social.profile.sidebar.activities;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.peopletab
{
	using IKVM.Attributes;
	using Runtime = global::java.lang.Runtime;

	public class PeopleTabProvider : Object, IPeopleTabProvider {
		[LineNumberTable(16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PeopleTabProvider()
		{
		}

		[LineNumberTable(new byte[] {
			159, 135, 66, 127, 20, 115, 149, 109,
			115, 151
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void registerServices(SideBarViewPart sidebar)
		{
			if (com.daltedor.configurations.SocialConfiguration.EnablePeopleViews.isTrue())
			{
				BrandingProvider instance = BrandingProvider.HideProfilesTab;
				object[] args = new object[1];
				int num = 0;
				bool isExplorer = sidebar.isExplorer();
				Boolean value;
				// The branding check takes one argument: true when the sidebar is not an explorer
				// and false when it is; createPeopleTab builds the same argument in a single
				// expression.
				if (!isExplorer)
				{
					value = Boolean.valueOf(true);
				}
				else
				{
					value = Boolean.valueOf(false);
				}
				args[num] = value;
				// The registry lookup guards the install, so calling this on every tab creation
				// leaves an already registered dispatcher in place.
				if (instance.isFalse(args) && IServiceRegistry.instance.getGlobalService(ikvm.@internal.ClassLiteral<ColleaguesEventDispatcher>.Value, true) == null)
				{
					IServiceRegistry.instance.installGlobalService(ikvm.@internal.ClassLiteral<ColleaguesEventDispatcher>.Value, new ColleaguesEventDispatcher());
				}
			}
			// This does not depend on the people views flag: the activity manager is installed
			// whenever the social tab is enabled and no ActivityManager is registered.
			if (com.daltedor.configurations.SocialConfiguration.EnableSocialTab.isTrue() && IServiceRegistry.instance.getGlobalService(ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.social.profile.sidebar.activities.ActivityManager>.Value, true) == null)
			{
				IServiceRegistry.instance.installGlobalService(ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.social.profile.sidebar.activities.ActivityManager>.Value, new UpdatesActivityManager());
			}
		}

		/// <summary>Creates the people tab.</summary>
		/// <param name="sidebar">the sidebar</param>
		/// <param name="parent">the parent composite.</param>
		/// <param name="key">Need to div List and Table</param>
		/// <returns>the people tab, or null when the branding hides it.</returns>
		[LineNumberTable(new byte[] { 159, 137, 130, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IPeopleTab createPeopleTab(SideBarViewPart sidebar, Composite parent, int style, object key)
		{
			registerServices(sidebar);
			BrandingProvider instance = BrandingProvider.HideProfilesTab;
			object[] args = new object[1];
			args[0] = Boolean.valueOf(!sidebar.isExplorer());
			return !instance.isTrue(args) ? new PeopleTab(sidebar, parent, style, key) : null;
		}

		static bool _servicesInstalled = false;
	}
}
