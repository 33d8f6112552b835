using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.social;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.mentions
{
	/// <summary>
	/// Asks for the text posted with an e-mail to a Teams channel; "@" in the text suggests the
	/// channel's members to mention. OK posts the e-mail card with the text and the mentions.
	/// </summary>
	public class SimpleMentionDialog : org.eclipse.jface.dialogs.Dialog
	{
		private readonly SideBarViewPart _sidebar;

		private readonly IOffice365TeamChannel _channel;

		private readonly EmailDetails _email;

		private MentionsHelper _mentions;

		public SimpleMentionDialog(SideBarViewPart sidebar, IOffice365TeamChannel channel, EmailDetails email)
			: base(sidebar.getDialogsShell())
		{
			_sidebar = sidebar;
			_channel = channel;
			_email = email;
		}

		protected internal override void configureShell(Shell shell)
		{
			base.configureShell(shell);
			shell.setText(SideBarMessages.SendPostToChannelSuggestionDialogHeader);
		}

		protected internal override Control createDialogArea(Composite parent)
		{
			Composite area = (Composite)base.createDialogArea(parent);
			Label instructions = new Label(area, SWT.WRAP);
			instructions.setText(SideBarMessages.SendPostToChannelInstructions);
			instructions.setLayoutData(new GridData(SWT.FILL, SWT.TOP, true, false));
			_mentions = new MentionsHelper(area, SWT.MULTI | SWT.WRAP | SWT.BORDER | SWT.V_SCROLL, _channel);
			GridData textData = new GridData(SWT.FILL, SWT.FILL, true, true);
			textData.widthHint = 400;
			textData.heightHint = 120;
			_mentions.getStyledText().setLayoutData(textData);
			return area;
		}

		protected internal override void okPressed()
		{
			java.util.ArrayList mentioned = new java.util.ArrayList();
			for (java.util.Iterator it = _mentions.getOrderedMentions().iterator(); it.hasNext(); )
			{
				mentioned.add(((Mention)it.next()).getMentioned());
			}
			new PostCardToChannel(_sidebar, _email, _channel, mentioned, _mentions.getStyledText().getText()).start();
			base.okPressed();
		}
	}
}
