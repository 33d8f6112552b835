using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.mentions;
using com.daltedor.sharepoint.view;
using com.daltedor.social;

namespace com.daltedor.sharepoint.sidebar.operations
{
	/// <summary>
	/// Shares an item with Microsoft Teams. For an e-mail just saved to a channel's folder it opens
	/// the dialog posting the e-mail card to that channel; otherwise it opens the share page
	/// (ShareToTeamsOverride names its address) for the item's address.
	/// </summary>
	public class ShareToTeamsOperation : SidebarItemsOperation.ContextMenu
	{
		private const string TeamsShareUrl = "{0}?href={1}&msgText={2}";

		private readonly EmailDetails _email;

		private readonly IOffice365TeamChannel _channel;

		public ShareToTeamsOperation(SideBarViewPart sidebar, ViewItem item)
			: this(sidebar, item, null, null)
		{
		}

		public ShareToTeamsOperation(SideBarViewPart sidebar, ViewItem item, EmailDetails email, IOffice365TeamChannel channel)
			: base(ShareDialogMessages.ShareToTeamsOperationName, sidebar, 0, item)
		{
			_email = email;
			_channel = channel;
		}

		public override ContextMenuAction createAction()
		{
			return new OperationMenuAction(this, "share", ShareDialogMessages.ShareToTeamsOperationName);
		}

		public override bool isEnabled()
		{
			if (_channel != null)
			{
				return _email != null;
			}
			ViewItem item = _items.Length == 1 ? _items[0] : null;
			return item != null && Office365Configuration.SupportMicrosoftTeams.isTrue() && JFileUtil.isHttpUrl(item.getFullUrl());
		}

		/// <summary>
		/// Everything happens on the UI thread, so the operation has no background part.
		/// </summary>
		protected internal override bool onUIStart()
		{
			if (_channel != null)
			{
				new SimpleMentionDialog(_sidebar, _channel, _email).open();
			}
			else
			{
				ViewItem item = _items[0];
				string message = JTextUtil.format(ShareDialogMessages.ShareToTeamsMessage, item.getName());
				org.eclipse.swt.program.Program.launch(JTextUtil.format(TeamsShareUrl, SidebarConfiguration.ShareToTeamsOverride.getValue(), JFileUtil.encodeUrl(item.getFullUrl()), JFileUtil.encodeUrl(message)));
			}
			return false;
		}
	}
}
