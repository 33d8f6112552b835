/*
 * Shows SharePoint content as a single-selection SWT tree driven by a JFace TreeViewer, inside a
 * one-column grid layout with zero margins that fills its parent. createControlAndViewer builds
 * the tree and its viewer, installs the shared content provider, label provider and tooltips, and
 * adds double-click and accessibility handling. The viewer subclass reports each batch of added
 * children through fireItemPopulated. Selection queries read the viewer's structured selection and
 * filter or convert its elements into view items, and the set variants wrap those arrays in a
 * HashSet.
 */
namespace com.daltedor.sharepoint.sidebar.controls
{
	using TreeItem = org.eclipse.swt.widgets.TreeItem;

	using System.Runtime.CompilerServices;

	using org.eclipse.swt;
	using org.eclipse.swt.widgets;
	using org.eclipse.swt.events;
	using org.eclipse.swt.layout;
	using org.eclipse.swt.graphics;
	using org.eclipse.jface.viewers;

	using List = java.util.List;
	using ArrayList = java.util.ArrayList;
	using Iterator = java.util.Iterator;
	using Set = java.util.Set;
	using HashSet = java.util.HashSet;
	using Arrays = java.util.Arrays;
	using DropMenuSingleButtonActionBase = com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase;
	using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
	using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
	using CacheRefreshLevel = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel;
	using SidebarTreeContentProvider = com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider;
	using SidebarTreeLabelProvider = com.daltedor.sharepoint.sidebar.model.SidebarTreeLabelProvider;
	using BaseViewItem = com.daltedor.sharepoint.view.BaseViewItem;
	using DocumentItem = com.daltedor.sharepoint.view.DocumentItem;
	using SiteConfigViewItem = com.daltedor.sharepoint.view.SiteConfigViewItem;
	using SiteItem = com.daltedor.sharepoint.view.SiteItem;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using ContentSite = com.daltedor.contentlibrary.ContentSite;

	using TreeAccessibleAdapter = com.daltedor.common.TreeAccessibleAdapter;

	public class SharepointFolderExplorer : SharepointExplorer
	{
		private readonly SidebarTreeContentProvider _provider;
		internal TreeViewer m_sidebarTreeViewer;
		internal Tree _documentsTreeList;

		private void registerMouseListener()
		{
			// Add double click support
			_documentsTreeList.addMouseListener(new MouseAdapterAnonymousInnerClassHelper(this));
		}

		/// <summary>
		/// Double-click handler that toggles the expansion of the clicked node, unless that node
		/// holds a document or has no data.
		/// </summary>
		private class MouseAdapterAnonymousInnerClassHelper : MouseAdapter
		{
			private readonly SharepointFolderExplorer outerInstance;

			public MouseAdapterAnonymousInnerClassHelper(SharepointFolderExplorer outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public override void mouseDoubleClick(MouseEvent @event)
			{
				// determine the tree node that double clicked
				// do action
				Point point = new Point(@event.x, @event.y);
				// getItem returns null when the click lands outside every item, and the null check
				// below then ends the handler.
				TreeItem item = outerInstance._documentsTreeList.getItem(point);

				if ((item == null) || outerInstance.notExpandable(item.getData()))
				{
					return;
				}

				if (item.getExpanded())
				{
					item.setExpanded(false);
				}
				else
				{
					// Expansion goes through the viewer by element, so the viewer can build child
					// items from the content provider. Collapsing needs only the widget item.
					outerInstance.m_sidebarTreeViewer.setExpandedState(item.getData(), true);
				}

				return;
			}
		}

		private void registerAccessibilityListener()
		{
			new TreeAccessibleAdapterAnonymousInnerClassHelper(this, _documentsTreeList);
		}

		private class TreeAccessibleAdapterAnonymousInnerClassHelper : TreeAccessibleAdapter
		{
			private readonly SharepointFolderExplorer outerInstance;

			public TreeAccessibleAdapterAnonymousInnerClassHelper(SharepointFolderExplorer outerInstance, Tree instance) : base(instance)
			{
				this.outerInstance = outerInstance;
			}

			/// <summary>
			/// Returns an empty string for items whose data is not a BaseViewItem. When the item's
			/// type announces itself, the accessible type is put in front, so a type text "Folder"
			/// and a description "Reports" give "Folder Reports".
			/// </summary>
			protected internal override string getText(TreeItem item)
			{
				if (!(item.getData() is BaseViewItem))
				{
					return "";
				}

				BaseViewItem ti = (BaseViewItem) item.getData();

				if (ti.getType().getAnnounceType())
				{
					return ti.getAccessibleType() + " " + ti.getTextDesc();
				}
				else
				{
					return ti.getTextDesc();
				}
			}
		}

		/// <summary>
		/// Keeps only ViewItem elements from the selection, in selection order, and silently drops
		/// everything else, including site configurations. An empty selection yields an empty
		/// array.
		/// </summary>
		public override ViewItem[] getSelectedItems()
		{
			IStructuredSelection selection = (IStructuredSelection) m_sidebarTreeViewer.getSelection();
			List list = new ArrayList(selection.size());
			Iterator it = selection.iterator();
			while (it.hasNext())
			{
				object elem = it.next();
				if (elem is com.daltedor.sharepoint.view.ViewItem)
				{
					com.daltedor.sharepoint.view.ViewItem mi = (com.daltedor.sharepoint.view.ViewItem) elem;
					list.add(mi);
				}
			}
			return (ViewItem[]) list.toArray(new ViewItem[list.size()]);
		}

