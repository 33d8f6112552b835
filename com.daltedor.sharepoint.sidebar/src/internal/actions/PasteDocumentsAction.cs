/*
 * Decides whether clipboard content may be pasted into a sidebar item, and performs the paste. The
 * canUpload overloads check the target item or a document being updated. isEnabled then weighs the
 * clipboard content: internal items and external file providers are each deferred to
 * BrandingProvider, and a clipboard holding only directory paths is accepted when folder upload is
 * allowed. doRun reads the same clipboard content and hands it to the sidebar as CopyPaste upload
 * data.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using ikvm.runtime;
using Obvaro.SDK;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.jface.action;
using org.eclipse.swt;
using org.eclipse.swt.dnd;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	[ActionInformation(ActionInformation.ActionType.__Enum.Create, ActionInformation.ItemType.__Enum.Document, true)]
	public class PasteDocumentsAction : SidebarItemAction
	{
		private static readonly Logger Log = Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle
			(typeof(PasteDocumentsAction).TypeHandle).getName());

		public static bool canUpload(ViewItem item)
		{
			return canUpload(item, null);
		}

		public PasteDocumentsAction(SideBarViewPart sidebar, ViewItem item)
			: base(sidebar, SideBarMessages.Paste, "copy", item)
		{
			// SWT.MOD1 is the platform's primary modifier, so the shortcut is Ctrl+V or Command+V.
			setAccelerator(SWT.MOD1 | 'V');
		}

		public static bool isEnabled(SideBarViewPart sidebar, ViewItem item)
		{
			// Short-circuit evaluation means the clipboard is only read when the item can accept
			// uploads.
			bool enabled = canUpload(item) &&
			               isEnabled(sidebar, item, sidebar.getClipboardContent());
			return enabled;
		}

		public static bool canUpload(ViewItem item, Document docForUpdate)
		{
			// A null item or a query node never accepts a paste, even for a document update.
			if (item == null || item.getContentNode() is ContentQueryNode)
			{
				return false;	
			}
			if (docForUpdate != null)
			{
				// With a document to update, the folder flags below are skipped and the document's
				// own state decides.
				return canUpdateItem(new DocumentItem(docForUpdate, item.getConfiguration()));
			}
			// Either flag being false is enough: a folder with NoFileUpload true but
			// NoFolderUpload false still returns true.
			return item.getContentNode() is Folder
				&& (item.isFalse("folder.NoFileUpload") || item.isFalse("folder.NoFolderUpload"));
		}

		public static bool canUpdateItem(DocumentItem doc)
		{
			return doc != null && JTextUtil.notEmpty(doc.getAccessUrl(false))
				&& !doc.isOwnedByAnotherUser() && !doc.isLockedForEditRecord()
					&& doc.isFalse("document.NoFileUpdate");
		}

		public static bool canCopyOrMoveFolder(java.util.List dataList, ViewItem target)
		{
			Iterator iterator = dataList.iterator();
			while (iterator.hasNext())
			{
				InternalDnDData data = (InternalDnDData)iterator.next();
				// Documents skip the metadata check, so only folder entries can make the list
				// fail.
				if (!data.isDocument() && !canCopyOrMoveWithMetadata(data, target))
				{
					return false;
				}
			}
			// Every folder entry passed, so the outcome rests on JColl.hasElements; an empty list
			// passes the loop trivially.
			return JColl.hasElements(dataList);
		}

		public static bool canCopyOrMoveWithMetadata(InternalDnDData data, ViewItem target)
		{
			// Cuts and folders always reach the site check, while copied documents need the
			// CopyLocalFilesWithMetadata setting.
			if (data.isCutOperation() || !data.isDocument() || DNDConfiguration.CopyLocalFilesWithMetadata.isTrue())
			{
				// Site URLs are compared ignoring case, so URLs differing only in letter case
				// still match.
				if (data.getSiteUrl().Equals(target.getSiteUrl(), StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		public static bool isEnabled(SideBarViewPart sidebar, ViewItem item, DnDFileProvider[] fileProvides)
		{
			if (canUpload(item))
			{
				// Internal clipboard content takes precedence, so any file providers are ignored
				// while it exists.
				if (sidebar.hasInternalClipboardContent())
				{
					return BrandingProvider.instance().canPasteInternalItems(item, sidebar.getInternalDataFromClipboard
						());
				}
				else
				{
					if (JColl.hasElements(fileProvides))
					{
						return BrandingProvider.instance().canPasteExternalItems(item, fileProvides);
					}
					else
					{
						// As the last fallback, raw SWT file paths are accepted only if every path
						// is an existing directory.
						if (item.isFalse("folder.NoFolderUpload"))
						{
							string[] paths = (string[])sidebar.getClipboard().getContents(org.eclipse.swt.dnd.FileTransfer
								.getInstance());
							if (paths != null && JColl.areAll(paths, new DirectoryPathPredicate()))
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		private sealed class DirectoryPathPredicate : Predicate
		{
			public DirectoryPathPredicate()
			{
			}

			public bool evaluate(string path)
			{
				return new File(path).isDirectory();
			}

			public bool evaluate(object obj)
			{
				// Elements are cast to string, so a non-string element throws rather than
				// evaluating to false.
				return evaluate((string)obj);
			}
		}

		protected internal override bool isSingleHandled()
		{
			return isEnabled(_sidebar, getViewItem());
		}

		protected internal override void doRun()
		{
			DnDFileProvider[] packageDnD = _sidebar.getClipboardContent();
			ViewItem target = getViewItem();
			_sidebar.paste(target, UploadFileData.createUploadFileData(packageDnD, target, UploadMethod.CopyPaste), false, _sidebar.getFoldersFromClipboardIfExist());
		}
	}
}
