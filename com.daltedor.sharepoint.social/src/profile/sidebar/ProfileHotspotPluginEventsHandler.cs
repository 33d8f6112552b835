/*
 * Adds profile and awareness mouse behaviour to the tree of a sidebar documents viewer. onInit
 * stores the model, tree, view mode and owning sidebar, registers the handler as the tree's
 * dispose listener, and maps column indexes to user-info providers. After each table render,
 * onAfterTableRendered throws away the old providers and, if profile columns exist and no
 * enterprise search results are shown, creates new ones. The nested providers read the handler's
 * private fields directly. onInit must therefore run before the first render.
 */
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.configurations;
using SocialConfiguration = com.daltedor.configurations.SocialConfiguration;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.awareness;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;
using Adapter = com.daltedor.sharepoint.sidebar.plugins.SidebarTableEventsHandler.Adapter;
using UserInfoProvider = com.daltedor.sharepoint.sidebar.extensions.IResourceProvider.UserInfoProvider;

namespace com.daltedor.sharepoint.social.profile.sidebar
{
	public class ProfileHotspotPluginEventsHandler : Adapter, DisposeListener
	{
		private SidebarModel  _model;
		private Tree          _tree;
		private bool          _hrrView;
		private SideBarViewPart _sidebar; 
		/// <summary>{TreeColumn index, UserInfoProvider}</summary>
		private Map _profileColumns;
		
		private static readonly Logger Log = Logger.getLogger(typeof(ProfileHotspotPluginEventsHandler).FullName);
		
		/// <summary>
		/// Return a mapping between TreeColumn indexes and UserInfoProvider objects
		/// </summary>
		public static Map getProfileColumns(SidebarModel model, Tree ctrl)
		{
			// An offline site returns an empty map, so onAfterTableRendered creates no providers.
			// Columns without a provider are left out. For example, if only column 3 has one, the
			// result is {3 -> provider}.
			TreeColumn[] columns = ctrl.getColumns();
			ISiteConfiguration siteConf = model.getSiteConfiguration();
			HashMap result = new HashMap();
			
			if (SiteHelper.isOffline(siteConf))
				return result;
			
			for(int i = 0; i < columns.Length; i++)
			{
				UserInfoProvider prov = ResourceProvider.instance(siteConf).getUserProvider((TableVisibleColumn)columns[i].getData());
				if (prov != null)
					result.put(Integer.valueOf(i), prov);
			}
			
			return result;
		}
		
		/// <summary>
		/// Also called with a null event from onAfterTableRendered. This is safe because the event
		/// is never read.
		/// </summary>
		public virtual void widgetDisposed(DisposeEvent e) 
		{
			JUIUtil.safeDispose(_awarenessContextmenuProvider);
			_awarenessContextmenuProvider = null;
			JUIUtil.safeDispose(_linkProvider);
			_linkProvider = null;
		}
		
		public override void onInit(SidebarModel model, bool hrrView, DocumentsViewer viewer)
		{
			_model = model;
			_tree = viewer.getTree();
			_hrrView = hrrView;
			_tree.addDisposeListener(this);
			// Built once here and not rebuilt on later renders, so column changes after init are
			// not picked up.
			_profileColumns = getProfileColumns(model, _tree);
			// Resolved from the tree's shell. Used later to check for search results and to show
			// the business card.
			_sidebar = SideBarViewPart.getSidebarForShell(_tree.getShell());
		}
		
		private TreeCellLinkProvider _linkProvider ;
		private MouseTreeCellAdapter _awarenessContextmenuProvider;
		
		public override void onAfterTableRendered()
		{
			// Dispose the providers from the previous render first, since this runs after every
			// render and would otherwise stack a second set of listeners on the same tree, or leave
			// them on a render that gets none.
			widgetDisposed(null);
			if (_profileColumns.size() == 0 || _sidebar.getSharepointExplorer().containsEnterpiseSearchResults()) {
				return;
			}
			
			if (JUIUtil.notDisposed(_tree)) 
			{
				// A link provider is created only when a social server is configured and the
				// social tab is enabled, and also either the server hides email or people
				// integration is off.
				if (UserProfileHelper.getSocialServerConfiguration() != null && ((BaseConfigurationElement)SocialConfiguration.EnableSocialTab).isTrue())
					if ( UserProfileHelper.isSocialServerEmailHidden() || ((BaseConfigurationElement)SocialConfiguration.ShowPeopleIntegration).isFalse())
				{
					_linkProvider = new ProfileLinkProvider(this, _tree);
				}
				
				//Awareness
				 _awarenessContextmenuProvider = new AwarenessContextMenuProvider(this, _tree);
			}
		}

		private class ProfileLinkProvider : TreeCellLinkProvider
		{
			private readonly ProfileHotspotPluginEventsHandler _handler;

			internal ProfileLinkProvider(ProfileHotspotPluginEventsHandler handler, Tree tree) : base(tree)
			{
				_handler = handler;
			}

			public override bool isEnabled ( MouseTreeCellAdapter.TreeCellLocation cell )
			{
				// Only ViewItem rows in a column that has a mapped provider react to clicks.
				if (cell.treeItem.getData() is ViewItem && _handler._profileColumns.containsKey(Integer.valueOf(cell.column)))
					return true;
				return false;
			}

			protected internal override void onLeftClick( MouseTreeCellAdapter.TreeCellLocation cell)
			{
				// isEnabled has already ensured the column is mapped and the row is a ViewItem, so
				// the lookup and casts succeed. A null UserInfo is ignored.
				UserInfo userInfo = ((UserInfoProvider)_handler._profileColumns.get(Integer.valueOf(cell.column))).getUserInfo((ViewItem)cell.treeItem.getData());
				if (userInfo != null)
				{
					UserSelectionInfo cinfo = new UserSelectionInfo(UserProfileHelper.resolveFullProfile(userInfo));
					_handler._sidebar.displayBizcard((ICardInfo)cinfo);
				}
			}
		}

		private class AwarenessContextMenuProvider : MouseTreeCellAdapter
		{
			private readonly Composite _contextMenuControl;
			private readonly ProfileHotspotPluginEventsHandler _handler;

			internal AwarenessContextMenuProvider(ProfileHotspotPluginEventsHandler handler, Tree tree) : base(tree)
			{
				_handler = handler;
				// The composite stays disabled except while showContextMenu runs.
				_contextMenuControl = new Composite(handler._tree, 23);
				_contextMenuControl.setEnabled(false);
			}

			protected internal override void rightClick(MouseTreeCellAdapter.TreeCellLocation cell)
			{

				// Outside the hrr view, the awareness data key is shifted by one column. Column 2
				// reads "awareness1" there, but "awareness2" in the hrr view.
				IAwareness awareness = (IAwareness)cell.treeItem.getData("awareness" + (!_handler._hrrView ? cell.column - 1 : cell.column));

				if (awareness != null)
				{
					// Sets MenuDisabled on the tree only when awareness data exists for the cell.
					cell.treeItem.getParent().setData("MenuDisabled","1");
					_contextMenuControl.setEnabled(true);
					awareness.showContextMenu(_contextMenuControl, cell.point);
					_contextMenuControl.setEnabled(false);
				}
			}
			
			protected internal override void disposeInternal()
			{
				// The composite created by this provider is disposed before the base cleanup runs.
				JUIUtil.safeDispose(_contextMenuControl);
				base.disposeInternal();
			}
		}
	}
}
