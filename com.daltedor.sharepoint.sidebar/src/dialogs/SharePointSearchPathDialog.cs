/*
 * A modal location picker: the user browses a SharePoint folder tree or search results and picks
 * one destination item, which the dialog returns as a view item and as a favorite. A
 * LocationPickerController supplied by the caller shapes it, providing search scopes, sorting,
 * menu actions, the hint text and the final approval of OK. The explorer, a
 * SidebarTreeContentProvider and the search control report back through listener callbacks and
 * small nested action classes. While an initial URL and site are known, each tree population
 * either selects the matching item or expands its ancestor, until the initial location is reached.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.runtime;
using org.eclipse.swt;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	[Implements(new string[] { "com.daltedor.sharepoint.sidebar.controls.SharepointExplorerListener", "com.daltedor.sharepoint.sidebar.dialogs.ILocationPickerDialog" })]
	public partial class SharePointSearchPathDialog : org.eclipse.jface.dialogs.Dialog, com.daltedor.sharepoint.sidebar.controls.SharepointExplorerListener, ILocationPickerDialog
	{
		private const string DUMMY_NOT_NULL_TRIGGER_AUTO_EXPAND = "Dummy-NotNull-TriggerAutoExpand";

		// Static and shared by every instance of the dialog; when it is not null, open() queues a
		// call to its onDialogOpen with the new dialog.
		public static IDialogHook _hook;

		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider _provider
		{
			[HideFromJava]
			get
			{
				return _providerField;
			}
			[HideFromJava]
			private set
			{
				_providerField = value;
			}
		}

		private static java.util.logging.Logger Log;

		// Kept as passed to the constructor and not changed afterwards; the favorite the user
		// picks goes into _favorite instead.
		private com.daltedor.sharepoint.sidebar.favorites.IFavorite _initialPath;

		// The URL that auto-selection and auto-expansion steer toward; PathCreateFolder moves it
		// to a newly created folder so that folder gets selected.
		private string _initialUrl;

		// Besides holding the site URL, it gates auto-navigation: itemPopulated stops early while
		// it is null, and it is cleared once an item has been auto-selected.
		private string _initialSite;

		internal com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider _providerField;

		private org.eclipse.swt.widgets.Text _path;

		protected internal org.eclipse.swt.widgets.Button _saveAsDefaultButton;

		// Read by createDialogArea only, so a change through showSaveAsDefault affects the
		// checkbox only if it is made before the dialog area is built.
		protected internal bool _showSaveAsDefault;

		// Updated only by SaveAsDefaultMouseListener, so only mouse releases on the checkbox
		// change the value getSaveAsDefault returns.
		protected internal bool _saveAsDefault;

		// Rebuilt from the selected item on each single selection and again in okPressed when a
		// search container is replaced by its real node.
		private com.daltedor.sharepoint.sidebar.favorites.IFavorite _favorite;

		private com.daltedor.sharepoint.view.ViewItem _selectedItem;

		// Holds DialogClosedListener instances; close() notifies them through fireClosedListener.
		[Signature("Lcom/daltedor/common/patterns/ListenerContainer<Lcom/daltedor/sharepoint/sidebar/dialogs/DialogClosedListener;>;")]
		private com.daltedor.common.patterns.ListenerContainer _listeners;

		private org.eclipse.swt.widgets.Label _newFolderLabel;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private com.daltedor.common.FabricImages _newFolderImg;

		// Supplied by the constructor, which wires callbacks into it at once, so it must not be
		// null.
		private LocationPickerController _controller;

		private com.daltedor.sharepoint.sidebar.controls.NavigationSearchControl _searchControl;

		// SearchResultsAction sets this to true when results are shown; no other code in this
		// class sets it.
		internal bool _searchMode;

		private org.eclipse.swt.widgets.Label _lblBottomHint;

		static SharePointSearchPathDialog()
		{
			_hook = null;
			Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<SharePointSearchPathDialog>.Value.getName());
		}

		// Does nothing until createDialogArea has built the hint label; null text is turned into
		// an empty string, and the parent is laid out again so the new text gets its space.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setBottomHint(string text)
		{
			if (_lblBottomHint != null)
			{
				com.daltedor.sharepoint.sidebar.toolkit.AutoEllipsisListener.addAutoEllipsis((org.eclipse.swt.widgets.Control)_lblBottomHint, com.daltedor.common.JTextUtil.nullToEmpty(text));
				((org.eclipse.swt.widgets.Control)_lblBottomHint).getParent().layout();
			}
		}

		// Given to the controller as the search callback. A null argument ends search mode; any
		// other item becomes the new tree input.
		[Signature("Ljava/lang/Object;Lcom/daltedor/common/RunnableWithArgument<Lcom/daltedor/sharepoint/view/ViewItem;>;")]
		internal class SearchResultsAction : java.lang.Object, com.daltedor.common.RunnableWithArgument
		{
			internal SharePointSearchPathDialog _dialog;

			[LineNumberTable(new byte[] { 159, 107, 162, 100, 113, 127, 7, 116, 162, 109, 99, 119, 105, 119, 115 })]
			public virtual void run(com.daltedor.sharepoint.view.ViewItem results)
			{
				// Leaving search: the tree goes back to the controller's current site
				// configuration and the search control drops out of search mode.
				if ((object)results == null)
				{
					_dialog.setBottomHint("");
					((org.eclipse.jface.viewers.StructuredViewer)_dialog._explorer.getViewer()).setInput((object)SharePointSearchPathDialog.accessController(_dialog).getCurrentSiteConfig());
					SharePointSearchPathDialog.accessSearchControl(_dialog).setSearchMode(false);
				}
				else
				{
					// A SiteConfiguration shown as the result also becomes the initial site, which
					// keeps itemPopulated's auto-navigation running for its children.
					_dialog._searchMode = true;
					com.daltedor.sharepoint.view.ViewItem viewItem = results;
					((org.eclipse.jface.viewers.StructuredViewer)_dialog._explorer.getViewer()).setInput((object)viewItem);
					if ((object)viewItem is com.daltedor.sharepoint.sidebar.extensions.SiteConfiguration)
					{
						SharePointSearchPathDialog.accessSetInitialSite(_dialog, ((com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)(object)viewItem).getSiteUrl());
					}
					_dialog.setBottomHint("");
				}
			}

			public virtual void run(object obj)
			{
				run((com.daltedor.sharepoint.view.ViewItem)obj);
			}

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 139 })]
			internal SearchResultsAction(SharePointSearchPathDialog spspd)
				: base()
			{
				_dialog = spspd;
			}
		}

		// Makes the new-folder label act like a push button: it shifts one pixel down and right on
		// press and back on release. The folder is created only if the release happens inside the
		// label.
		[EnclosingMethod(null, "addNewFolderButton", "(Lorg.eclipse.swt.widgets.Composite;)V")]
		internal class NewFolderMouseListener : org.eclipse.swt.events.MouseAdapter
		{
			internal SharePointSearchPathDialog _dialog;

			internal NewFolderMouseListener(SharePointSearchPathDialog spspd)
				: base()
			{
				_dialog = spspd;
			}

			public override void mouseDown(org.eclipse.swt.events.MouseEvent me)
			{
				// Mouse button 3 is ignored. So is a click while the label shows the disabled
				// image, which relies on the label's image being the same object getDisabledImage
				// returns.
				if (me.button == 3 || (object)SharePointSearchPathDialog.accessNewFolderLabel(_dialog).getImage() == (object)SharePointSearchPathDialog.accessNewFolderImg(_dialog).getDisabledImage())
				{
					return;
				}
				org.eclipse.swt.widgets.Control label = SharePointSearchPathDialog.accessNewFolderLabel(_dialog);
				label.setLocation(label.getLocation().x + 1, label.getLocation().y + 1);
			}

			public override void mouseUp(org.eclipse.swt.events.MouseEvent me)
			{
				if (me.button == 3 || (object)SharePointSearchPathDialog.accessNewFolderLabel(_dialog).getImage() == (object)SharePointSearchPathDialog.accessNewFolderImg(_dialog).getDisabledImage())
				{
					return;
				}
				org.eclipse.swt.widgets.Control label = SharePointSearchPathDialog.accessNewFolderLabel(_dialog);
				label.setLocation(label.getLocation().x - 1, label.getLocation().y - 1);
				org.eclipse.swt.graphics.Rectangle bounds = label.getBounds();
				// The event coordinates are relative to the label, so the test uses a rectangle at
				// 0,0. For example, a 16x16 label released at (20,5) lies outside it, and no
				// folder is made.
				if (!new org.eclipse.swt.graphics.Rectangle(0, 0, bounds.width, bounds.height).contains(me.x, me.y))
				{
					return;
				}
				SharePointSearchPathDialog.accessCreateNewFolder(_dialog);
			}
		}

		[Signature("Ljava/lang/Object;Lcom/daltedor/common/RunnableWithArgument<Ljava/lang/Object;>;")]
		[EnclosingMethod(null, "<init>", "(Lcom.daltedor.sharepoint.sidebar.favorites.IFavorite;Lcom.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;Lorg.eclipse.swt.widgets.Shell;Lcom.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider;ZLcom.daltedor.sharepoint.sidebar.dialogs.SharePointSearchPathDialog$LocationPickerController;)V")]
		internal class CreateResultAction : java.lang.Object, com.daltedor.common.RunnableWithArgument
		{
			internal SharePointSearchPathDialog _dialog;

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 157 })]
			internal CreateResultAction(SharePointSearchPathDialog spspd)
				: base()
			{
				_dialog = spspd;
			}

			[LineNumberTable(158)]
			public virtual void run(object refreshArgs)
			{
			}
		}

		// Registered in the constructor so that any action the controller reports as selected
		// clears the hint text at the bottom.
		[EnclosingMethod(null, "<init>", "(Lcom.daltedor.sharepoint.sidebar.favorites.IFavorite;Lcom.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;Lorg.eclipse.swt.widgets.Shell;Lcom.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider;ZLcom.daltedor.sharepoint.sidebar.dialogs.SharePointSearchPathDialog$LocationPickerController;)V")]
		internal class BottomHintResetListener : java.lang.Object, SharePointSearchPathDialog.IActionSelectedListener
		{
			internal SharePointSearchPathDialog _dialog;

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 158 })]
			internal BottomHintResetListener(SharePointSearchPathDialog spspd)
				: base()
			{
				_dialog = spspd;
			}

			[LineNumberTable(160)]
			public virtual void onActionChanged(object item)
			{
				_dialog.setBottomHint("");
			}
		}

		// Run later through asyncExec, so the hook sees the dialog after open() has started its
		// own work.
		[EnclosingMethod(null, "open", "()I")]
		internal class DialogOpenHookRunnable : java.lang.Object, java.lang.Runnable
		{
			internal SharePointSearchPathDialog _dialog;

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 192 })]
			internal DialogOpenHookRunnable(SharePointSearchPathDialog spspd)
				: base()
			{
				_dialog = spspd;
			}

			[LineNumberTable(194)]
			public virtual void run()
			{
				SharePointSearchPathDialog._hook.onDialogOpen(_dialog);
			}
		}

		// Queued through asyncExec so focus moves to the explorer's border composite after the
		// dialog is built. The disposal check covers a dialog closed before the runnable runs.
		[EnclosingMethod(null, "createDialogArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;")]
		internal class FocusCompositeRunnable : java.lang.Object, java.lang.Runnable
		{
			internal SharePointSearchPathDialog _dialog;

			[Modifiers(Modifiers.Private)]
			private org.eclipse.swt.widgets.Composite _composite;

			[LineNumberTable(new byte[] { 159, 142, 98, 239, 160, 242 })]
			internal FocusCompositeRunnable(SharePointSearchPathDialog spspd, org.eclipse.swt.widgets.Composite c)
				: base()
			{
				_dialog = spspd;
				_composite = c;
			}

			[LineNumberTable(244)]
			public virtual void run()
			{
				if (!((org.eclipse.swt.widgets.Widget)_composite).isDisposed())
				{
					_composite.setFocus();
				}
			}
		}

		// Copies the checkbox state into _saveAsDefault on mouse release and then lets the base
		// adapter handle the event.
		[EnclosingMethod(null, "createDialogArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;")]
		internal class SaveAsDefaultMouseListener : org.eclipse.swt.events.MouseAdapter
		{
			internal SharePointSearchPathDialog _dialog;

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 161, 15 })]
			internal SaveAsDefaultMouseListener(SharePointSearchPathDialog spspd)
				: base()
			{
				_dialog = spspd;
			}

			[LineNumberTable(new byte[] { 159, 74, 130, 124, 106 })]
			public override void mouseUp(org.eclipse.swt.events.MouseEvent e)
			{
				_dialog._saveAsDefault = _dialog._saveAsDefaultButton.getSelection();
				base.mouseUp(e);
			}
		}

		// The menu manager removes all items each time it is shown, so this listener rebuilds the
		// menu from the controller's actions for the first selected element. Elements that are not
		// ViewItems get an empty menu.
		[EnclosingMethod(null, "addMenuActions", "()V")]
		internal class ContextMenuListener : java.lang.Object, org.eclipse.jface.action.IMenuListener
		{
			internal SharePointSearchPathDialog _dialog;

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 161, 52 })]
			internal ContextMenuListener(SharePointSearchPathDialog spspd)
				: base()
			{
				_dialog = spspd;
			}

			[LineNumberTable(new byte[] { 159, 64, 98, 124, 136, 105, 127, 7, 41, 140 })]
			public virtual void menuAboutToShow(org.eclipse.jface.action.IMenuManager manager)
			{
				org.eclipse.jface.viewers.TreeSelection treeSelection = (org.eclipse.jface.viewers.TreeSelection)(object)((org.eclipse.jface.viewers.AbstractTreeViewer)_dialog._explorer.getViewer()).getSelection();
				object firstElement = ((org.eclipse.jface.viewers.StructuredSelection)treeSelection).getFirstElement();
				if (firstElement is com.daltedor.sharepoint.view.ViewItem)
				{
					com.daltedor.sharepoint.view.ViewItem item = (com.daltedor.sharepoint.view.ViewItem)firstElement;
					org.eclipse.jface.action.Action[] menuActions = SharePointSearchPathDialog.accessController(_dialog).getMenuActions(item);
					org.eclipse.jface.action.Action[] array = menuActions;
					int num = array.Length;
					for (int i = 0; i < num; i++)
					{
						org.eclipse.jface.action.Action mi = array[i];
						manager.add((org.eclipse.jface.action.IAction)mi);
					}
				}
			}
		}

		// Cancels the context menu when the right-click does not land on a tree item.
		[EnclosingMethod(null, "addMenuActions", "()V")]
		internal class MenuDetectListener : java.lang.Object, org.eclipse.swt.widgets.Listener
		{
			internal SharePointSearchPathDialog _dialog;

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 161, 67 })]
			internal MenuDetectListener(SharePointSearchPathDialog spspd)
				: base()
			{
				_dialog = spspd;
			}

			[LineNumberTable(new byte[] { 159, 61, 130, 119, 104, 123, 105, 132, 136 })]
			public virtual void handleEvent(org.eclipse.swt.widgets.Event @event)
			{
				org.eclipse.swt.widgets.Tree tree = _dialog._explorer.getViewer().getTree();
				org.eclipse.swt.widgets.Display display = ((org.eclipse.swt.widgets.Widget)tree).getDisplay();
				// MenuDetect events carry display coordinates; mapping from a null control
				// converts them into tree coordinates before the hit test.
				org.eclipse.swt.graphics.Point point = display.map((org.eclipse.swt.widgets.Control)null, (org.eclipse.swt.widgets.Control)tree, new org.eclipse.swt.graphics.Point(@event.x, @event.y));
				org.eclipse.swt.widgets.TreeItem item = tree.getItem(point);
				if (item == null)
				{
					@event.doit = false;
				}
			}
		}

		// Registered in createTop. Any action the controller reports as selected becomes the new
		// dialog context, resetting the tree input, breadcrumbs and search scopes.
		[EnclosingMethod(null, "createTop", "(Lorg.eclipse.swt.widgets.Composite;)V")]
		internal class DialogContextListener : java.lang.Object, SharePointSearchPathDialog.IActionSelectedListener
		{
			internal SharePointSearchPathDialog _dialog;

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 161, 101 })]
			internal DialogContextListener(SharePointSearchPathDialog spspd)
				: base()
			{
				_dialog = spspd;
			}

			[LineNumberTable(359)]
			public virtual void onActionChanged(object item)
			{
				SharePointSearchPathDialog.accessSetDialogContext(_dialog, item);
			}
		}

		// A folder offers creation unless its properties mark "folder.NoFolderCreation" as true.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasNewFolderOption(com.daltedor.contentlibrary.Folder folder)
		{
			return !((com.daltedor.utils.IPropertiesBase)folder).isTrue("folder.NoFolderCreation");
		}

		internal partial class PathCreateFolder : com.daltedor.sharepoint.sidebar.operations.CreateFolderOperation
		{
			/// <summary>
			/// The parent under which the new folder is expected to show; onUISuccess clears the
			/// provider's child cache for it and expands it.
			/// </summary>
			private com.daltedor.sharepoint.view.ViewItem _folderParentItem;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SharePointSearchPathDialog _dialog;

			/// <summary>
			/// Returns a fresh operation bound to the same dialog.
			/// </summary>
			[LineNumberTable(596)]
			protected internal override com.daltedor.sharepoint.sidebar.operations.CreateFolderOperation recreate()
			{
				return new SharePointSearchPathDialog.PathCreateFolder(_dialog);
			}

			/// <summary>
			/// On success the new folder becomes the initial site and URL, so auto-selection steers
			/// to it. The cached children of its parent are cleared, the new item is added under
			/// the selected item in the viewer, and the parent is expanded.
			/// </summary>
			[LineNumberTable(new byte[] { 158, 249, 162, 103, 108, 124, 119, 119, 127, 19, 159, 0 })]
			protected internal override void onUISuccess()
			{
				base.onUISuccess();
				if ((object)_newFolder != null)
				{
					SharePointSearchPathDialog.accessSetInitialSite(_dialog, ((com.daltedor.contentlibrary.ContentNode)((com.daltedor.contentlibrary.ContentNode)_newFolder).getSite()).getUrl());
					SharePointSearchPathDialog.accessSetInitialUrl(_dialog, ((com.daltedor.contentlibrary.ContentNode)_newFolder).getUrl());
					_dialog._providerField.clearDeferredChildrenCache(_folderParentItem);
					((org.eclipse.jface.viewers.AbstractTreeViewer)_dialog._explorer.getViewer()).add((object)SharePointSearchPathDialog.accessSelectedItem(_dialog), (object)_folderParentItem.createViewItem((com.daltedor.contentlibrary.ContentNode)_newFolder));
					((org.eclipse.jface.viewers.AbstractTreeViewer)_dialog._explorer.getViewer()).setExpandedState((object)_folderParentItem, true);
				}
			}

			[LineNumberTable(new byte[] { 158, 246, 130, 110, 159, 19, 105 })]
			[Throws(new string[] { "java.lang.Throwable" })]
			protected internal override void run()
			{
				// Search results are lightweight container items; the target is rebuilt from its
				// URL as a real content node before the base operation creates the folder inside
				// it.
				if (com.daltedor.sharepoint.view.ViewItem.isSearchViewItemContainer(_target))
				{
					_target = com.daltedor.sharepoint.view.ViewItem.createViewItem(SiteHelper.createContentNodeFromUrl(_target.getConfiguration(), _target.getFullUrl()), _target.getConfiguration());
				}
				base.run();
			}

			/// <summary>
			/// Returning null means no operation is chained after the folder is created.
			/// </summary>
			[LineNumberTable(616)]
			protected internal override com.daltedor.common.OperationBase onGetNextOperation()
			{
				return null;
			}
		}

		// Callback the controller uses to report that one of its actions was selected; the dialog
		// registers two of them, one clearing the hint and one switching the context.
		public interface IActionSelectedListener
		{
			void onActionChanged(object obj);
		}

		// Contract for the caller-supplied object that customizes the picker. It receives the
		// search-result and create-result callbacks and approves OK through okPressed.
		[Implements(new string[] { "com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase$IActionsProvider" })]
		public interface LocationPickerController : com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase.IActionsProvider
		{
			com.daltedor.sharepoint.sidebar.toolkit.SearchScope[] getScopes();

			[Signature("(Lcom/daltedor/common/RunnableWithArgument<Lcom/daltedor/sharepoint/view/ViewItem;>;)V")]
			void setSearchResultsAction(com.daltedor.common.RunnableWithArgument rwa);

			[Signature("(Lcom/daltedor/common/RunnableWithArgument<Ljava/lang/Object;>;)V")]
			void setCreateResultAction(com.daltedor.common.RunnableWithArgument rwa);

			bool showAddSiteButton();

			void setShell(org.eclipse.swt.widgets.Shell s);

			// Consulted before the dialog's own URL-prefix rule; returning true forces expansion
			// of the item even when its URL is not a prefix of the initial URL.
			bool shouldAutoExpand(object obj, com.daltedor.sharepoint.view.BaseViewItem bvi, string str);

			bool shouldAutoSelect(com.daltedor.sharepoint.view.BaseViewItem bvi, string str);

			org.eclipse.jface.viewers.ViewerSorter getSorter();

			// createDialogArea calls this with null to decide whether a context menu is installed
			// at all, so implementations must accept a null item.
			org.eclipse.jface.action.Action[] getMenuActions(com.daltedor.sharepoint.view.BaseViewItem bvi);

			// Returning false vetoes OK: the dialog stays open and the selection is not rebuilt.
			bool okPressed(com.daltedor.sharepoint.view.BaseViewItem bvi);

			string getBottomHintText();

			void addActionSelectionListener(SharePointSearchPathDialog.IActionSelectedListener spspdiasl);

			void setInitialLocation(com.daltedor.sharepoint.sidebar.favorites.IFavorite @if);

			com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration getCurrentSiteConfig();
		}

		// Static accessors that the nested listener and operation classes use to reach the
		// dialog's private fields and methods.
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static LocationPickerController accessController(SharePointSearchPathDialog spspd)
		{
			return spspd._controller;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static com.daltedor.sharepoint.sidebar.controls.NavigationSearchControl accessSearchControl(SharePointSearchPathDialog spspd)
		{
			return spspd._searchControl;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static void accessSetInitialSite(SharePointSearchPathDialog spspd, string str)
		{
			spspd._initialSite = str;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static com.daltedor.sharepoint.view.ViewItem accessSelectedItem(SharePointSearchPathDialog spspd)
		{
			return spspd._selectedItem;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static void accessSetInitialUrl(SharePointSearchPathDialog spspd, string str)
		{
			spspd._initialUrl = str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static void accessSetDialogContext(SharePointSearchPathDialog spspd, object obj)
		{
			spspd.setDialogContext(obj);
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static org.eclipse.swt.widgets.Label accessNewFolderLabel(SharePointSearchPathDialog spspd)
		{
			return spspd._newFolderLabel;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static com.daltedor.common.FabricImages accessNewFolderImg(SharePointSearchPathDialog spspd)
		{
			return spspd._newFolderImg;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static void accessCreateNewFolder(SharePointSearchPathDialog spspd)
		{
			spspd.createNewFolder();
		}

		// The initial URL and site are taken from path only when its full URL is not null;
		// otherwise both stay null and auto-navigation never starts. The provider receives the
		// initial site and configuration before any tree exists. The controller then gets the
		// search, create and hint-reset callbacks and the initial location.
		[LineNumberTable(new byte[] { 159, 105, 162, 66, 109, 130, 107, 106, 168, 168, 113, 168, 109, 173, 105, 104, 136, 104, 144, 144, 152, 119, 112, 70, 123, 112, 109, 109, 107, 130, 107, 111, 113, 242, 71, 110, 117, 112, 107, 141, 104, 171, 104, 104, 131, 108, 118, 138, 104, 197, 199, 7, 255, 0, 11, 41, 171, 104, 169, 255, 0, 23 })]
		public SharePointSearchPathDialog(com.daltedor.sharepoint.sidebar.favorites.IFavorite path, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration initialConfig, org.eclipse.swt.widgets.Shell shell, com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider provider, bool showSave, LocationPickerController controller)
			: base(shell)
		{
			_newFolderImg = com.daltedor.common.FabricImages.__n3f64397b9d9ea0c7df6870c2;
			_searchMode = false;
			_initialPath = path;
			if (_initialPath != null && _initialPath.getFullUrl() != null)
			{
				_initialUrl = _initialPath.getFullUrl();
				_initialSite = _initialPath.getSiteUrl();
			}
			_providerField = provider;
			_providerField.setInitialSiteUrl(_initialSite, initialConfig);
			_showSaveAsDefault = showSave;
			_listeners = new com.daltedor.common.patterns.ListenerContainer(ikvm.@internal.ClassLiteral<DialogClosedListener>.Value);
			_controller = controller;
			_controller.setSearchResultsAction(new SearchResultsAction(this));
			_controller.setCreateResultAction(new CreateResultAction(this));
			_controller.addActionSelectionListener(new BottomHintResetListener(this));
			_controller.setInitialLocation(path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string getCaptionText()
		{
			// The product name in the title depends on whether the SupportMicrosoftTeams
			// configuration element is true.
			return com.daltedor.common.JTextUtil.format(DialogMessages.SharePointPathDialogTitle, new object[] { ((com.daltedor.configurations.BaseConfigurationElement)com.daltedor.configurations.Office365Configuration.SupportMicrosoftTeams).isTrue() ? SideBarMessages.MSProductName : SideBarMessages.MSProductNameEnt });
		}

		[LineNumberTable(new byte[] { 159, 101, 130, 100, 39, 135, 100, 39, 135 })]
		protected internal override void createButtonsForButtonBar(org.eclipse.swt.widgets.Composite parent)
		{
			createButton(parent, org.eclipse.jface.dialogs.IDialogConstants.OK_ID, org.eclipse.jface.dialogs.IDialogConstants.OK_LABEL, false);
			createButton(parent, org.eclipse.jface.dialogs.IDialogConstants.CANCEL_ID, org.eclipse.jface.dialogs.IDialogConstants.CANCEL_LABEL, false);
		}

		[LineNumberTable(453)]
		public virtual com.daltedor.sharepoint.sidebar.controls.NavigationSearchControl getSearchControl()
		{
			return _searchControl;
		}

		[LineNumberTable(new byte[] { 159, 93, 130, 103, 232, 38, 110, 103, 104, 140 })]
		public virtual string getBottomHint()
		{
			return (_lblBottomHint != null) ? _lblBottomHint.getText() : null;
		}

		// openHelper runs before anything else. The hook call is queued rather than made directly
		// because base.open() blocks until the dialog closes.
		[LineNumberTable(new byte[] { 159, 95, 162, 103, 104, 140 })]
		public override int open()
		{
			com.daltedor.common.JUIUtil.openHelper(this);
			if (_hook != null)
			{
				com.daltedor.common.JUIUtil.asyncExec(new DialogOpenHookRunnable(this));
			}
			return base.open();
		}

		protected internal override bool isResizable()
		{
			return true;
		}

		// The minimum size is 550 by 550 after DPI scaling through JUIUtil.scale. The provider
		// receives the shell so it can parent its own UI.
		[LineNumberTable(new byte[] { 159, 91, 98, 104, 109, 123, 111 })]
		protected internal override void configureShell(org.eclipse.swt.widgets.Shell newShell)
		{
			base.configureShell(newShell);
			((org.eclipse.swt.widgets.Decorations)newShell).setText(getCaptionText());
			newShell.setMinimumSize(com.daltedor.common.JUIUtil.scale(550), com.daltedor.common.JUIUtil.scale(550));
			_providerField.setShell(newShell);
		}

		// Ignores the requested style and always passes the fixed value 65648 to the base class.
		[LineNumberTable(new byte[] { 159, 89, 98, 110 })]
		protected internal override void setShellStyle(int newShellStyle)
		{
			base.setShellStyle(65648);
		}

		// Builds the dialog area from top to bottom: the search and new-folder row, the bordered
		// explorer tree, the optional save-as-default checkbox and the hint label. The initial
		// context is set last, because setDialogContext needs both _explorer and _searchControl to
		// exist.
		[LineNumberTable(new byte[] { 159, 19, 98, 110, 103, 104, 109, 110, 110, 110, 99, 99, 104, 109, 104, 104, 133, 104, 144, 152, 110, 117, 127, 111, 113, 242, 71, 110, 117, 110, 105, 127, 3, 112, 117 })]
		protected internal override org.eclipse.swt.widgets.Control createDialogArea(org.eclipse.swt.widgets.Composite parent)
		{
			org.eclipse.swt.widgets.Composite composite = (org.eclipse.swt.widgets.Composite)base.createDialogArea(parent);
			org.eclipse.swt.layout.GridLayout layout = new org.eclipse.swt.layout.GridLayout();
			layout.numColumns = 1;
			layout.marginTop = com.daltedor.common.JUIUtil.scale(7);
			layout.marginLeft = com.daltedor.common.JUIUtil.scale(10);
			layout.marginRight = com.daltedor.common.JUIUtil.scale(10);
			layout.verticalSpacing = com.daltedor.common.JUIUtil.scale(10);
			composite.setLayout(layout);
			createTop(composite);
			org.eclipse.swt.widgets.Composite composite2 = new org.eclipse.swt.widgets.Composite(composite, org.eclipse.swt.SWT.BORDER);
			// The focus call is queued at this point, before the explorer is created inside
			// composite2; it runs once the event loop processes it.
			com.daltedor.common.JUIUtil.asyncExec(new FocusCompositeRunnable(this, composite2));
			org.eclipse.swt.layout.GridLayout layout2 = new org.eclipse.swt.layout.GridLayout(1, false);
			layout2.marginWidth = 0;
			layout2.marginHeight = 0;
			composite2.setLayout(layout2);
			((org.eclipse.swt.widgets.Control)composite2).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true));
			_explorer = new com.daltedor.sharepoint.sidebar.controls.SharepointFolderExplorer(composite2, _providerField);
			if (_controller.getSorter() != null)
			{
				((org.eclipse.jface.viewers.StructuredViewer)_explorer.getViewer()).setSorter(_controller.getSorter());
			}
			// The context menu is installed only if the controller returns actions for a null
			// item; otherwise right-clicks on the tree show no menu.
			if (_controller.getMenuActions(null) != null)
			{
				addMenuActions();
			}
			_explorer.addListener(this);
			org.eclipse.swt.layout.GridData gridData = new org.eclipse.swt.layout.GridData();
			gridData.grabExcessVerticalSpace = true;
			gridData.grabExcessHorizontalSpace = true;
			gridData.horizontalAlignment = SWT.FILL;
			gridData.verticalAlignment = SWT.FILL;
			((org.eclipse.swt.widgets.Control)_explorer).setLayoutData(gridData);
			// The checkbox is skipped in embedded windows even when it was requested, and
			// _saveAsDefaultButton then stays null.
			if (_showSaveAsDefault && !com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
			{
				_saveAsDefaultButton = new org.eclipse.swt.widgets.Button(composite, org.eclipse.swt.SWT.CHECK);
				_saveAsDefaultButton.setText(DialogMessages.SharePointPathDialogSaveAsDefault);
				((org.eclipse.swt.widgets.Control)_saveAsDefaultButton).addMouseListener(new SaveAsDefaultMouseListener(this));
			}
			_lblBottomHint = new org.eclipse.swt.widgets.Label(composite, org.eclipse.swt.SWT.NONE);
			((org.eclipse.swt.widgets.Control)_lblBottomHint).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, false));
			// The controller's hint text is shown first; itemPopulated later replaces it with a
			// count followed by the same text when a query site is populated.
			string bottomHintText = _controller.getBottomHintText();
			setBottomHint(bottomHintText);
			org.eclipse.swt.graphics.Color hintColor = new org.eclipse.swt.graphics.Color((org.eclipse.swt.graphics.Device)((org.eclipse.swt.widgets.Widget)_lblBottomHint).getDisplay(), 70, 70, 70);
			((org.eclipse.swt.widgets.Control)_lblBottomHint).setForeground(hintColor);
			// The hint color and the label are passed to ensureDisposed together.
			com.daltedor.common.JUIUtil.ensureDisposed(_lblBottomHint, hintColor);
			// The provider's initial root location wins; without one, the controller's current
			// site configuration becomes the context.
			object initialRootLocation = _providerField.getInitialRootLocation(false, false);
			setDialogContext((initialRootLocation != null) ? initialRootLocation : getInitialConfig());
			return composite;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void createBoldLabel(org.eclipse.swt.widgets.Composite parent, string text)
		{
			org.eclipse.swt.widgets.Label label = (org.eclipse.swt.widgets.Label)(object)com.daltedor.common.JUIUtil.setBoldFont((org.eclipse.swt.widgets.Control)new org.eclipse.swt.widgets.Label(parent, org.eclipse.swt.SWT.NONE));
			label.setText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override org.eclipse.swt.widgets.Control createContents(org.eclipse.swt.widgets.Composite parent)
		{
			// OK, which has id 0, starts disabled; itemSelected enables it only when the provider
			// accepts the single selected item as a destination.
			org.eclipse.swt.widgets.Control contents = base.createContents(parent);
			((org.eclipse.swt.widgets.Control)getButton(0)).setEnabled(false);
			return contents;
		}

		// Builds the top row as a two-column container: the search and breadcrumb control on the
		// left and, only when BrandingProvider.ewj is false, the new-folder label on the right.
		[LineNumberTable(new byte[] { 159, 34, 98, 108, 100, 104, 162, 114, 107, 110, 104, 169, 104, 105, 107, 173, 104, 104, 123, 111, 130, 104, 108, 171, 104, 106, 135, 104, 109, 104, 218, 136, 122, 114, 111 })]
		protected internal virtual void createTop(org.eclipse.swt.widgets.Composite composite)
		{
			// The controller gets the shell before the search control is created with it as the
			// breadcrumb override provider.
			_controller.setShell(getShell());
			com.daltedor.common.controls.TightContainer tightContainer = new com.daltedor.common.controls.TightContainer(composite, org.eclipse.swt.SWT.NONE, 2, false, 0, 0);
			tightContainer.setHorizontalSpacing(5);
			com.daltedor.common.controls.TightContainer tightContainer2 = (com.daltedor.common.controls.TightContainer)(object)tightContainer;
			((org.eclipse.swt.widgets.Control)tightContainer2).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, false));
			com.daltedor.common.controls.TightContainer tightContainer3 = new com.daltedor.common.controls.TightContainer((org.eclipse.swt.widgets.Composite)tightContainer, org.eclipse.swt.SWT.NONE, 1, false, 1, 1, com.daltedor.common.JUIUtil.scale(3) + 1, 1);
			((org.eclipse.swt.widgets.Control)tightContainer3).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, false));
			((org.eclipse.swt.widgets.Control)tightContainer3).setBackground(com.daltedor.common.JUIUtil.getAppBackground());
			_searchControl = new com.daltedor.sharepoint.sidebar.controls.NavigationSearchControl(SideBarViewPart.getActiveSideBarViewPart(), null, (org.eclipse.swt.widgets.Composite)tightContainer3, true, 0);
			_searchControl.removeHomeCrumb();
			_searchControl.getBreadcrumbs().getControl().setOverrideProvider(_controller);
			_searchControl.updateDocNavigationControl(getInitialConfig());
			// A second action-selection listener; together with the one added in the constructor,
			// a selected action both clears the hint and changes the dialog context.
			_controller.addActionSelectionListener(new DialogContextListener(this));
			((org.eclipse.swt.widgets.Control)_searchControl).setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, false));
			_searchControl.setSearchScopes(_controller.getScopes(), 0);
			// Search mode is turned on here, but setDialogContext at the end of createDialogArea
			// turns it off again.
			_searchControl.setSearchMode(true);
			if (com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.ewj.isFalse(new object[0]))
			{
				addNewFolderButton(tightContainer2);
			}
		}

		// Uses the pop-up menu manager with remove-all-when-shown, so ContextMenuListener fills
		// the menu anew on every display. A MenuDetect listener suppresses the menu over empty
		// tree space.
		[LineNumberTable(new byte[] { 159, 65, 162, 108, 104, 237, 77, 159, 13, 255, 1, 75 })]
		private void addMenuActions()
		{
			org.eclipse.jface.action.MenuManager menuManager = new org.eclipse.jface.action.MenuManager("#PopupMenu");
			menuManager.setRemoveAllWhenShown(true);
			menuManager.addMenuListener(new ContextMenuListener(this));
			((org.eclipse.swt.widgets.Control)_explorer.getViewer().getTree()).setMenu(menuManager.createContextMenu((org.eclipse.swt.widgets.Control)_explorer.getViewer().getTree()));
			((org.eclipse.swt.widgets.Widget)_explorer.getViewer().getTree()).addListener(org.eclipse.swt.SWT.MenuDetect, new MenuDetectListener(this));
		}

		[LineNumberTable(302)]
		private com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration getInitialConfig()
		{
			return _controller.getCurrentSiteConfig();
		}

		// Switching context replaces the tree input, updates the breadcrumbs, resets the scopes
		// and leaves search mode. The scope index is -1 when the controller has no scopes and 0
		// otherwise.
		[LineNumberTable(new byte[] { 159, 70, 130, 127, 1, 114, 109, 110, 144, 120, 111 })]
		private void setDialogContext(object context)
		{
			Log.fine(new java.lang.StringBuilder().append("New Context selected ").append(context).toString());
			((org.eclipse.jface.viewers.StructuredViewer)_explorer.getViewer()).setInput(context);
			_searchControl.updateDocNavigationControl(context);
			if (_controller.getScopes() == null)
			{
				_searchControl.setSearchScopes(null, -1);
			}
			else
			{
				_searchControl.setSearchScopes(_controller.getScopes(), 0);
			}
			_searchControl.setSearchMode(false);
		}

		// The label starts with the disabled icon until a selection that allows folder creation
		// enables it.
		[LineNumberTable(new byte[] { 159, 50, 130, 110, 104, 113, 117, 244, 84 })]
		private void addNewFolderButton(org.eclipse.swt.widgets.Composite top)
		{
			_newFolderLabel = new org.eclipse.swt.widgets.Label(top, org.eclipse.swt.SWT.SHADOW_OUT);
			setNewFolderIconEnabled(false);
			((org.eclipse.swt.widgets.Control)_newFolderLabel).setToolTipText(SideBarMessages.SitesNewFolder);
			((org.eclipse.swt.widgets.Control)_newFolderLabel).setLayoutData(new org.eclipse.swt.layout.GridData(org.eclipse.swt.layout.GridData.END, org.eclipse.swt.layout.GridData.CENTER, false, false));
			((org.eclipse.swt.widgets.Control)_newFolderLabel).addMouseListener(new NewFolderMouseListener(this));
		}

		// Has no effect when the label was never created, that is when ewj is true.
		[LineNumberTable(new byte[] { 159, 87, 161, 67, 105, 127, 1 })]
		private void setNewFolderIconEnabled(bool enable)
		{
			if (_newFolderLabel != null)
			{
				_newFolderLabel.setImage(_newFolderImg.getImage(-1, com.daltedor.common.ImgType.General, enable));
			}
		}

		// Does nothing while _path is null. Otherwise it shows the breadcrumb path, puts the
		// breadcrumb, a blank line and the full URL in the tooltip, and a null item clears both.
		[LineNumberTable(new byte[] { 159, 39, 98, 108, 100, 147, 121, 127, 48, 142 })]
		private void updatePath(com.daltedor.sharepoint.view.ViewItem item)
		{
			if (_path != null)
			{
				_path.setText((item != null) ? com.daltedor.sharepoint.sidebar.favorites.Favorite.computeBreadCrumb(com.daltedor.sharepoint.sidebar.model.NavigationContent.getBreadCrumbs(null, item), false) : "");
				((org.eclipse.swt.widgets.Control)_path).setToolTipText((item != null) ? (_path.getText() + com.daltedor.common.JTextUtil.NewLine + com.daltedor.common.JTextUtil.NewLine + item.getFullUrl()) : "");
				_path.selectAll();
			}
		}

		// Lets the controller veto first. A search container item is rebuilt from its URL as a
		// real content node, and the favorite is made again, while the wait cursor shows. Only
		// then is the dialog closed through base.okPressed.
		[LineNumberTable(new byte[] { 159, 120, 49, 110, 32, 70, 157, 102, 174, 120, 109, 110, 144, 120, 111, 132, 129, 219, 69, 168, 109, 103, 135, 210, 55, 168, 112, 122, 114, 120, 149, 113, 104, 136, 218, 114, 120, 234, 51, 235, 81, 118, 101 })]
		protected internal override void okPressed()
		{
			Log.fine(new java.lang.StringBuilder().append("Ok pressed for : ").append(_selectedItem).toString());
			if (_controller.okPressed(_selectedItem))
			{
				// Items that are not search containers go straight to base.okPressed without being
				// rebuilt.
				if (_selectedItem.isTrue("searchnode.IsContainer"))
				{
					try
					{
						((org.eclipse.swt.widgets.Control)getShell()).setCursor(Constants.WAIT_CURSOR);
						_selectedItem = com.daltedor.sharepoint.view.ViewItem.createViewItem(SiteHelper.createContentNodeFromUrl(_selectedItem.getConfiguration(), _selectedItem.getFullUrl()), _selectedItem.getConfiguration());
						_favorite = com.daltedor.sharepoint.sidebar.favorites.Favorite.create(_selectedItem);
					}
					catch (System.Exception ex)
					{
						// On failure an error box names the item and the exception message. The
						// cursor is reset in finally even if the box throws, and the return keeps
						// the dialog open.
						try
						{
							com.daltedor.common.JUIUtil.openErrorMessageBox(SideBarMessages.FailedSelectingLocationTitle, com.daltedor.common.JTextUtil.format(SideBarMessages.FailedSelectingLocationMessage, new object[] { _selectedItem.getName(), java.lang.Throwable.instancehelper_getMessage(ex) }), getShell());
						}
						finally
						{
							((org.eclipse.swt.widgets.Control)getShell()).setCursor(null);
						}
						return;
					}
					((org.eclipse.swt.widgets.Control)getShell()).setCursor(null);
				}
				base.okPressed();
			}
		}

		// True when the controller asks for it, or when the item's full URL and the initial URL
		// match case-insensitively after both pass through decodeUrl. For example, ".../Docs" and
		// ".../docs" match.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool shouldAutoSelect(object parent, com.daltedor.sharepoint.view.ViewItem item)
		{
			if (!_controller.shouldAutoSelect(item, _initialUrl) && !java.lang.String.instancehelper_equalsIgnoreCase(com.daltedor.common.JFileUtil.decodeUrl(item.getFullUrl()), com.daltedor.common.JFileUtil.decodeUrl(_initialUrl)))
			{
				return false;
			}
			return true;
		}

		// True when the controller asks for it, or when a non-null initial URL starts with the
		// item's URL, both decoded. For example, an initial URL ".../site/lib/folder" expands the
		// item ".../site/lib".
		[LineNumberTable(new byte[] { 159, 5, 130, 58, 63, 10 })]
		protected internal virtual bool shouldAutoExpand(object parent, com.daltedor.sharepoint.view.ViewItem item)
		{
			if (!_controller.shouldAutoExpand(parent, item, _initialUrl) && ((_initialUrl == null) || !com.daltedor.utils.WebHelpers.urlStartsWith(com.daltedor.common.JFileUtil.decodeUrl(_initialUrl), com.daltedor.common.JFileUtil.decodeUrl(item.getFullUrl()))))
			{
				return false;
			}
			return true;
		}

		// Casts the container's publisher to DialogClosedListener and calls dialogClosed, reaching
		// the listeners added through addOnClosedListener.
		[LineNumberTable(new byte[] { 159, 1, 130, 61 })]
		internal virtual void fireClosedListener()
		{
			((DialogClosedListener)_listeners.getPublisher()).dialogClosed(this);
		}

		[LineNumberTable(469)]
		public virtual com.daltedor.sharepoint.view.ViewItem getSelectedItem()
		{
			return _selectedItem;
		}

		// Starts a folder-creation operation bound to this dialog; what happens after success is
		// defined in PathCreateFolder.onUISuccess.
		[LineNumberTable(new byte[] { 158, 252, 130, 109 })]
		private void createNewFolder()
		{
			new PathCreateFolder(this).start();
		}

		// When BrandingProvider.ewj is true the path is the favorite's breadcrumb text; otherwise
		// it is the item's full URL.
		[LineNumberTable(new byte[] { 159, 12, 99, 122, 122, 119, 127, 19, 255, 1, 69, 109, 235, 59, 98, 191, 30, 109, 36, 103, 110 })]
		protected internal virtual string getPath(com.daltedor.sharepoint.view.ViewItem item)
		{
			return com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.ewj.isTrue(new object[0]) ? com.daltedor.sharepoint.sidebar.favorites.Favorite.create(item).getBreadCrumbs() : item.getFullUrl();
		}

		public virtual void keyPressed(com.daltedor.sharepoint.view.ViewItem[] items, org.eclipse.swt.events.KeyEvent e)
		{
		}

		public virtual void itemOpenRequested(com.daltedor.sharepoint.view.BaseViewItem item)
		{
		}

		// Keeps the OK button, new-folder icon, path text and stored selection in step with the
		// explorer selection. Only a selection of exactly one ViewItem updates them.
		[Signature("(Ljava/util/Set<+Lcom/daltedor/sharepoint/view/BaseViewItem;>;)V")]
		[LineNumberTable(new byte[] { 159, 28, 98, 109, 110, 104, 106, 162, 114, 108, 104, 121, 104, 109, 104, 104, 121, 106, 105, 149 })]
		public virtual void itemSelected(java.util.Set selectedItems)
		{
			// Empty, null or multi-item selections disable OK and the new-folder icon and clear
			// the path; the previous _selectedItem and _favorite are kept.
			if (selectedItems == null || selectedItems.size() != 1)
			{
				((org.eclipse.swt.widgets.Control)getButton(0)).setEnabled(false);
				setNewFolderIconEnabled(false);
				updatePath(null);
			}
			else
			{
				com.daltedor.sharepoint.view.BaseViewItem baseViewItem = (com.daltedor.sharepoint.view.BaseViewItem)(object)selectedItems.iterator().next();
				// A single selection that is not a ViewItem changes nothing at all.
				if ((object)baseViewItem is com.daltedor.sharepoint.view.ViewItem)
				{
					com.daltedor.sharepoint.view.ViewItem viewItem = (com.daltedor.sharepoint.view.ViewItem)baseViewItem;
					((org.eclipse.swt.widgets.Control)getButton(0)).setEnabled(_providerField.isDestinationItem(viewItem));
					_selectedItem = viewItem;
					_favorite = com.daltedor.sharepoint.sidebar.favorites.Favorite.create(viewItem);
					updatePath(viewItem);
					com.daltedor.contentlibrary.ContentNode contentNode = viewItem.getContentNode();
					// Sites, calendar libraries and documents never allow a new folder; folders
					// follow hasNewFolderOption. Any other node type leaves the icon as it was.
					if ((object)contentNode is com.daltedor.contentlibrary.ContentSite || (object)contentNode is com.daltedor.contentlibrary.CalendarLibrary || (object)contentNode is com.daltedor.contentlibrary.Document)
					{
						setNewFolderIconEnabled(false);
					}
					else
					{
						if ((object)contentNode is com.daltedor.contentlibrary.Folder)
						{
							setNewFolderIconEnabled(hasNewFolderOption((com.daltedor.contentlibrary.Folder)(object)contentNode));
						}
					}
				}
			}
		}

		// Double-click acts only when OK is enabled, so it goes through the same destination check
		// and controller veto as the button.
		[Signature("(Ljava/util/Set<Lcom/daltedor/sharepoint/view/ViewItem;>;)V")]
		[LineNumberTable(new byte[] { 159, 33, 130, 110 })]
		public virtual void itemDoubleClicked(java.util.Set selectedItems)
		{
			if (((org.eclipse.swt.widgets.Control)getButton(0)).getEnabled())
			{
				okPressed();
			}
		}

		[LineNumberTable(487)]
		public virtual void columnSelected(com.daltedor.sharepoint.view.TableVisibleColumn col)
		{
		}

		[LineNumberTable(491)]
		public virtual com.daltedor.sharepoint.sidebar.favorites.IFavorite getSelectedPath()
		{
			return _favorite;
		}

		[LineNumberTable(496)]
		public virtual bool getSaveAsDefault()
		{
			return _saveAsDefault;
		}

		[LineNumberTable(new byte[] { 159, 18, 97, 67, 104 })]
		public virtual void showSaveAsDefault(bool save)
		{
			_showSaveAsDefault = save;
		}

		[LineNumberTable(new byte[] { 159, 17, 97, 68, 111, 103, 99 })]
		public virtual void refresh()
		{
			_explorer.refresh();
		}

		// Listeners are notified before base.close() so they run while the dialog still exists.
		[LineNumberTable(new byte[] { 159, 16, 162, 105, 106, 160 })]
		public override bool close()
		{
			fireClosedListener();
			return base.close();
		}

		[LineNumberTable(new byte[] { 159, 14, 98, 110 })]
		public virtual void addOnClosedListener(DialogClosedListener listener)
		{
			_listeners.addListener(listener);
		}

		// Called when the explorer has loaded children. It updates the result count for query
		// sites and then, while an initial site is set, walks toward the initial location one
		// level per population.
		[LineNumberTable(new byte[] { 159, 16, 162, 105, 127, 29, 109, 162, 105, 111, 103, 120, 117, 194, 114, 106, 134, 106, 108, 121, 105, 104, 131, 108, 118, 226, 51, 236, 82, 109, 109, 105, 144, 136, 104, 144, 104, 104, 131, 109, 144, 147, 100, 171, 103, 171, 168, 144, 112, 120, 103, 120 })]
		public virtual void itemPopulated(object parent, object[] childElements)
		{
			if (parent is com.daltedor.sharepoint.view.QuerySiteItem)
			{
				// For example, 12 children and hint text "items" give "12 items"; null children
				// give "0".
				setBottomHint((childElements != null) ? (childElements.Length + " " + _controller.getBottomHintText()) : "0");
			}
			// Without an initial site there is nothing to navigate to, so the method returns
			// before the explorer is re-enabled or focused.
			if (parent != childElements && (object)_initialSite == null)
			{
				return;
			}
			// At the configuration level the provider's initial root location is selected and
			// expanded, and the method returns. If there is no such location, it falls through to
			// enabling the explorer.
			if (parent is com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider)
			{
				object initialRootLocation = _providerField.getInitialRootLocation(false, false);
				if (initialRootLocation != null)
				{
					((org.eclipse.jface.viewers.StructuredViewer)_explorer.getViewer()).setSelection(new org.eclipse.jface.viewers.StructuredSelection(initialRootLocation), true);
					((org.eclipse.jface.viewers.AbstractTreeViewer)_explorer.getViewer()).setExpandedState(initialRootLocation, true);
					return;
				}
			}
			else
			{
				object[] array = childElements;
				object[] array2 = array;
				int num = array2.Length;
				for (int i = 0; i < num; i++)
				{
					object obj = array2[i];
					// Non-ViewItem children are skipped; the first child that matches decides the
					// outcome.
					if (!(obj is com.daltedor.sharepoint.view.ViewItem))
					{
						continue;
					}
					com.daltedor.sharepoint.view.ViewItem viewItem = (com.daltedor.sharepoint.view.ViewItem)obj;
					// An exact match is selected and shown in the path. _initialSite is cleared so
					// later populations stop navigating, and the loop ends so the explorer is
					// enabled.
					if (shouldAutoSelect(parent, viewItem))
					{
						((org.eclipse.jface.viewers.StructuredViewer)_explorer.getViewer()).setSelection(new org.eclipse.jface.viewers.StructuredSelection(viewItem), true);
						updatePath(viewItem);
						_initialSite = null;
						break;
					}
					// An ancestor of the initial URL is expanded, and the method returns without
					// enabling or focusing the explorer; navigation continues at the next
					// population.
					if (shouldAutoExpand(parent, viewItem))
					{
						((org.eclipse.jface.viewers.AbstractTreeViewer)_explorer.getViewer()).setExpandedState(viewItem, true);
						return;
					}
				}
			}
			((org.eclipse.swt.widgets.Control)_explorer).setEnabled(true);
			// Reached after an auto-selection, when no child matched, or at the configuration
			// level without a root location.
			_explorer.setFocus();
		}

		public virtual void menuAboutToShow(org.eclipse.jface.action.IMenuManager manager, com.daltedor.sharepoint.view.ViewItem[] selectedItems)
		{
		}

		public virtual void keyPressed(com.daltedor.sharepoint.view.BaseViewItem[] items, org.eclipse.swt.events.KeyEvent @event)
		{
		}

		public virtual void keyReleased(com.daltedor.sharepoint.view.BaseViewItem[] items, org.eclipse.swt.events.KeyEvent @event)
		{
		}

		// Exposes the dialog as a JFace Dialog to code that holds it only as an
		// ILocationPickerDialog.
		public virtual org.eclipse.jface.dialogs.Dialog getConcreteDialog()
		{
			return this;
		}

		// Explicit interface members that forward to the class's own methods.
		[LineNumberTable(116)]
		com.daltedor.sharepoint.view.BaseViewItem ILocationPickerDialog.getSelectedItem()
		{
			return getSelectedItem();
		}

		[LineNumberTable(120)]
		int ILocationPickerDialog.getReturnCode()
		{
			return getReturnCode();
		}

		[LineNumberTable(421)]
		void ILocationPickerDialog.create()
		{
			create();
		}
	}
}