		/// <summary>
		/// Unlike getSelectedItems, this keeps every BaseViewItem and wraps each ISiteConfiguration
		/// in a new SiteConfigViewItem on every call. Other element types are dropped.
		/// </summary>
		public override BaseViewItem[] getSelectedBaseItems()
		{
			IStructuredSelection selection = (IStructuredSelection) m_sidebarTreeViewer.getSelection();
			List list = new ArrayList(selection.size());
			Iterator it = selection.iterator();
			while (it.hasNext())
			{
				object elem = it.next();
				if (elem is BaseViewItem)
				{
					list.add((BaseViewItem) elem);
				}
				else if (elem is ISiteConfiguration)
				{
					list.add(new SiteConfigViewItem((ISiteConfiguration) elem));
				}
			}
			return (BaseViewItem[]) list.toArray(new BaseViewItem[list.size()]);
		}

		public virtual TreeViewer getViewer()
		{
			return m_sidebarTreeViewer;
		}

		protected internal override Control getControl()
		{
			return m_sidebarTreeViewer.getTree();
		}

		public SharepointFolderExplorer(Composite parent, SidebarTreeContentProvider provider) : base(parent)
		{
			_provider = provider;
			setLayoutData(new GridData(GridData.FILL, GridData.FILL, true, true));
			GridLayout gridLayout = new GridLayout(1, true);
			gridLayout.marginWidth = 0;
			gridLayout.marginHeight = 0;
			gridLayout.marginTop = 0;
			gridLayout.marginBottom = 0;
			setLayout(gridLayout);
			createControl(this);
		}

		protected internal override void createControlAndViewer(Composite parent)
		{
			// SWT.SINGLE limits the selection to one node, so the selection arrays above hold at
			// most one element.
			_documentsTreeList = new Tree(parent, SWT.SINGLE | SWT.V_SCROLL | SWT.H_SCROLL);
			_documentsTreeList.setHeaderVisible(false);
			_documentsTreeList.setLinesVisible(false);
			_documentsTreeList.setLayoutData(new GridData(GridData.FILL, GridData.FILL, true, true));

			// The viewer subclass is used so that every child insertion also notifies listeners of
			// this explorer.
			m_sidebarTreeViewer = new TreeViewerAnonymousInnerClassHelper(this, _documentsTreeList);

			// The content provider passed to the constructor is shared here and reinstalled by
			// refresh.
			m_sidebarTreeViewer.setContentProvider(_provider);
			m_sidebarTreeViewer.setLabelProvider(new SidebarTreeLabelProvider());
			ColumnViewerToolTipSupport.enableFor(m_sidebarTreeViewer);

			registerMouseListener();
			registerAccessibilityListener();
		}

		private class TreeViewerAnonymousInnerClassHelper : TreeViewer
		{
			private readonly SharepointFolderExplorer outerInstance;

			public TreeViewerAnonymousInnerClassHelper(SharepointFolderExplorer outerInstance, Tree tree) : base(tree)
			{
				this.outerInstance = outerInstance;
			}

			/// <summary>
			/// The base add runs first, so the child items already exist in the tree when
			/// fireItemPopulated receives the same parent and children.
			/// </summary>
			public override void add(object parentElementOrTreePath, object[] childElements)
			{
				base.add(parentElementOrTreePath, childElements);
				outerInstance.fireItemPopulated(parentElementOrTreePath, childElements);
			}
		}

		protected internal override void onRecreateControl()
		{
		}

		public override void clearItems()
		{
			// This removes the widget items directly and leaves the viewer's input and content
			// provider untouched.
			m_sidebarTreeViewer.getTree().removeAll();
		}

		public override bool hasItems()
		{
			if (m_sidebarTreeViewer.getTree().getItemCount() > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Unblocks the host first, then lets the configuration be replaced through an edit step
		/// that uses the provider's shell. If that yields null, no connection is made and null is
		/// returned. Otherwise it connects with a full cache refresh and wraps the site and the
		/// final configuration in a SiteItem.
		/// </summary>
		private ViewItem getSiteItem(ISiteConfiguration config)
		{
			SiteHelper.unblockHost(config);
			config = SiteHelper.editProvisionedSiteIfNeeded(config, _provider.getShell());
			if (config != null)
			{
				ContentSite site = SiteHelper.connect(config, UserProfileHelper.CacheRefreshLevel.All);
				return new SiteItem(site, config);
			}
			return null;
		}

		public override Set getSelectedItemsAsSet()
		{
			// Duplicates collapse according to the items' own equality.
			return new HashSet(Arrays.asList(getSelectedItems()));
		}

		/// <summary>
		/// Returns true for null data or a DocumentItem and false for any other data, which the
		/// double-click handler uses to decide whether to toggle.
		/// </summary>
		protected internal virtual bool notExpandable(object data)
		{
			if (data != null && !(data is DocumentItem))
			{
				return false;
			}
			return true;
		}

		public override void refresh()
		{
			m_sidebarTreeViewer.setContentProvider(_provider);
		}

		public override Set getSelectedBaseItemsAsSet()
		{
			return new HashSet(Arrays.asList(getSelectedBaseItems()));
		}

		protected internal override DropMenuSingleButtonActionBase.IActionsProvider getViewsActionsProvider()
		{
			// This explorer offers no views actions, so callers receive null.
			return null;
		}
	}

}
