/*
 * Handles drops onto the sidebar. It offers file-path and file-descriptor formats and turns each
 * kind of dropped data into an upload-data list for the target item. Drags that start inside the
 * sidebar are first resolved to view items, then to file providers. For file-path drops it can
 * also report the dragged folder trees. A logger is created per instance, and all instances share
 * one lazily created caller id.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.win32;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using Obvaro.SDK;
using ikvm.@internal;
using ikvm.lang;
using java.util;
using org.eclipse.swt.dnd;
using org.eclipse.swt.events;

namespace com.daltedor.sharepoint.sidebar.plugins.builtin
{
	public class BuiltinEvensHandler : SidebarPluginEventsHandlerImpl
	{
		internal readonly java.util.logging.Logger Log;

		private static CallerID callerId;

		/// <summary>
		/// Reuses the cached drag state only when its length matches, there is at least one file,
		/// and the first file's state key equals the current key. Otherwise each file is resolved
		/// separately, so entries may be null. An empty array always takes the resolving branch and
		/// yields an empty list.
		/// </summary>
		private static List getResolvedItems(InternalDnDData[] files)
		{
			java.util.ArrayList arrayList = new java.util.ArrayList(files.Length);
			object[] currentState = InternalDnDData.getCurrentState();
			if (currentState.Length == files.Length && files.Length > 0 && files[0].getStateKey() == InternalDnDData.getCurrentStateKey())
			{
				for (int i = 0; i < files.Length; i++)
				{
					arrayList.add((BaseViewItem)currentState[i]);
				}
			}
			else
			{
				for (int i = 0; i < files.Length; i++)
				{
					arrayList.add(toViewItem(files[i]));
				}
			}
			return (List)arrayList;
		}

		/// <summary>
		/// Returns null when no folder is found for the site URL, library id and folder path;
		/// otherwise wraps the child named by the item name.
		/// </summary>
		private static ViewItem toViewItem(InternalDnDData internalData)
		{
			ViewItem folder = SiteHelper.getFolder(internalData.getSiteUrl(), internalData.getLibraryId(), internalData.getFolderPath(), UserProfileHelper.CacheRefreshLevel.iuj);
			if (folder != null)
			{
				ContentNode contentNode = ((Folder)folder.getContentNode()).getContentNode(internalData.getItemName());
				return folder.createViewItem(contentNode);
			}
			return null;
		}

		/// <summary>
		/// Walks the tree depth-first and adds only leaf folders, those without subdirectories.
		/// Each is prefixed with the root's last segment, so root "C:\a\docs" and leaf
		/// "C:\a\docs\x\y" give "docs\x\y".
		/// </summary>
		public virtual void appendNestedFolders(string rootPath, string path, List dirs)
		{
			java.io.File file = new java.io.File(path);
			java.io.File[] children = file.listFiles();
			bool isLeaf = true;

			// listFiles gives null when the path is not a readable directory, so nothing is added.
			if (children == null)
			{
				return;
			}
			int count = children.Length;
			int index = 0;

			while (index < count)
			{
				java.io.File child = children[index];

				if (child.isDirectory())
				{
					isLeaf = false;
					appendNestedFolders(rootPath, child.getAbsolutePath(), dirs);
				}
				index++;
			}
			if (isLeaf)
			{
				string relativePath = java.lang.String.instancehelper_substring(path, java.lang.String.instancehelper_length(rootPath));
				relativePath = JTextUtil.trim(relativePath, "\\");
				// When the root itself is a leaf, its relative path is empty and nothing is added.
				if (JTextUtil.notEmpty(relativePath))
				{
					dirs.add(new java.lang.StringBuilder().append(java.lang.String.instancehelper_substring(rootPath, java.lang.String.instancehelper_lastIndexOf(rootPath, "\\") + 1)).append("\\").append(relativePath).toString());
				}
			}
		}

		public BuiltinEvensHandler()
		{
			Log = java.util.logging.Logger.getLogger(ClassLiteral<BuiltinEvensHandler>.Value.getName(), getCallerId());
		}

		public override Transfer[] getDropFormats()
		{
			return new Transfer[]
			{
				FileTransfer.getInstance(),
				FileDescriptorTransfer.getInstance()
			};
		}

		/// <summary>
		/// Formats are tried in order: file paths, descriptor arrays, then the view's internal
		/// transfer; null if none match.
		/// </summary>
		public override List handleDropEvent(DropTargetEvent @event, ViewItem target, SideBarViewPart targetView, bool emulate)
		{
			FileTransfer fileTransfer = FileTransfer.getInstance();
			if (fileTransfer.isSupportedType(@event.currentDataType))
			{
				return UploadFileData.createUploadFileData((string[])((TypedEvent)@event).data, target, UploadMethod.DragDrop);
			}
			FileDescriptorTransfer descriptorTransfer = FileDescriptorTransfer.getInstance();
			if (descriptorTransfer.isSupportedType(@event.currentDataType) && ((TypedEvent)@event).data is DnDFileProvider[])
			{
				return UploadFileData.createUploadFileData((DnDFileProvider[])((TypedEvent)@event).data, target, UploadMethod.DragDrop);
			}
			if (targetView.getInternalFileTransfer().isSupportedType(@event.currentDataType))
			{
				InternalDnDData[] internalItems = (InternalDnDData[])((TypedEvent)@event).data;
				List resolvedItems = getResolvedItems(internalItems);
				DnDFileProvider[] providers = targetView.createFileDescriptorDnDContents(resolvedItems).descs;
				// Providers are paired by index with the dragged items, so each one carries its
				// source item's internal data.
				for (int i = 0; i < providers.Length; i++)
				{
					providers[i].internalData = internalItems[i];
				}
				return UploadFileData.createUploadFileData(providers, target, UploadMethod.DragDrop);
			}
			return null;
		}

		/// <summary>
		/// Returns null unless the drop holds file paths.
		/// </summary>
		public override List getDraggedFolderNamesIfAny(DropTargetEvent @event)
		{
			List result = null;
			if (FileTransfer.getInstance().isSupportedType(@event.currentDataType) && ((TypedEvent)@event).data != null)
			{
				result = JFileUtil.getFullFolderTrees((string[])((TypedEvent)@event).data, false);
			}
			return result;
		}

		/// <summary>
		/// Creates the shared caller id on first use and returns the same instance afterwards.
		/// </summary>
		internal static CallerID getCallerId()
		{
			if (callerId == null)
				callerId = new CallerIdImpl();
			return callerId;
		}

		static BuiltinEvensHandler()
		{
			ClassInit();
		}

		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
