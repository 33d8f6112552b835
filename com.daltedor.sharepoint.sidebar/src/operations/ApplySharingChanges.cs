namespace com.daltedor.sharepoint.sidebar.operations
{
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using ISharingAssignment = com.daltedor.social.ISharingAssignment;
	using IListEntry = com.daltedor.social.IListEntry;
	using ShareDialogBaseModel = com.daltedor.sharepoint.sidebar.dialogs.ShareDialogBaseModel;
	using ShareDialogMessages = com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages;

	/// <summary>
	/// Applies the changes made in the sharing details dialog to one entry: removed assignments are
	/// removed, modified ones updated and added ones shared (with the message when e-mail is to be sent).
	/// </summary>
	public class ApplySharingChanges : SharingOperationBase
	{
		private IListEntry _listEntry;
		private ISharingAssignment[] _added;
		private ISharingAssignment[] _modified;
		private ISharingAssignment[] _removed;
		private bool _sendEmail;
		private string _message;

		public ApplySharingChanges(SideBarViewPart sidebar, ViewItem item, IListEntry listEntry, ISharingAssignment[] added, ISharingAssignment[] modified, ISharingAssignment[] removed)
			: this(sidebar, item, listEntry, added, modified, removed, false, null)
		{
		}

		public ApplySharingChanges(SideBarViewPart sidebar, ViewItem item, IListEntry listEntry, ISharingAssignment[] added, ISharingAssignment[] modified, ISharingAssignment[] removed, bool sendEmail, string message)
			: base(ShareDialogMessages.ApplySharingOperation, sidebar, new ViewItem[] { item }, com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.instance(item).getSharingProvider().getSyncUIOnShareOperations())
		{
			_listEntry = listEntry;
			_added = added;
			_modified = modified;
			_removed = removed;
			_sendEmail = sendEmail;
			_message = message;
		}

		protected internal override void run()
		{
			base.run();
			// Removals go first, so a principal removed and added again ends up shared.
			if (_removed != null)
			{
				for (int i = 0; i < _removed.Length; ++i)
				{
					_fileShareManager.removeShare(_listEntry, _removed[i]);
				}
			}
			if (_modified != null && _modified.Length > 0)
			{
				_fileShareManager.updateShare(_listEntry, _modified, isPublic(_modified));
			}
			if (_added != null && _added.Length > 0)
			{
				_fileShareManager.share(_listEntry, _added, isPublic(_added), _sendEmail ? _message : null);
			}
		}

		/// <summary>A public community among the assignments makes the share public.</summary>
		private static bool isPublic(ISharingAssignment[] shares)
		{
			foreach (ISharingAssignment share in shares)
			{
				if (ShareDialogBaseModel.isPublicCommunity(share))
				{
					return true;
				}
			}
			return false;
		}
	}
}
