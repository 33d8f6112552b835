/*
 * Receives upload outcomes for a SideBarViewPart: onUploadFinished gets the resulting ViewItems
 * and a success flag, and onUploadError gets the IUploadItemData inputs and the OperationBase
 * involved.
 */
using IKVM.Attributes;
using com.daltedor.sharepoint.view;
using com.daltedor.common;
using Obvaro.SDK;

namespace com.daltedor.sharepoint.sidebar
{
	public interface SidebarUploadListener
	{
		void onUploadFinished(global::com.daltedor.sharepoint.sidebar.SideBarViewPart viewPart, ViewItem[] items, bool success);

		void onUploadError(global::com.daltedor.sharepoint.sidebar.SideBarViewPart viewPart, IUploadItemData[] uploadItems, OperationBase operation);
	}
}
