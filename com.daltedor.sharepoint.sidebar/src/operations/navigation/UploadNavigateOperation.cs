using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.view;
using java.util;
using Obvaro.SDK;

namespace com.daltedor.sharepoint.sidebar.operations.navigation
{
	/// <summary>
	/// After an upload or a create: moves the sidebar to the target location and selects there the
	/// items that were added, looked up by name once the location is shown.
	/// </summary>
	public abstract class UploadNavigateOperation : NavigateOperation
	{
		protected internal UploadNavigateOperation(SideBarViewPart sidebar, ViewItem target)
			: base(sidebar, target)
		{
		}

		protected internal abstract string[] getItemNames();

		protected internal override void onUISuccess()
		{
			base.onUISuccess();
			ArrayList items = new ArrayList();
			foreach (string name in getItemNames())
			{
				ViewItem item = getNavigationContent().getViewItems().getViewItemByName(name);
				if (item != null)
				{
					items.add(item);
				}
			}
			if (items.size() > 0)
			{
				_sidebar.getSharepointExplorer().reselect((ViewItem[])items.toArray(new ViewItem[0]));
			}
		}

		/// <summary>
		/// Selects the uploaded files; with DefaultNoNavigation the sidebar stays where it is.
		/// </summary>
		public class FromUploadedItems : UploadNavigateOperation
		{
			private readonly SideBarViewPart.UploadMode _mode;

			private readonly IUploadItemData[] _uploadedItemsData;

			public FromUploadedItems(SideBarViewPart sidebar, ViewItem target, IUploadItemData[] uploadedItemsData)
				: this(sidebar, target, SideBarViewPart.UploadMode.Default, uploadedItemsData)
			{
			}

			public FromUploadedItems(SideBarViewPart sidebar, ViewItem target, SideBarViewPart.UploadMode mode, IUploadItemData[] uploadedItemsData)
				: base(sidebar, target)
			{
				_mode = mode;
				_uploadedItemsData = uploadedItemsData;
			}

			protected internal override void run()
			{
				if (_mode != SideBarViewPart.UploadMode.DefaultNoNavigation)
				{
					base.run();
				}
			}

			protected internal override string[] getItemNames()
			{
				ArrayList names = new ArrayList();
				foreach (IUploadItemData data in _uploadedItemsData)
				{
					if (data.IsUploaded)
					{
						names.add(data.DestinationName);
					}
				}
				return (string[])names.toArray(new string[0]);
			}
		}

		/// <summary>
		/// Selects a document or folder just created in the target location.
		/// </summary>
		public class FromNew : UploadNavigateOperation
		{
			private readonly ContentNode _newItem;

			public FromNew(SideBarViewPart sidebar, ViewItem target, ContentNode newItem)
				: base(sidebar, target)
			{
				_newItem = newItem;
			}

			protected internal override string[] getItemNames()
			{
				return _newItem == null ? new string[0] : new string[] { _newItem.getName() };
			}
		}
	}
}
