/*
 * Shows a modal dialog with a tree of favorites folders, so the user can pick the destination
 * folder for a set of items being moved. The tree starts at the single favorites root from the
 * configuration provider. Child folders that match one of the items being moved are left out,
 * which also hides everything below them. A selection listener copies the chosen folder into the
 * dialog's state and enables OK only while one is set. The caller reads the choice through
 * selectedFolder once the dialog closes.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using ikvm.@internal;
using java.util;
using java.util.logging;
using org.eclipse.jface.dialogs;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.views.markers;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class MoveFavoritesDialog : Dialog
	{
		private Button _ok;
		private Button _cancel;
		/// <summary>
		/// Created in createDialogArea. The nested listener and providers reach it through their
		/// _dialog reference.
		/// </summary>
		private TreeViewer _tree;
		private SideBarViewPart _sidebar;
		/// <summary>
		/// Null until a folder is selected in the tree. The OK button's enabled state follows this
		/// field.
		/// </summary>
		private ProvisionedFavoriteFolder _folder;
		/// <summary>
		/// Items being moved, as passed to the constructor. getChildren compares every child folder
		/// against these.
		/// </summary>
		private object[] _selectedItems;

		private static readonly Logger Log;
		private MnemonicsManager _mnemonicsManager;

		private static CallerID _callerId;

		/// <summary>
		/// Reads _ok, so it must only run after createButtonsForButtonBar has created the buttons.
		/// </summary>
		private void refreshButtons()
		{
			_ok.setEnabled(_folder != null);
		}

		static MoveFavoritesDialog()
		{
			// Runs the lazy getCallerId, so _callerId is set before any dialog instance exists.
			Log = Logger.getLogger(ClassLiteral<MoveFavoritesDialog>.Value.getName(), getCallerId());
		}

		public MoveFavoritesDialog(SideBarViewPart sidebar, object[] items)
			: base(sidebar.getDialogsShell())
		{
			_mnemonicsManager = new MnemonicsManager(Log);
			_sidebar = sidebar;
			_folder = null;
			_selectedItems = items;
		}

		protected internal override void configureShell(Shell newShell)
		{
			base.configureShell(newShell);
			newShell.setText(DialogMessages.SelectFavoritesFolderDialogTitle);
			newShell.setImage(null);
			// The 400 x 450 size goes through JUIUtil.scale before it is applied, and the shell is
			// then placed at a point from JUIUtil.getParentCenterPoint.
			newShell.setSize(JUIUtil.scale(400), JUIUtil.scale(450));
			newShell.setLocation(JUIUtil.getParentCenterPoint(newShell));
		}

		public virtual ProvisionedFavoriteFolder selectedFolder()
		{
			return _folder;
		}

		protected internal override void setShellStyle(int style)
		{
			// The style passed in is ignored, and the fixed value is always used instead.
			base.setShellStyle(67680);
		}

		protected internal override Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);
			GridLayout val = new GridLayout();
			val.numColumns = 1;
			val.marginWidth = JUIUtil.scale(10);
			val.marginTop = JUIUtil.scale(10);
			composite.setLayout(val);
			_tree = new TreeViewer(composite, SWT.SINGLE | SWT.BORDER | SWT.V_SCROLL);
			GridData val2 = new GridData();
			val2.horizontalAlignment = SWT.FILL;
			val2.verticalAlignment = SWT.FILL;
			val2.grabExcessHorizontalSpace = true;
			val2.grabExcessVerticalSpace = true;
			_tree.getTree().setLayoutData(val2);
			_tree.setContentProvider(new FavoriteFolderProvider(this));
			_tree.setLabelProvider(new FavoriteFolderLabelProvider(this));
			// The input object only gives the viewer something to hold, because getElements
			// ignores it and always returns the favorites root.
			_tree.setInput("root");
			_tree.getTree().addListener(SWT.Selection, new SelectionListener(this));
			// Expands the whole filtered tree, so every allowed destination can be seen without
			// clicking.
			_tree.expandAll();
			return composite;
		}

		protected internal override void createButtonsForButtonBar(Composite parent)
		{
			_ok = createButton(parent, IDialogConstants.OK_ID, _mnemonicsManager.assign(DialogMessages.NewFavoritesFolderDialogOK), true);
			_cancel = createButton(parent, IDialogConstants.CANCEL_ID, _mnemonicsManager.assign(DialogMessages.NewFavoritesFolderDialogCancel), false);
			// No folder is selected at this point, so OK starts out disabled.
			refreshButtons();
		}

		/// <summary>
		/// Creates the shared DialogCallerId on the first call and returns that same instance on
		/// later calls.
		/// </summary>
		internal static CallerID getCallerId()
		{
			if (_callerId == null)
			{
				_callerId = new DialogCallerId();
			}
			return _callerId;
		}

		internal class SelectionListener : java.lang.Object, Listener
		{
			internal readonly MoveFavoritesDialog _dialog;

			internal SelectionListener(MoveFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void handleEvent(Event @event)
			{
				ISelection selection = _dialog._tree.getSelection();
				if (selection is IStructuredSelection)
				{
					IStructuredSelection val = (IStructuredSelection)selection;
					// A selection with no items, or with more than one, clears the chosen folder.
					if (val.size() != 1)
					{
						_dialog._folder = null;
					}
					object firstElement = val.getFirstElement();
					// The folder is only updated when the first selected element is a
					// ProvisionedFavoriteFolder.
					if (firstElement is ProvisionedFavoriteFolder)
					{
						_dialog._folder = (ProvisionedFavoriteFolder)firstElement;
					}
					_dialog.refreshButtons();
				}
			}
		}

		internal class FavoriteFolderLabelProvider : java.lang.Object, ILabelProvider, IBaseLabelProvider
		{
			internal readonly MoveFavoritesDialog _dialog;

			internal FavoriteFolderLabelProvider(MoveFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual void addListener(ILabelProviderListener listener)
			{
			}

			public virtual void dispose()
			{
			}

			public virtual bool isLabelProperty(object element, string property)
			{
				return false;
			}

			public virtual void removeListener(ILabelProviderListener listener)
			{
			}

			/// <summary>
			/// The root, compared with Equals against the configured favorites root, gets the
			/// all-favorites icon. Every other element gets the folder icon.
			/// </summary>
			public virtual Image getImage(object element)
			{
				if (element is ProvisionedFavoriteFolder && ((ProvisionedFavoriteFolder)element).Equals((object)ExtensionsHelper.getConfigurationProvider().getFavoritesRoot()))
				{
					return FabricImages.AllFavoritesIcon.getImage();
				}
				return FabricImages.FavoritesFolderIcon.getImage();
			}

			public virtual string getText(object element)
			{
				if (element is ProvisionedFavoriteFolder)
				{
					if (((ProvisionedFavoriteFolder)element).Equals((object)ExtensionsHelper.getConfigurationProvider().getFavoritesRoot()))
					{
						return SideBarMessages.AllFavoritesEntry;
					}
					return ((ProvisionedFavoriteFolder)element).getFolderName();
				}
				// Elements that are not folders get no text.
				return null;
			}
		}

		internal class FavoriteFolderProvider : java.lang.Object, ITreeContentProvider, IStructuredContentProvider, IContentProvider
		{
			internal readonly MoveFavoritesDialog _dialog;

			internal FavoriteFolderProvider(MoveFavoritesDialog dialog)
			{
				_dialog = dialog;
			}

			public virtual object[] getElements(object inputElement)
			{
				// The root is the only top-level node, whatever input was set.
				return new object[1] { ExtensionsHelper.getConfigurationProvider().getFavoritesRoot() };
			}

			public virtual void dispose()
			{
			}

			public virtual void inputChanged(Viewer viewer, object oldInput, object newInput)
			{
			}

			/// <summary>
			/// For each child folder, scans _selectedItems for a FavoritesFolderViewItem whose
			/// provisioned folder equals it, and keeps the child only when there is no match.
			/// Example: the root has children A and B, and the items include the view item for A,
			/// so only B is returned and nothing under A is shown.
			/// </summary>
			public virtual object[] getChildren(object parentElement)
			{
				if (parentElement is ProvisionedFavoriteFolder)
				{
					ArrayList arrayList = new ArrayList();
					object[] childFolders = ((ProvisionedFavoriteFolder)parentElement).getChildFolders();
					int i = 0;
					for (int num = childFolders.Length; i < num; i++)
					{
						object folder = childFolders[i];
						bool flag = false;
						object[] array = _dialog._selectedItems;
						int j = 0;
						for (int num2 = array.Length; j < num2; j++)
						{
							object obj = array[j];
							if (obj is FavoritesFolderViewItem)
							{
								ProvisionedFavoriteFolder provisionedFolder = ((FavoritesFolderViewItem)obj).getProvisionedFolder();
								if (provisionedFolder != null && provisionedFolder.Equals((object)(ProvisionedFavoriteFolder)folder))
								{
									flag = true;
									break;
								}
							}
						}
						if (!flag)
						{
							arrayList.add(folder);
						}
					}
					return arrayList.toArray();
				}
				// Elements that are not folders have no children.
				return null;
			}

			public virtual object getParent(object element)
			{
				if (element is ProvisionedFavoriteFolder)
				{
					return ((ProvisionedFavoriteFolder)element).getParent();
				}
				return null;
			}

			public virtual bool hasChildren(object element)
			{
				// Counts all child folders, before any filtering by the selected items.
				if (element is ProvisionedFavoriteFolder && ((ProvisionedFavoriteFolder)element).getChildFolders().Length > 0)
				{
					return true;
				}
				return false;
			}
		}

		private sealed class DialogCallerId : CallerID
		{
			internal DialogCallerId()
			{
			}
		}
	}
}
