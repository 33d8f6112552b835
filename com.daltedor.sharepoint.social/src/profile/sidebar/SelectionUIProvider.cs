/*
 * Builds the people, K2 and topics selection panels that the sidebar asks for. The people panel is
 * built on every call. The K2 and topics panels are built only when their configuration flag reads
 * true, and otherwise null is returned, so callers must handle a missing panel. The explicit
 * interface methods forward to the public virtual ones, so a subclass that overrides the typed
 * versions is also reached through the interface.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.configurations;
using SocialConfiguration = com.daltedor.configurations.SocialConfiguration;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.eclipse.core.runtime;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.@internal;
using ikvm.@internal;

namespace com.daltedor.sharepoint.social.profile.sidebar
{
	public class SelectionUIProvider : java.lang.Object, ISelectionUIProvider
	{
		[LineNumberTable(new byte[] { 159, 138, 65, 68 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PeopleSelectionUI createPeopleSelectionUI(Composite wrap, Composite parent, int style, SideBarViewPart sidebar, bool openMinimized)
		{
			return new PeopleSelectionUI(wrap, parent, style, sidebar, openMinimized);
		}

		[LineNumberTable(new byte[] { 159, 137, 97, 68 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual K2SelectionUI createK2SelectionUI(Composite wrap, Composite parent, int style, SideBarViewPart sidebar, bool openMinimized)
		{
			// The sidebar argument is not passed on to K2SelectionUI, unlike for the people and
			// topics panels. When the K2 integration flag is not true, the result is null.
			return (!((BaseConfigurationElement)K2Configuration.K2Integration).isTrue()) ? null : new K2SelectionUI(wrap, parent, style, openMinimized);
		}

		[LineNumberTable(12)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SelectionUIProvider()
		{
		}

		[LineNumberTable(new byte[] { 159, 136, 129, 71 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IntegratedExpandableComponent createTopicsSelectionUI(Composite wrap, Composite parent, int style, SideBarViewPart sidebar, bool openMinimized, bool allowInitialNavigation)
		{
			// The topics setting is checked on each call. When it is not true, no panel is built.
			if (!((BaseConfigurationElement)SocialConfiguration.TopicsEnabled).isTrue())
			{
				return null;
			}
			return new TopicsIntegratedBC(wrap, parent, style, sidebar, openMinimized, allowInitialNavigation);
		}

		/// <summary>
		/// Interface callers get the concrete PeopleSelectionUI as an
		/// IntegratedExpandableComponent, through the virtual method.
		/// </summary>
		IntegratedExpandableComponent ISelectionUIProvider.createPeopleSelectionUI(Composite wrap, Composite parent, int style, SideBarViewPart sidebar, bool openMinimized)
		{
			return createPeopleSelectionUI(wrap, parent, style, sidebar, openMinimized);
		}

		IntegratedExpandableComponent ISelectionUIProvider.createK2SelectionUI(Composite wrap, Composite parent, int style, SideBarViewPart sidebar, bool openMinimized)
		{
			return createK2SelectionUI(wrap, parent, style, sidebar, openMinimized);
		}
	}
}
