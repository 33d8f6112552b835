/*
 * Drop-down toolbar action that lists the views offered by a ViewsActionsFactory for one sidebar.
 * It registers on the sidebar model when constructed and then reacts to model events. Navigation
 * changes refresh its icons and tooltip, and column-visibility changes re-apply the view. Whether
 * it can be enabled also depends on how many view actions the factory provides.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using ikvm.@internal;
using ikvm.lang;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	[Implements(new string[]
	{
		"com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener"
	})]
	public class ViewsAction : DropMenuExtProviderAction, SidebarModelChangedListener
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SideBarViewPart _sidebar;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void initializeClass()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 130, 112, 104, 115
		})]
		public ViewsAction(SideBarViewPart sidebar, int style) : base(style, new ViewsActionsFactory(sidebar))
		{
			this._sidebar = sidebar;
			this._sidebar.getModel().addListener(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 97, 67, 127, 0
		})]
		public override void setEnabled(bool enabled)
		{
			// Stays disabled unless more than one action is offered; for example, a single view
			// leaves nothing to choose. provideActions is queried on every call.
			base.setEnabled(enabled && getActionsProvider().provideActions().Length > 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 130, 120, 118, 118, 105, 174,
			100, 159, 3, 142
		})]
		public virtual void navigationContextChanged(INavigationData newCtx, NavigationContent.NavigationContextChangeReason reason)
		{
			// With no new top-level folder the base view describes the location; inside a folder,
			// the current view is used.
			LibraryView libraryView = (newCtx.getNewTopLevelFolder() == null) ? newCtx.getBaseView() : newCtx.getView();
			setImageDescriptor(FabricImages.__n69e83a189f7652c3539c440a.forToolbar().getDescriptor());
			setDisabledImageDescriptor(FabricImages.__n69e83a189f7652c3539c440a.forToolbar().getDisabledDescriptor());
			// A query context reports no view, even when one was found above.
			if (newCtx.isQuery())
			{
				setToolTipText(SideBarMessages.ViewsNoView);
				return;
			}
			if (libraryView != null)
			{
				setToolTipText(((JTextUtil.format(SideBarMessages.ViewsCurrentView, new object[]
				{
					libraryView.getDisplayName()
				}))));
				return;
			}
			setToolTipText(SideBarMessages.ViewsNoViewToolTip);
		}

		[LineNumberTable(50)]
		public virtual void siteConfigurationSelectionChanged(ISiteConfiguration newSite, ISiteConfiguration oldSite)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129, 130, 115, 115
		})]
		public virtual void visibleColumnsConfigurationChanged()
		{
			if (_sidebar.getNavigationContent().getBaseView() != null)
			{
				// Calls changeView with null only when a base view exists; with none, nothing is
				// done.
				_sidebar.getUserOperations().changeView(null);
			}
		}

		[HideFromJava]
		static ViewsAction()
		{
			// Runs the base class's class initialization before this class is used.
			DropMenuExtProviderAction.ClassInit();
		}
	}
}
