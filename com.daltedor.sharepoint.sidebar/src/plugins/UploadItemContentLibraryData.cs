/*
 * Keeps the upload settings for one item, meaning its destination folder, its content type and any
 * existing nodes that clash with its name, and looks those nodes up lazily. The lookup asks the
 * folder for nodes matching the legal form of the parent's destination name. Changing the folder
 * clears the cached result unless the known document still lies directly in the new folder.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using Obvaro.SDK;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.daltedor.sharepoint.@sidebar.plugins
{
	public class UploadItemContentLibraryData : Object, IUploadItemContentLibraryData
	{
		private ContentType _contentType;
		/// <summary>
		/// Cached lookup result; null means not looked up yet or cleared, and element 0 is treated
		/// as the existing document.
		/// </summary>
		private ContentNode[] _existingItems;
		/// <summary>
		/// True once a lookup has run or a document was set, so later reads reuse _existingItems.
		/// </summary>
		private bool _itemInitailized;
		private Folder _folder;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IUploadItemData _parent;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 130, 137, 104 })]
		public UploadItemContentLibraryData(IUploadItemData parent)
		{
			_parent = parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 129, 130, 104, 125, 111 })]
		public virtual Document get_Document()
		{
			// Runs the lookup before the first read, so callers never have to call RefreshDocument
			// first.
			fetchItem(false);
			if (!JColl.hasElements(_existingItems) || !(_existingItems[0] is Document))
			{
				return null;
			}
			return (Document)_existingItems[0];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 131, 66, 106 })]
		public virtual void RefreshDocument()
		{
			fetchItem(true);
		}

		[LineNumberTable(49)]
		public virtual ContentType get_ContentType()
		{
			return _contentType;
		}

		[LineNumberTable(62)]
		public virtual ContentNode[] get_UploadConflicts()
		{
			return _existingItems;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 126, 162, 104 })]
		public virtual bool get_Exists()
		{
			fetchItem(false);
			return JColl.hasElements(_existingItems);
		}

		[LineNumberTable(73)]
		public virtual Folder get_DestinationFolder()
		{
			return _folder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 120, 98, 103, 105, 99, 123, 127, 2, 100, 104, 138, 106, 104, 168, 104 })]
		public virtual void set_DestinationFolder(Folder f)
		{
			if (f != null)
			{
				// This call can trigger a lookup against the previous folder before the new one is
				// stored.
				if (get_Document() != null)
				{
					// Starts as 1 (drop the cached conflict) for a document whose URL lies outside
					// the new folder.
					int dropConflict = 1;
					if (WebHelpers.urlStartsWith(_existingItems[0].getUrl(), f.getUrl()))
					{
						dropConflict = ((String.instancehelper_lastIndexOf(get_Document().getUrl(), 47) > String.instancehelper_length(f.getUrl())) ? 1 : 0);
					}
					if (dropConflict != 0)
					{
						_existingItems = null;
						_itemInitailized = false;
					}
				}
				else if (_folder != f)
				{
					_existingItems = null;
					_itemInitailized = false;
				}
			}
			_folder = f;
		}

		[LineNumberTable(new byte[] { 159, 122, 162, 113, 104 })]
		public virtual void set_Document(Document d)
		{
			// Marks the cache as filled, so fetchItem skips the folder query until a refresh or a
			// folder change.
			_existingItems = new ContentNode[1] { d };
			_itemInitailized = true;
		}

		[LineNumberTable(new byte[] { 159, 123, 130, 104 })]
		public virtual void set_ContentType(ContentType c)
		{
			_contentType = c;
		}

		// The SDK interface takes these values as properties.
		Folder IUploadItemContentLibraryData.DestinationFolder { get => get_DestinationFolder(); set => set_DestinationFolder(value); }

		Document IUploadItemContentLibraryData.Document { get => get_Document(); set => set_Document(value); }

		ContentType IUploadItemContentLibraryData.ContentType { get => get_ContentType(); set => set_ContentType(value); }

		ContentNode[] IUploadItemContentLibraryData.UploadConflicts => get_UploadConflicts();

		bool IUploadItemContentLibraryData.Exists => get_Exists();

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 97, 67, 116, 130, 104, 125, 157, 127, 10 })]
		private void fetchItem(bool refresh)
		{
			// Without a folder nothing can be queried, so the state is left as it is.
			if ((_itemInitailized && !refresh) || _folder == null)
			{
				return;
			}
			_itemInitailized = true;
			if (JColl.hasSingleElement(_existingItems) && _existingItems[0] is Document)
			{
				// With a single cached document, a refresh reloads that document and does not
				// search the folder again.
				_existingItems[0] = ((Document)_existingItems[0]).getRefreshedDocument();
				return;
			}
			// The destination name is made legal first, so the lookup uses the same name an upload
			// into this folder would get.
			_existingItems = _folder.getContentNodes(_folder.createLegalName(_parent.DestinationName), true);
		}
	}
}
