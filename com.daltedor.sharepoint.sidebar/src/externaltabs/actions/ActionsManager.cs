/*
 * Shows a row of filter actions in a sidebar cool bar and tells listeners when that row changes.
 * The constructor builds a SidebarCoolBar on the given parent, passes it to forDisposal, and
 * caches the cool bar's tool bar manager. setActions clears that manager, adds the non-null items,
 * and shows or hides the cool bar. It then calls update, which refreshes the cool bar and fires a
 * FiltersChanged event through the inherited dispatcher.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar.externaltabs.actions
{
	
	[Signature("Lcom/daltedor/sharepoint/sidebar/events/EventDispatcher<Lcom/daltedor/sharepoint/sidebar/externaltabs/actions/FiltersEvent;Lcom/daltedor/sharepoint/sidebar/externaltabs/actions/IFiltersListener;>;Lcom/daltedor/sharepoint/sidebar/externaltabs/actions/IActionsManager;")]
	[Implements(new string[] { "com.daltedor.sharepoint.sidebar.externaltabs.actions.IActionsManager" })]
	public class ActionsManager : global::com.daltedor.sharepoint.sidebar.events.EventDispatcher, global::com.daltedor.sharepoint.sidebar.externaltabs.actions.IActionsManager
	{
		// The cool bar is refreshed before the event is fired, so listeners run after the new
		// items are laid out.
		[LineNumberTable(new byte[]
		{
			159, 132, 130, 108, 115
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void update()
		{
			this._coolBar.update();
			this.fireEvent(new global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEvent(global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType.filtersChanged));
		}

		// Assigned once in the constructor; getCoolBar hands out this same instance.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::com.daltedor.sharepoint.sidebar.controls.SidebarCoolBar _coolBar;

		// Fetched once from the cool bar, so items added here go straight into the cool bar's tool
		// bar.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::org.eclipse.jface.action.IToolBarManager _filtersManager;

		[LineNumberTable(new byte[]
		{
			159, 138, 130, 137, 121,
			114
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ActionsManager(global::org.eclipse.swt.widgets.Composite parent)
		{
			// The second constructor argument is fixed to true; the value returned by forDisposal
			// is cast back and kept.
			this._coolBar = (global::com.daltedor.sharepoint.sidebar.controls.SidebarCoolBar)this.forDisposal(new global::com.daltedor.sharepoint.sidebar.controls.SidebarCoolBar(parent, true));
			this._filtersManager = this._coolBar.getToolBarManager();
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 129, 67, 108,
			100, 111, 101, 14, 169,
			127, 2, 105
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setActions(global::org.eclipse.jface.action.IContributionItem[] items, bool noHide)
		{
			// Clearing first makes each call replace the previous items rather than append to
			// them.
			this._filtersManager.removeAll();
			if (items != null)
			{
				global::org.eclipse.jface.action.IContributionItem[] b;
				int c = (b = items).Length;
				for (int d = 0; d < c; d++)
				{
					global::org.eclipse.jface.action.IContributionItem e = b[d];
					// Null entries are skipped, and a null array leaves the manager empty.
					if (e != null)
					{
						this._filtersManager.@add(e);
					}
				}
			}
			org.eclipse.swt.widgets.CoolBar f = this._coolBar.getCoolBar();
			int h;
			// The bar stays visible when noHide is true or when JColl.hasElements reports items;
			// for example, null items with noHide false give h = 0 and hide it.
			if (!noHide && !com.daltedor.common.collections.JColl.hasElements(items))
			{
				h = 0;
			}
			else
			{
				h = 1;
			}
			// h > 0 turns the 0/1 flag back into the visibility passed to setVisibleAndExclude.
			com.daltedor.common.JUIUtil.setVisibleAndExclude(f, h > 0);
			// Runs on every call, even when the bar was just hidden, so listeners always get
			// FiltersChanged.
			this.update();
		}

		[LineNumberTable(37)]
		public virtual global::com.daltedor.sharepoint.sidebar.controls.SidebarCoolBar getCoolBar()
		{
			return this._coolBar;
		}
	}
}
