/*
 * Sharing state of an item: whether it is public, who it is shared with, whether others may share
 * it, and a status text for a ViewItem.
 */
using IKVM.Attributes;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public interface ISharingState
	{
		bool isPublic();

		string getSharingStatusText(ViewItem item);

		global::com.daltedor.social.ISharingAssignment[] getSharedWithList();

		bool isAllowOthersToShare();
	}
}
