/*
 * Three tree-expansion callouts and one upload listener for the sidebar. Each callout's onInit
 * attaches a TreeViewerListener to the DocumentsViewer, but only when the navigation content is a
 * home location and persistent site configurations exist. When a matching root item is expanded,
 * the listener finds that item's top-level TreeItem and computes an anchor point just below it,
 * offset to the left. It then schedules a task on the UI thread that shows a callout at that
 * point, converted to display coordinates. The two Teams callouts split on whether favorite teams
 * exist, so at most one of them shows for a given expansion. TreeViewAfterUploadBanner reports
 * successful uploads in the toolbar.
 */
using System;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar.controls;
using Obvaro.SDK;
using org.eclipse.jface.viewers;
using org.eclipse.swt.widgets;
using org.eclipse.swt.graphics;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
namespace com.daltedor.sharepoint.sidebar.callouts
{
	/// <summary>
	/// Handler that shows the sort callout when an AllSharePointSitesViewItem node is expanded in
	/// the sidebar tree.
	/// </summary>
	public class SortCallout : SidebarTableEventsHandler.Adapter
	{
		[LineNumberTable(25)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SortCallout()
		{
			return ;
		}

		/// <summary>
		/// Listener created in onInit; it keeps the viewer so it can reach the tree and locate the
		/// expanded item at event time.
		/// </summary>
		[EnclosingMethod(null, "onInit", "(Lcom.daltedor.sharepoint.sidebar.model.SidebarModel;ZLcom.daltedor.sharepoint.sidebar.controls.DocumentsViewer;)V")]
		internal class TreeViewerListener : java.lang.Object, ITreeViewerListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SortCallout outer;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private DocumentsViewer viewer;

			[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					239,
					93
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TreeViewerListener(SortCallout paramSortCallout1, DocumentsViewer paramDocumentsViewer)
			{
				outer = paramSortCallout1;
				
				viewer = paramDocumentsViewer;
			}

			[LineNumberTable(new byte[]
				{
					159,
					134,
					66,
					104,
					140,
					109,
					117,
					119,
					139,
					106,
					127,
					6,
					227,
					59,
					237,
					72,
					100,
					104,
					249,
					76
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void treeExpanded(TreeExpansionEvent paramTreeExpansionEvent)
			{
				// The expanded element is the viewer's data object for the node, and it is matched
				// by reference against each TreeItem's data below.
				object localObject = paramTreeExpansionEvent.getElement();
				if ((localObject is AllSharePointSitesViewItem))
				{
					Tree localTree = viewer.getTree();
					// Fallback anchor of 10 by 10 scaled pixels from the tree origin, used when no
					// top-level item carries the expanded element.
					Point localPoint = new Point(JUIUtil.scale(10), JUIUtil.scale(10));
					TreeItem[] treeItemArray;
					// Only the tree's top-level items are searched, so the expanded element is
					// found only when it sits at the root.
					int i = (treeItemArray = localTree.getItems()).Length;
					for (int i1 = 0; i1 < i; i1++)
					{
						TreeItem localTreeItem = treeItemArray[i1];
						// Reference inequality rather than equals: the item must hold this exact
						// object to count as a match.
						if ((object)localTreeItem.getData() != localObject)
						{
							continue;
						}
						Rectangle localRectangle = localTreeItem.getBounds();
						// The anchor sits at the item's bottom edge, 12 scaled pixels left of its
						// x. For example, bounds x=40, y=20, height=18 give (28, 38) when scaling
						// leaves values unchanged.
						localPoint = new Point(localRectangle.x - JUIUtil.scale(12), localRectangle.y + localRectangle.height);
						// The first matching item wins, and the remaining items are not examined.
						break;
					}
					Point localPoint1 = localPoint;
					Control localControl = localTree.getParent();
					// SWT timerExec runs the task on the display's UI thread after 100 ms. The
					// task carries the tree and the tree-relative anchor point.
					localTree.getDisplay().timerExec(100, new SortCallout.TreeViewerListener.ShowCalloutTask(this, localTree, localPoint1));
				}
			}

			/// <summary>
			/// Required by ITreeViewerListener and left empty, so collapsing never triggers a
			/// callout.
			/// </summary>
			[LineNumberTable(60)]
			public virtual void treeCollapsed(TreeExpansionEvent paramTreeExpansionEvent)
			{
			}

			/// <summary>
			/// Runnable that shows the sort callout once the timer fires, using the tree and point
			/// captured at expansion time.
			/// </summary>
			[EnclosingMethod(null, "treeExpanded", "(Lorg.eclipse.jface.viewers.TreeExpansionEvent;)V")]
			internal class ShowCalloutTask : java.lang.Object, java.lang.Runnable
			{
				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal SortCallout.TreeViewerListener listener;

				[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
				private Tree tree;

				[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
				private Point point;

				[LineNumberTable(new byte[]
					{
						159,
						142,
						98,
						246,
						110
					})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal ShowCalloutTask(SortCallout.TreeViewerListener paramTreeViewerListener, Tree paramTree, Point paramPoint)
				{
					listener = paramTreeViewerListener;
					
					tree = paramTree;
					
					point = paramPoint;
				}

				[LineNumberTable(new byte[]
					{
						159,
						130,
						98,
						102,
						102,
						102,
						102,
						102,
						102,
						253,
						58,
						232,
						71
					})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void run()
				{
					// The stored point is relative to the tree, and tree.toDisplay turns it into
					// screen coordinates at run time. The title, sort text and button label come
					// from SideBarMessages, with two empty strings, the "TopLeft" anchor and a
					// boxed false.
					NotificationsFactory.ioy.showCallout(SideBarMessages.GenericCalloutTitle, SideBarMessages.SortCalloutText, SideBarMessages.GenericCalloutButton, "", "", tree.toDisplay(point), "TopLeft", java.lang.Boolean.valueOf(false));
				}
			}
		}

		[LineNumberTable(new byte[]
			{
				159,
				135,
				98,
				127,
				6,
				240,
				97
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onInit(SidebarModel paramSidebarModel, bool paramBoolean, DocumentsViewer paramDocumentsViewer)
		{
			// Both conditions must hold before the listener is attached. Because of short-circuit
			// evaluation, the configuration provider is queried only at a home location. Each call
			// that passes adds another listener to the viewer.
			if ((paramSidebarModel.getNavigationContent().isTrue("IsHomeLocation")) && (JColl.hasElements(ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.PersistentSites))))
			{
				paramDocumentsViewer.addTreeListener(new SortCallout.TreeViewerListener(this, paramDocumentsViewer));
			}
		}
	}

	/// <summary>
	/// Handler that shows the Teams header-mapping callout when an AllOffice365TeamsViewItem node
	/// is expanded and favorite teams exist.
	/// </summary>
	public class TeamsAutoMailHeaderMappingCallout : SidebarTableEventsHandler.Adapter
	{
		[LineNumberTable(25)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TeamsAutoMailHeaderMappingCallout()
		{
			return ;
		}

		/// <summary>
		/// Same listener shape as SortCallout's, keyed to the Teams root item instead of the
		/// SharePoint sites item.
		/// </summary>
		[EnclosingMethod(null, "onInit", "(Lcom.daltedor.sharepoint.sidebar.model.SidebarModel;ZLcom.daltedor.sharepoint.sidebar.controls.DocumentsViewer;)V")]
		internal class TreeViewerListener : java.lang.Object, ITreeViewerListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal TeamsAutoMailHeaderMappingCallout outer;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private DocumentsViewer viewer;

			[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					239,
					93
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TreeViewerListener(TeamsAutoMailHeaderMappingCallout paramTeamsAutoMailHeaderMappingCallout, DocumentsViewer paramDocumentsViewer)
			{
				outer = paramTeamsAutoMailHeaderMappingCallout;
				
				viewer = paramDocumentsViewer;
			}

			[LineNumberTable(new byte[]
				{
					159,
					134,
					66,
					104,
					140,
					104,
					98,
					109,
					117,
					119,
					139,
					106,
					127,
					6,
					227,
					59,
					237,
					72,
					100,
					104,
					249,
					76
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void treeExpanded(TreeExpansionEvent paramTreeExpansionEvent)
			{
				object localObject = paramTreeExpansionEvent.getElement();
				if ((localObject is AllOffice365TeamsViewItem))
				{
					// Without favorite teams nothing is scheduled here. That is exactly the case
					// TeamsNewCallout handles, so the two never both show for one expansion.
					if (!FavoriteTeamsAndChannelsHelper.hasFavoriteTeams())
					{
						return ;
					}
					Tree localTree = viewer.getTree();
					// The fallback anchor and the top-level search work as in SortCallout: the
					// expanded element is matched by reference, and the anchor sits below the
					// item, 12 scaled pixels to the left.
					Point localPoint = new Point(JUIUtil.scale(10), JUIUtil.scale(10));
					TreeItem[] treeItemArray;
					int i = (treeItemArray = localTree.getItems()).Length;
					for (int i1 = 0; i1 < i; i1++)
					{
						TreeItem localTreeItem = treeItemArray[i1];
						if ((object)localTreeItem.getData() != localObject)
						{
							continue;
						}
						Rectangle localRectangle = localTreeItem.getBounds();
						localPoint = new Point(localRectangle.x - JUIUtil.scale(12), localRectangle.y + localRectangle.height);
						break;
					}
					Point localPoint1 = localPoint;
					Control localControl = localTree.getParent();
					// Shown after a 100 ms timer on the UI thread, the same delay SortCallout
					// uses.
					localTree.getDisplay().timerExec(100, new TeamsAutoMailHeaderMappingCallout.TreeViewerListener.ShowCalloutTask(this, localTree, localPoint1));
				}
			}

			[LineNumberTable(62)]
			public virtual void treeCollapsed(TreeExpansionEvent paramTreeExpansionEvent)
			{
			}

			/// <summary>
			/// Runnable that shows the header-mapping callout at the captured point.
			/// </summary>
			[EnclosingMethod(null, "treeExpanded", "(Lorg.eclipse.jface.viewers.TreeExpansionEvent;)V")]
			internal class ShowCalloutTask : java.lang.Object, java.lang.Runnable
			{
				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal TeamsAutoMailHeaderMappingCallout.TreeViewerListener listener;

				[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
				private Tree tree;

				[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
				private Point point;

				[LineNumberTable(new byte[]
					{
						159,
						142,
						98,
						246,
						112
					})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal ShowCalloutTask(TeamsAutoMailHeaderMappingCallout.TreeViewerListener paramTreeViewerListener, Tree paramTree, Point paramPoint)
				{
					listener = paramTreeViewerListener;
					
					tree = paramTree;
					
					point = paramPoint;
				}

				[LineNumberTable(new byte[]
					{
						159,
						130,
						162,
						102,
						102,
						102,
						102,
						102,
						102,
						253,
						58,
						232,
						71
					})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void run()
				{
					// Only the body text differs from the sort callout (TeamsEMHText); it is
					// raised through NotificationsFactory.ipb.
					NotificationsFactory.ipb.showCallout(SideBarMessages.GenericCalloutTitle, SideBarMessages.TeamsEMHText, SideBarMessages.GenericCalloutButton, "", "", tree.toDisplay(point), "TopLeft", java.lang.Boolean.valueOf(false));
				}
			}
		}

		[LineNumberTable(new byte[]
			{
				159,
				135,
				98,
				127,
				6,
				240,
				99
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onInit(SidebarModel paramSidebarModel, bool paramBoolean, DocumentsViewer paramDocumentsViewer)
		{
			// The gate checks persistent site configurations, not Teams data; the favorite-teams
			// check happens only later, on expansion.
			if ((paramSidebarModel.getNavigationContent().isTrue("IsHomeLocation")) && (JColl.hasElements(ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.PersistentSites))))
			{
				paramDocumentsViewer.addTreeListener(new TeamsAutoMailHeaderMappingCallout.TreeViewerListener(this, paramDocumentsViewer));
			}
		}
	}

	/// <summary>
	/// Handler that shows the new-Teams callout when the Teams root is expanded and no favorite
	/// teams exist yet. Its button is wired to a team-discovery callback.
	/// </summary>
	public class TeamsNewCallout : SidebarTableEventsHandler.Adapter
	{
		[LineNumberTable(32)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TeamsNewCallout()
		{
			return ;
		}

		/// <summary>
		/// Unlike the other two listeners, this one also builds a callback that later runs team
		/// discovery for the expanded element.
		/// </summary>
		[EnclosingMethod(null, "onInit", "(Lcom.daltedor.sharepoint.sidebar.model.SidebarModel;ZLcom.daltedor.sharepoint.sidebar.controls.DocumentsViewer;)V")]
		internal class TreeViewerListener : java.lang.Object, ITreeViewerListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal TeamsNewCallout outer;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private DocumentsViewer viewer;

			[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					239,
					100
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TreeViewerListener(TeamsNewCallout paramTeamsNewCallout, DocumentsViewer paramDocumentsViewer)
			{
				outer = paramTeamsNewCallout;
				
				viewer = paramDocumentsViewer;
			}

			[LineNumberTable(new byte[]
				{
					159,
					133,
					162,
					104,
					109,
					234,
					74,
					140,
					104,
					98,
					117,
					121,
					139,
					106,
					127,
					6,
					227,
					59,
					237,
					72,
					100,
					104,
					242,
					76
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void treeExpanded(TreeExpansionEvent paramTreeExpansionEvent)
			{
				object localObject = paramTreeExpansionEvent.getElement();
				Tree localTree = viewer.getTree();
				// The callback is built on every expansion, before the type check, and holds the
				// tree and the expanded element. It is only handed on when the callout is shown.
				BridgeVoidCallback localCallback = new TeamsNewCallout.TreeViewerListener.DiscoverTeamsCallback(this, localTree, localObject);
				if ((localObject is AllOffice365TeamsViewItem))
				{
					// With favorite teams present this callout is skipped, leaving the
					// header-mapping callout to show instead.
					if (FavoriteTeamsAndChannelsHelper.hasFavoriteTeams())
					{
						return ;
					}
					// Anchor computation matches the other callouts: top-level items only,
					// reference match, and a default of 10 by 10 scaled pixels.
					Point localPoint = new Point(JUIUtil.scale(10), JUIUtil.scale(10));
					TreeItem[] treeItemArray;
					int i = (treeItemArray = localTree.getItems()).Length;
					for (int i1 = 0; i1 < i; i1++)
					{
						TreeItem localTreeItem = treeItemArray[i1];
						if ((object)localTreeItem.getData() != localObject)
						{
							continue;
						}
						Rectangle localRectangle = localTreeItem.getBounds();
						localPoint = new Point(localRectangle.x - JUIUtil.scale(12), localRectangle.y + localRectangle.height);
						break;
					}
					Point localPoint1 = localPoint;
					Control localControl = localTree.getParent();
					// Scheduled through JUIUtil.asyncExec, with no fixed delay given here, unlike
					// the 100 ms timer used by the other two callouts.
					JUIUtil.asyncExec(new TeamsNewCallout.TreeViewerListener.ShowCalloutTask(this, localCallback, localTree, localPoint1));
				}
			}

			/// <summary>
			/// Empty by design of the listener contract; collapsing the Teams node does nothing.
			/// </summary>
			[LineNumberTable(79)]
			public virtual void treeCollapsed(TreeExpansionEvent paramTreeExpansionEvent)
			{
			}

			/// <summary>
			/// Callback given to the callout. When it fires, it queues team discovery for the
			/// stored element on the UI thread.
			/// </summary>
			[EnclosingMethod(null, "treeExpanded", "(Lorg.eclipse.jface.viewers.TreeExpansionEvent;)V")]
			internal class DiscoverTeamsCallback : java.lang.Object, BridgeVoidCallback
			{
				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal TeamsNewCallout.TreeViewerListener listener;

				[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
				private Tree tree;

				[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
				private object element;

				[LineNumberTable(new byte[]
					{
						159,
						142,
						98,
						246,
						104
					})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal DiscoverTeamsCallback(TeamsNewCallout.TreeViewerListener paramTreeViewerListener, Tree paramTree, object paramObject)
				{
					listener = paramTreeViewerListener;
					
					tree = paramTree;
					
					element = paramObject;
				}

				[LineNumberTable(new byte[]
					{
						159,
						132,
						162,
						255,
						6,
						71
					})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void execute(params object[] paramArrayOfObject)
				{
					// Arguments from the caller are ignored. The work is posted with the SWT
					// Display.asyncExec, so discovery runs on the UI thread even if execute is
					// called from elsewhere.
					tree.getDisplay().asyncExec(new TeamsNewCallout.TreeViewerListener.DiscoverTeamsCallback.DiscoverTeamsTask(this, tree, element));
				}

				/// <summary>
				/// Runnable that performs the discovery for the element captured when the node was
				/// expanded.
				/// </summary>
				[EnclosingMethod(null, "execute", "([Ljava.lang.Object;)V")]
				internal class DiscoverTeamsTask : java.lang.Object, java.lang.Runnable
				{
					[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
					internal TeamsNewCallout.TreeViewerListener.DiscoverTeamsCallback callback;

					[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
					private Tree tree;

					[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
					private object element;

					[LineNumberTable(new byte[]
						{
							159,
							142,
							98,
							246,
							106
						})]
					[MethodImpl(MethodImplOptions.NoInlining)]
					internal DiscoverTeamsTask(TeamsNewCallout.TreeViewerListener.DiscoverTeamsCallback paramDiscoverTeamsCallback, Tree paramTree, object paramObject)
					{
						callback = paramDiscoverTeamsCallback;
						
						tree = paramTree;
						
						element = paramObject;
					}

					[LineNumberTable(new byte[]
						{
							159,
							131,
							162,
							127,
							4
						})]
					[MethodImpl(MethodImplOptions.NoInlining)]
					public virtual void run()
					{
						// The sidebar is found from the tree's shell at run time, not stored, and
						// the element is passed on cast to BaseViewItem.
						TeamsHelper.discoverTeams(SideBarViewPart.getSidebarForShell(tree.getShell()), (BaseViewItem)element);
					}
				}
			}

			/// <summary>
			/// SRunnable subclass; its work is in unsafeRun, which is declared to throw Throwable.
			/// </summary>
			[EnclosingMethod(null, "treeExpanded", "(Lorg.eclipse.jface.viewers.TreeExpansionEvent;)V")]
			internal class ShowCalloutTask : SRunnable
			{
				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal TeamsNewCallout.TreeViewerListener listener;

				[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
				private BridgeVoidCallback callback;

				[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
				private Tree tree;

				[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
				private Point point;

				[LineNumberTable(new byte[]
					{
						159,
						142,
						98,
						254,
						160,
						65
					})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal ShowCalloutTask(TeamsNewCallout.TreeViewerListener paramTreeViewerListener, BridgeVoidCallback paramBridgeVoidCallback, Tree paramTree, Point paramPoint)
				{
					listener = paramTreeViewerListener;
					
					callback = paramBridgeVoidCallback;
					
					tree = paramTree;
					
					point = paramPoint;
				}

				[LineNumberTable(new byte[]
					{
						159,
						125,
						66,
						102,
						103,
						102,
						102,
						102,
						102,
						102,
						248,
						57,
						232,
						72
					})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				[Throws(new string[]
					{
						"java.lang.Throwable"
					})]
				public override void unsafeRun()
				{
					// The callback goes first so the callout can invoke it, followed by the Teams
					// title, text and button label, two empty strings, the display-space point,
					// "TopLeft" and false.
					NotificationsFactory.ipd.showCalloutWithCallback(callback, SideBarMessages.TeamsNewCalloutTitle, SideBarMessages.TeamsNewCalloutText, SideBarMessages.TeamsNewCalloutButtonText, "", "", tree.toDisplay(point), "TopLeft", false);
				}
			}
		}

		/// <summary>
		/// Same home-location and persistent-sites gate as the other two callouts.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				159,
				133,
				66,
				127,
				6,
				240,
				109
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onInit(SidebarModel paramSidebarModel, bool paramBoolean, DocumentsViewer paramDocumentsViewer)
		{
			if ((paramSidebarModel.getNavigationContent().isTrue("IsHomeLocation")) && (JColl.hasElements(ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.PersistentSites))))
			{
				paramDocumentsViewer.addTreeListener(new TeamsNewCallout.TreeViewerListener(this, paramDocumentsViewer));
			}
		}
	}

	/// <summary>
	/// Upload listener that, at the home location only, reports how many items finished uploading.
	/// </summary>
	public class TreeViewAfterUploadBanner : java.lang.Object, SidebarUploadListener
	{
		[LineNumberTable(17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TreeViewAfterUploadBanner()
		{
			return ;
		}

		[LineNumberTable(new byte[]
			{
				159,
				137,
				98,
				115,
				127,
				14
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onUploadFinished(SideBarViewPart paramSideBarViewPart, ViewItem[] paramArrayOfViewItem, bool paramBoolean)
		{
			// Uploads finished anywhere other than a home location produce no message.
			if (paramSideBarViewPart.getNavigationContent().isTrue("IsHomeLocation"))
			{
				// The item count is the single format argument, so three uploaded view items pass
				// 3. The message is shown with 10000 and FabricColors.Success as its remaining
				// arguments.
				SidebarMessageUtil.showToolbarMessage(paramSideBarViewPart, JTextUtil.format(SideBarMessages.TreeViewUploadItemsSuccess, new object[]
					{
						java.lang.Integer.valueOf(paramArrayOfViewItem.Length)
					}), 10000, FabricColors.Success);
			}
		}

		/// <summary>
		/// Upload errors produce no banner from this listener.
		/// </summary>
		[LineNumberTable(27)]
		public virtual void onUploadError(SideBarViewPart paramSideBarViewPart, IUploadItemData[] paramArrayOfIUploadItemData, OperationBase paramOperationBase)
		{
		}
	}
}
