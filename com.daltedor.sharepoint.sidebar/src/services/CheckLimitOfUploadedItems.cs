using com.daltedor.common;
using Obvaro.SDK;

namespace com.daltedor.sharepoint.sidebar.services
{
	/// <summary>
	/// First step of an upload: refuses a batch with more items than the configured maximum
	/// (UploadConfiguration MaxUploadItems) and tells the user so.
	/// </summary>
	public class CheckLimitOfUploadedItems : UploadFilesAdapter.AlwaysEnabled
	{
		public CheckLimitOfUploadedItems()
		{
		}

		public override int getPriority()
		{
			return CheckLimitOfUploadedItemsPriority;
		}

		public override bool onBeforeUpload(IWrappedList items)
		{
			int max = com.daltedor.configurations.UploadConfiguration.MaxUploadItems.getInt();
			if (items == null || max <= 0 || items.Count <= max)
			{
				return true;
			}
			string message = JTextUtil.format(SideBarMessages.UploadLimitExceeded, new object[] { java.lang.Integer.valueOf(items.Count), java.lang.Integer.valueOf(max) });
			JUIUtil.openErrorMessageBox(SideBarMessages.DocumentsUploadTitle, message, getViewPart().getDialogsShell());
			return false;
		}
	}
}
