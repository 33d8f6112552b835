/*
 * Downloads a selection of SharePoint documents and folders into one local directory that the user
 * picks, rebuilding each folder tree beneath it. onUIStart asks for the directory and stores it.
 * run then walks the selection through ViewItemsRecursiveIterator, which expands each selected
 * folder into its contents and tags every item with its selected root under "TreeRoot". Each item
 * goes to DownloadAction, which uses that tag to find the item's path relative to its root,
 * creates the folders and downloads documents. Two sets on the operation remember which folders
 * and files were already handled in this run, so the user is not asked twice, and any failure
 * makes a refresh the next operation.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.services;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using java.util.function;
using java.util.logging;
using org.eclipse.swt.widgets;
using Enum = System.Enum;
using Exception = System.Exception;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public class SaveAsMultipleOperation : SidebarItemsOperation
	{
		/// <summary>
		/// Keeps the selection as given; folders in it are only expanded into their contents later,
		/// in run.
		/// </summary>
		public SaveAsMultipleOperation(SideBarViewPart sidebar, ViewItem[] items) : base(SideBarMessages.FileDownload, sidebar, 0, false)
		{
			this._items = items;
		}

		protected internal override void onUIError(Exception e)
		{
			// Failures reported on the UI side are shown with the generic download-failure message
			// and an empty extra detail.
			this._sidebar.informOnItemFailure(e, SideBarMessages.FailedToDownloadGeneric, "");
		}

		protected internal override bool onUIStart()
		{
			LogUtils.LogMethodInfo(SaveAsMultipleOperation.Log, "saveAs Multiple documents and folders", new object[]
			{
				Integer.valueOf(this._items.Length)
			});
			var dirDialog = new DirectoryDialog(this.getDialogsShell());
			dirDialog.setText(SideBarMessages.SaveAsTitle);
			dirDialog.setMessage(SideBarMessages.SelectTargetLocation);
			// open returns null when the dialog is cancelled; that ends the operation before
			// anything is downloaded.
			string targetPath = dirDialog.open();
			((SharepointTableExplorer)this._sidebar.getSharepointExplorer()).setFocus();
			if (JTextUtil.IsNullOrEmpty(targetPath))
			{
				return false;
			}
			// Every item's relative folder path is resolved beneath this directory in
			// ensureFoldersCreated.
			this._targetTopRootFolder = new File(targetPath);
			return base.onUIStart();
		}

		protected internal override void run()
		{
			base.run();
			ViewItemsRecursiveIterator viewItemsRecursiveIterator = 
                new ViewItemsRecursiveIterator(Arrays.asList(this._items).iterator());
			// The total passed is the number of selected roots, not the number of items the
			// iterator yields once folders are expanded.
			base.applyForAll(viewItemsRecursiveIterator, new SaveAsMultipleOperation.DownloadAction(this, this, 
				SideBarMessages.FileDownload, 
				SideBarMessages.DownloadContinue, 
				SideBarMessages.FailedToDownload), this._items.Length);
		}

		protected internal override OperationBase onGetNextOperation()
		{
			// After any failed item the sidebar is refreshed instead of running the base class's
			// next operation.
			if (base.hasErrorOccurred())
			{
                RefreshOperation.ClassInit();
                return new RefreshOperation(this._sidebar, RefreshLevel.ItemsAndTempViewRefresh);
			}
			return base.onGetNextOperation();
		}

		static SaveAsMultipleOperation()
		{
			SidebarItemsOperation.ClassInit();
			SaveAsMultipleOperation.Log = Logger.getLogger(ikvm.@internal.ClassLiteral<SaveAsMultipleOperation>.Value.getName());
		}

		/// <summary>
		/// Per-item action run by applyForAll; it owns the folder-merge and overwrite prompts,
		/// while its error handling comes from the adapter base built from the caption and
		/// messages.
		/// </summary>
		internal class DownloadAction : SidebarItemsOperation.OnErrorMoreDetailsAdapter
		{
			internal DownloadAction(SaveAsMultipleOperation operation, SidebarItemsOperation owner, string caption, string continueMessage, string failureMessage) : base(owner, caption, continueMessage, failureMessage)
			{
				this._operation = operation;
			}

			/// <summary>
			/// Returns the local directory that mirrors item's place below root, creating it if
			/// needed; getRelPathForNodes also fills hashSet, and its entries are what gets
			/// recorded once a merge is accepted.
			/// </summary>
			private string ensureFoldersCreated(ContentNode root, ContentNode item)
			{
				HashSet hashSet = new HashSet();
				string relPathForNodes = ViewItem.getRelPathForNodes(root, item, hashSet);
                File dirToCreate = new File(this._operation._targetTopRootFolder, relPathForNodes);
				ApplyForAll.OnErrorBehaviour i = ApplyForAll.OnErrorBehaviour.AlwaysContinue;
				int num = 0;
				// The merge prompt appears only for an existing directory below the target (an
				// empty relative path is the target itself) not yet recorded; e.g. with root
				// folder A, item A/B and target/B on disk, an AlwaysContinue answer records B so
				// the next item in B is not asked again.
				if (dirToCreate.exists() && JTextUtil.notEmpty(relPathForNodes))
				{
					if (!this._operation._dontAskFolderPaths.contains(relPathForNodes))
					{
						i = this._operation.askContDlg.open(base.getCaption(), JTextUtil.format(SideBarMessages.UploadMerge, new object[]
						{
							item.getName()
						}), this.getDialogsShell(), false);
						if (i == ApplyForAll.OnErrorBehaviour.AlwaysContinue)
						{
							num = 1;
						}
					}
				}
				else
				{
					// A directory that does not exist yet, or the target itself, needs no prompt
					// and is recorded straight away.
					num = 1;
				}
				if (num != 0)
				{
					this._operation._dontAskFolderPaths.addAll(hashSet);
				}
                // Failure is judged by the existence check rather than mkdirs' return value,
                // because mkdirs returns false for a directory that already exists.
                dirToCreate.mkdirs();
                if (!dirToCreate.exists())
				{
					string failedToCreateFolders = SideBarMessages.FailedToCreateFolders;
					throw new java.lang.Exception(failedToCreateFolders);
				}
                return dirToCreate.getPath();
			}

			public virtual ApplyForAll.OnErrorBehaviour onError(ViewItem item, Exception t, bool isLastItem)
			{
                return base.onError((object)item, t, isLastItem);
			}

			protected internal virtual void run(ViewItem item)
			{
				if (item.getParentNode() != null)
				{
					item.getParentNode().getParent();
				}
                SaveAsMultipleOperation.Log.fine(new StringBuilder().append("SaveAsMultiple: Start download for: ").append(item.getAccessUrl(false)).toString());
				// Set by ViewItemsRecursiveIterator on every item it yields: the selected root the
				// item came from, or the item itself if it was selected directly.
				ViewItem viewItem = (ViewItem)item.getData("TreeRoot");
				if (item is DocumentItem)
				{
					// Folders are created for the document's parent node, so the file lands in the
					// mirrored parent directory.
					string value = this.ensureFoldersCreated(viewItem.getContentNode(), item.getContentNode().getParent());
					File file = new File(value, item.getName());
					// Lowercased so lookups in the set of downloaded paths ignore case.
					string lower = JTextUtil.toLower(file.getPath());
					if (file.exists())
					{
						// A path already downloaded in this run gets a new name beside it instead
						// of being overwritten, e.g. when two selected roots hold the same
						// relative file.
						if (this._operation._dontAskFilePaths.contains(lower))
						{
							file = JFileUtil.createNewName(value, item.getName());
							lower = JTextUtil.toLower(file.getPath());
						}
						else
						{
						    // A file on disk that this run did not write triggers the overwrite
						    // prompt instead.
						    this._operation.askContDlg.open(base.getCaption(), JTextUtil.format(SideBarMessages.ConfirmOverwrite, new object[]
							{
								item.getName()
							}), this.getDialogsShell(), true);
						}
					}
					SharepointServices.downloadDocument((DocumentItem)item, item.getAccessUrl(false), file.getPath(), this._operation.getMonitor());
					// The path is recorded only after downloadDocument returns, so a download that
					// throws leaves it unrecorded.
					this._operation._dontAskFilePaths.add(lower);
                    SaveAsMultipleOperation.Log.fine(new StringBuilder().append("SaveAsMultiple: Download succeded for: ").append(file.getPath()).append(" from: ").append(item.getAccessUrl(false)).toString());
				}
				else if (item is FolderItem)
				{
					// A folder item only needs its mirrored directory, which also makes empty
					// folders appear locally.
					this.ensureFoldersCreated(viewItem.getContentNode(), item.getContentNode());
				}
			}

			/// <summary>
			/// The untyped overrides called by the base class cast to ViewItem and forward to the
			/// typed overloads.
			/// </summary>
			public override ApplyForAll.OnErrorBehaviour onError(object item, Exception t, bool isLastItem)
			{
				return this.onError((ViewItem)item, t, isLastItem);
			}

			protected internal override void run(object item)
			{
				this.run((ViewItem)item);
			}

			internal SaveAsMultipleOperation _operation;
		}

        /// <summary>
        /// Lazily flattens the selected roots into one sequence: a document is yielded as is, a
        /// folder is yielded first and then each node of its recursive view. A root is expanded
        /// only when the buffer runs empty, so a folder's contents are fetched just before they are
        /// needed.
        /// </summary>
        public class ViewItemsRecursiveIterator : java.lang.Object, Iterator
		{
			public ViewItemsRecursiveIterator(Iterator roots)
			{
				this._viewItems = new ArrayList(100);
				this._roots = roots;
			}

            public virtual ViewItem next()
			{
               	if (this._viewItems.size() == 0)
				{
					// next must only be called while hasNext is true; with assertions on, calling
					// it with nothing buffered and no roots left fails here.
					if (!SaveAsMultipleOperation.ViewItemsRecursiveIterator._assertionsDisabled && !this._roots.hasNext())
					{
						throw new AssertionError();
					}
					BaseViewItem baseViewItem = (BaseViewItem)this._roots.next();
					baseViewItem.setData("TreeRoot", baseViewItem);
					if (baseViewItem is FolderItem)
					{
						Folder folder = ((FolderItem)baseViewItem).getFolder();
						LibraryView libraryView = ((ContentNode)folder).getLibrary().getViewFactory().createRecursiveView(folder, true);
						ContentChanges[] array = new ContentChanges[]
						{
							null
						};
						// The one-element array carries the job's result back; array[0] is read
						// right after execJob, so this relies on the job having finished by then.
						ChangesJob changesJob = new ChangesJob(array, libraryView, folder, baseViewItem);
						JUIUtil.execJob(changesJob);
						this._viewItems.add(baseViewItem);
						ContentNode[] updatedNodes = array[0].getUpdatedNodes();
						int num = updatedNodes.Length;
						for (int i = 0; i < num; i++)
						{
							ContentNode n = updatedNodes[i];
							// Each node is wrapped relative to the root and tagged with it, which
							// DownloadAction needs to compute relative paths.
							ViewItem value = ((ViewItem)baseViewItem).createViewItem(n);
							value.setData("TreeRoot", baseViewItem);
							this._viewItems.add(value);
						}
					}
					else if (baseViewItem is DocumentItem)
					{
						this._viewItems.add(baseViewItem);
					}
					else
					{
						string message = "SaveAsMultiple - select items must be Documents or Folders";
						// A root that is neither folder nor document aborts the iteration.
						throw new IllegalArgumentException(message);
					}
					if (!SaveAsMultipleOperation.ViewItemsRecursiveIterator._assertionsDisabled && this._viewItems.size() <= 0)
					{
						throw new AssertionError();
					}
				}
				// Items come out in buffer order: the root folder first, then its nodes in
				// getUpdatedNodes order.
				return (ViewItem)this._viewItems.remove(0);
			}

			object Iterator.next()
			{
				return this.next();
			}

			static ViewItemsRecursiveIterator()
			{
				// Reads the outer class's assertion status, which switches the assert checks in
				// next on or off.
				_assertionsDisabled = !ikvm.@internal.ClassLiteral<SaveAsMultipleOperation>.Value.desiredAssertionStatus();
			}

			public virtual bool hasNext()
			{
				// A folder or document root always buffers at least itself, so a true result here
				// means next has an item to return.
				return this._roots.hasNext() || this._viewItems.size() > 0;
			}

			public virtual void remove()
			{
				string message = "ViewItemsRecursiveIterator.Cannot remove";
				throw new UnsupportedOperationException(message);
			}

			public virtual void forEachRemaining(Consumer consumer)
			{
				Iterator.__DefaultMethods.forEachRemaining(this, consumer);
			}

			internal static bool _assertionsDisabled;

			private Iterator _roots;

			private ArrayList _viewItems;

			internal class ChangesJob : SecondJob
			{
				internal ChangesJob(ContentChanges[] changes, LibraryView view, Folder folder, BaseViewItem rootItem) 
				{
					this._changes = changes;
					this._view = view;
					this._folder = folder;
					this._rootItem = rootItem;
				}

				protected internal override void run()
				{
					try
					{
						// Fetches the folder's items with the full-fetch refresh type; any failure
						// is rethrown with the root item's name as message, identifying which
						// selection failed.
						this._changes[0] = this._view.getChanges(this._folder, null, null, RefreshLevel.ItemsFetchAllRefresh.getChangeRefreshType(), null);
					}
					catch (Exception cause)
					{
						string name = this._rootItem.getName();
						throw new RuntimeException(name, cause);
					}
				}

				private ContentChanges[] _changes;

				private LibraryView _view;

				private Folder _folder;

				private BaseViewItem _rootItem;
			}
		}

		private File _targetTopRootFolder;

		/// <summary>
		/// One dialog shared by the merge and overwrite prompts for all items.
		/// </summary>
		private AskContinueDialog askContDlg = new AskContinueDialog(true, true);

		/// <summary>
		/// Relative folder paths the user has agreed to merge into during this run.
		/// </summary>
		private Set _dontAskFolderPaths = new HashSet();

		/// <summary>
		/// Lowercased local paths of documents downloaded in this run; a later document with the
		/// same path gets a new name.
		/// </summary>
		private Set _dontAskFilePaths = new HashSet();

        private static Logger Log;

        internal ViewItem[] _items;
	}
}
