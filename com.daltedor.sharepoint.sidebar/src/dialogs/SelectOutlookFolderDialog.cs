/*
 * Shows a modal dialog for choosing an Outlook folder from a tree that is filled in the
 * background. open schedules a job that reads the folder list from the bridge into _folders, then
 * queues fillTree on the UI thread while base.open runs the dialog. Until then the tree shows a
 * waiting item under a wait cursor. fillTree and addSubFolders build sorted items recursively and
 * preselect the entry matching _currentFolder. Only non-root items can be accepted, and a followed
 * folder other than the current one is refused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.sharepoint.sidebar.controls;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using org.eclipse.jface.dialogs;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.obvaro.bridge;
using com.daltedor.utils;
using org.eclipse.core.runtime.jobs;
using org.eclipse.swt.layout;
using org.eclipse.swt.events;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class SelectOutlookFolderDialog : org.eclipse.jface.dialogs.Dialog
	{
		/// <summary>
		/// Set when OK is accepted; getValue returns null if the dialog was cancelled or a followed
		/// folder was refused.
		/// </summary>
		internal IFolder _retVal;
		internal String _currentFolder;
		/// <summary>
		/// Written by the background job and read by fillTree only after the job queues it on the
		/// UI thread.
		/// </summary>
		internal IFolder[] _folders;
		internal Tree _tree;
		/// <summary>
		/// Placeholder row shown while folders load; fillTree disposes it and clears the field.
		/// </summary>
		internal TreeItem _empty;
		internal CursorSuspender _cursor;

		public SelectOutlookFolderDialog(Shell parentShell, String currentFolder) : base(parentShell)
		{
			_currentFolder = currentFolder;
			_cursor = new CursorSuspender();
		}

		public override int open()
		{
			// With no bridge no job is scheduled, so the dialog stays on the waiting item and wait
			// cursor.
			IOutlookFoldersBridge bridge = ExtensionsHelper.getOutlookFoldersBridge();
			if (bridge != null)
			{
				// Scheduled before base.open, so the folder load overlaps with building the dialog
				// and its modal loop.
				new SecondJobAnonymousInnerClassHelper(this, bridge).schedule();
			}
			return base.open();
		}

		private class SecondJobAnonymousInnerClassHelper : SecondJob
		{
			private readonly SelectOutlookFolderDialog outerInstance;

			private com.daltedor.obvaro.bridge.IOutlookFoldersBridge bridge;

			public SecondJobAnonymousInnerClassHelper(SelectOutlookFolderDialog outerInstance, com.daltedor.obvaro.bridge.IOutlookFoldersBridge bridge)
			{
				this.outerInstance = outerInstance;
				this.bridge = bridge;
			}

			protected internal override void run()
			{
				// Runs off the UI thread, so it stores the folders here and builds no widgets.
				outerInstance._folders = bridge.getFolders();
				// Widget work must happen on the UI thread, so tree building is handed to
				// asyncExec.
				JUIUtil.asyncExec(new SRunnableAnonymousInnerClassHelper(this, bridge));
			}

			private class SRunnableAnonymousInnerClassHelper : SRunnable
			{
				private readonly SecondJobAnonymousInnerClassHelper outerInstance;

				private com.daltedor.obvaro.bridge.IOutlookFoldersBridge bridge;

				public SRunnableAnonymousInnerClassHelper(SecondJobAnonymousInnerClassHelper outerInstance, com.daltedor.obvaro.bridge.IOutlookFoldersBridge bridge)
				{
					this.outerInstance = outerInstance;
					this.bridge = bridge;
				}

				public override void unsafeRun()
				{
					outerInstance.outerInstance.fillTree(bridge);
				}
			}
		}

		/// <summary>
		/// Returns the selected Outlook folder
		/// </summary>
		/// <returns></returns>
		public virtual IFolder getValue()
		{
			return _retVal;
		}

		/// <summary>
		/// Adds each folder in fs under parent, sorted by name, then recurses into its subfolders;
		/// a null or empty array adds nothing and ends the recursion.
		/// </summary>
		internal virtual void addSubFolders(IOutlookFoldersBridge bridge, IFolder[] fs, TreeItem parent)
		{
			if (fs != null && fs.Length > 0)
			{
				IList<IFolder> sortedFolders = new List<IFolder>(fs);
				sortedFolders = sortedFolders.OrderBy(f => f, new ComparatorAnonymousInnerClassHelper(this)).ToList();
				IEnumerator<IFolder> iterator = sortedFolders.GetEnumerator();

				while (iterator.MoveNext())
				{
					IFolder folder = iterator.Current;

					TreeItem currentItem = new TreeItem(parent, SWT.NULL);

					currentItem.setText(folder.getName());
					currentItem.setData(folder);

					// Followed folders get the subscribed icon, which marks them as the ones
					// buttonPressed may refuse.
					currentItem.setImage(!folder.isFollowed() ? FabricImages.imgFolderIcon.getImage() : FabricImages.imgSubscribedFolder.getImage());

					if (bridge.compareEntryIds(folder.getEntryId(), _currentFolder))
					{
						// Expands every ancestor so the preselected folder is visible; the walk
						// stops at a root item, whose getParentItem is null.
						for (TreeItem ti = parent; ti != null; ti = ti.getParentItem())
						{
							ti.setExpanded(true);
						}
						_tree.setSelection(currentItem);
					}

					//recursively add the sub folders of the folder
					addSubFolders(bridge, folder.getFolders(), currentItem);
				}
			}
		}

		private class ComparatorAnonymousInnerClassHelper : IComparer<IFolder>
		{
			private readonly SelectOutlookFolderDialog outerInstance;

			public ComparatorAnonymousInnerClassHelper(SelectOutlookFolderDialog outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual int Compare(IFolder o1, IFolder o2)
			{
				return Utils.compareStrings(o1.getName(), o2.getName(), true);
			}
		}
		protected internal override void configureShell(Shell newShell)
		{
			base.configureShell(newShell);
			newShell.setText(DialogMessages.SelectOutlookFolderTitle);
			newShell.setImage(null);
			// Fixed 300 by 450 size, scaled for display density, placed 37 and 15 scaled units
			// right of and below the parent's top-left corner.
			newShell.setSize(new org.eclipse.swt.graphics.Point(JUIUtil.scale(300), JUIUtil.scale(450)));
			org.eclipse.swt.graphics.Point point = newShell.getParent().getLocation();
			point.x = point.x + JUIUtil.scale(37);
			point.y = point.y + JUIUtil.scale(15);
			newShell.setLocation(point);
		}

		protected internal override void setShellStyle(int style)
		{
			// Ignores the requested style and always uses a trimmed, application-modal shell.
			base.setShellStyle(SWT.DIALOG_TRIM | SWT.APPLICATION_MODAL);
		}

		internal virtual void fillTree(IOutlookFoldersBridge bridge)
		{
			// The job can finish after the dialog closed and disposed the tree, so nothing is
			// built then.
			if (_tree.isDisposed())
			{
				return;
			}
			_empty.dispose();
			_empty = null;
			if (this._folders != null)
			{
				IList<IFolder> sortedFolders = new List<IFolder>(this._folders);
				sortedFolders = sortedFolders.OrderBy(f => f, new ComparatorAnonymousInnerClassHelper2(this)).ToList();
				IEnumerator<IFolder> iterator = sortedFolders.GetEnumerator();

				while (iterator.MoveNext())
				{

					IFolder folder = iterator.Current;

					// Root items get the default folder icon and can never enable OK, since the
					// listeners require a parent item.
					TreeItem currentItem = new TreeItem(_tree, SWT.NONE);

					currentItem.setText(folder.getName());
					currentItem.setData(folder);

					currentItem.setImage(FabricImages.imgDefaultFolder.getImage());

					if (bridge.compareEntryIds(folder.getEntryId(), _currentFolder))
					{
						_tree.setSelection(currentItem);
					}


					//recursively add the sub folders of the folder
					addSubFolders(bridge, folder.getFolders(), currentItem);
					// Expanded after its children are added, so every root opens showing its first
					// level.
					currentItem.setExpanded(true);
				}
			}
			// Ends the wait cursor started in createDialogArea once the tree is built.
			_cursor.resumeCursor();
		}

		private class ComparatorAnonymousInnerClassHelper2 : IComparer<IFolder>
		{
			private readonly SelectOutlookFolderDialog outerInstance;

			public ComparatorAnonymousInnerClassHelper2(SelectOutlookFolderDialog outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual int Compare(IFolder o1, IFolder o2)
			{
				return Utils.compareStrings(o1.getName(), o2.getName(), true);
			}
		}
		protected internal override org.eclipse.swt.widgets.Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);

			GridLayout gridLayout = new GridLayout(1, false)
			{
				marginLeft = JUIUtil.scale(10),
				marginRight = JUIUtil.scale(10),
				marginTop = JUIUtil.scale(10),
				marginBottom = JUIUtil.scale(10)
			};

			composite.setLayout(gridLayout);
			_tree = new Tree(composite, SWT.SINGLE | SWT.BORDER | SWT.H_SCROLL | SWT.V_SCROLL);
			_tree.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			_tree.addMouseListener(new MouseAdapterAnonymousInnerClassHelper(this));
			_tree.addListener(SWT.Selection, new ListenerAnonymousInnerClassHelper(this));
			_empty = new org.eclipse.swt.widgets.TreeItem(_tree, org.eclipse.swt.SWT.NONE);
			_empty.setText(DialogMessages.SelectOutlookFolderWaiting);
			// Ties _cursor to the tree through JUIUtil.ensureDisposed, then registers the tree
			// with it and starts the wait cursor until fillTree resumes it.
			JUIUtil.ensureDisposed(_tree, _cursor);
			_cursor.add(_tree);
			_cursor.waitCursor();
			return composite;
		}

		private class MouseAdapterAnonymousInnerClassHelper : MouseAdapter
		{
			private readonly SelectOutlookFolderDialog outerInstance;

			public MouseAdapterAnonymousInnerClassHelper(SelectOutlookFolderDialog outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public override void mouseDoubleClick(MouseEvent e)
			{
				TreeItem[] selection = outerInstance._tree.getSelection();
				// Same check as the selection listener: exactly one item with a parent, so
				// double-clicking a root does nothing.
				if (selection != null && selection.Length == 1 && selection[0].getParentItem() != null)
				{
					// OK is enabled first, so the accept path works even if no selection event
					// came before the double click.
					outerInstance.getButton(0).setEnabled(true);
					outerInstance.buttonPressed(IDialogConstants.OK_ID);
				}
			}
		}

		private class ListenerAnonymousInnerClassHelper : Listener
		{
			private readonly SelectOutlookFolderDialog outerInstance;

			public ListenerAnonymousInnerClassHelper(SelectOutlookFolderDialog outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			/// <summary>
			/// Keeps OK enabled only while the single selected item is a subfolder and not a root.
			/// </summary>
			public virtual void handleEvent(Event e)
			{
				TreeItem[] selection = outerInstance._tree.getSelection();
				if (selection != null && selection.Length == 1 && selection[0].getParentItem() != null)
				{
					outerInstance.getButton(0).setEnabled(true);
				}
				else
				{
					outerInstance.getButton(0).setEnabled(false);
				}
			}
		}
		protected internal override org.eclipse.swt.widgets.Control createButtonBar(Composite parent)
		{
			Control result = base.createButtonBar(parent);
			// Button 0 is OK (IDialogConstants.OK_ID); it starts disabled until a valid item is
			// selected.
			getButton(0).setEnabled(false);
			return result;
		}

		protected internal override void buttonPressed(int buttonId)
		{
			if (buttonId == 0)
			{
				// OK is enabled only with one item selected, so items[0] exists here.
				TreeItem[] items = _tree.getSelection();
				_retVal = (IFolder)items[0].getData();
				if (_retVal.isFollowed())
				{
					// The current folder is compared ignoring case, unlike the tree's
					// preselection, which uses bridge.compareEntryIds.
					if (JTextUtil.IsNullOrEmpty(_currentFolder) || !string.Equals(_currentFolder, _retVal.getEntryId(), StringComparison.OrdinalIgnoreCase))
					{
						JUIUtil.openErrorMessageBox(DialogMessages.SelectOutlookFolderErrorFolderSelectedTitle, DialogMessages.SelectOutlookFolderErrorFolderSelectedMessage, this.getParentShell());
						_retVal = null;
						// Returning before base.buttonPressed keeps the dialog open so another
						// folder can be chosen.
						return;
					}
				}
			}
			base.buttonPressed(buttonId);
		}
	}
}
