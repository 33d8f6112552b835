/*
 * Removes the given sharing assignments from one social list entry. The target item is wrapped as
 * a one-element array for the sharing base class, with syncUI set to false.
 */
namespace com.daltedor.sharepoint.sidebar.operations
{
	using Iterator = java.util.Iterator;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using ISharingAssignment = com.daltedor.social.ISharingAssignment;
	using IListEntry = com.daltedor.social.IListEntry;
	using ShareDialogMessages = com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages;

	/// <summary>
	/// Operation for removing assignment from social item
	/// </summary>
	public class RemoveShareOperation : SharingOperationBase
	{
		private ISharingAssignment[] _sharings;
		private IListEntry _listEntry;
		public RemoveShareOperation(SideBarViewPart sidebar, ViewItem item, IListEntry listEntry, ISharingAssignment[] sharings) : base(ShareDialogMessages.RemoveSharingOperation, sidebar, new ViewItem[]{item}, false)
		{
			this._listEntry = listEntry;
			this._sharings = sharings;
		}
		protected internal override void run()
		{
			base.run();
			// Removes assignments one at a time in array order. An empty array removes nothing,
			// and a throwing call ends the loop, leaving later assignments in place.
			for (int i = 0; i < _sharings.Length; ++i)
			{
				this._fileShareManager.removeShare(this._listEntry, this._sharings[i]);
			}
		}
	}

}
