/*
 * Posts an email as a card to a channel and drives the sidebar's status panel while it runs. The
 * run method first shows a loading prompt on the UI thread. It then flattens the email's
 * attachments into string triples and rewrites the email's date, snippet and mentions in place
 * before one send call. A failed send becomes an exception, reported through onUIError; success
 * bumps a usage counter. Two nested classes hold a reference back to the operation: one fills the
 * status panel, the other makes a label open the channel in a browser.
 */
namespace com.daltedor.sharepoint.sidebar.operations
{
	using System;

	using SWT = org.eclipse.swt.SWT;
	using Color = org.eclipse.swt.graphics.Color;
	using Composite = org.eclipse.swt.widgets.Composite;
	using CLabel = org.eclipse.swt.custom.CLabel;
	using CursorLoadingLabel = com.daltedor.sharepoint.sidebar.controls.AnimatedLabel;
	using GridLayout = org.eclipse.swt.layout.GridLayout;
	using GridData = org.eclipse.swt.layout.GridData;
	using Label = org.eclipse.swt.widgets.Label;
	using FileTypeProvider = com.daltedor.utils.ui.FileTypeProvider;
	using UsageConfiguration = com.daltedor.configurations.UsageConfiguration;
	using UsageInfo = com.daltedor.configurations.UsageInfo;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using IOffice365Group = com.daltedor.social.IOffice365Group;
	using IOffice365TeamChannel = com.daltedor.social.IOffice365TeamChannel;
	using FabricImages = com.daltedor.common.FabricImages;
	using Utils = com.daltedor.utils.Utils;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using ISharingAssignment = com.daltedor.social.ISharingAssignment;
	using AttachmentLink = com.daltedor.social.AttachmentLink;
	using EmailDetails = com.daltedor.social.EmailDetails;

	public class PostCardToChannel : SidebarOperation
	{
		private EmailDetails _email;

		private IOffice365TeamChannel _channel;

		private string _text;

		private java.util.List _mentioned;

        private String deepLinkTemplate = "https://teams.microsoft.com/l/file/{0}?&fileType=msg&objectUrl={1}&baseUrl={2}&serviceName=teams&threadId={3}&groupId={4}";

		public PostCardToChannel(SideBarViewPart sidebar, EmailDetails email, IOffice365TeamChannel channel, java.util.List mentioned, string text) : base(SideBarMessages.SuggestPostChannelOperationName, sidebar, 0)
		{
			_email = email;
			_channel = channel;
			_mentioned = mentioned;
			_text = text;
		}

		/// <summary>
		/// Values that fail JTextUtil.notEmpty become an empty string; anything else is parsed and
		/// re-formatted by Utils, with the flags passed as shown.
		/// </summary>
		private string convertDateFormat(string createdAt)
		{
			return (JTextUtil.notEmpty(createdAt))?Utils.formatDateTimeString(Utils.parseDateTime(createdAt, false), false, true) : "";
		}

		protected internal override void run()
		{
			base.run();
			// The runnable builds the loading composite and hands it to the status panel before
			// any attachment work or sending starts.
			JUIUtil.syncExec(new AnonymousClassRunnable(this));

			java.util.List attachs = new java.util.ArrayList();
            AttachmentLink[] attachments = _email.attachments;

            // Each attachment becomes a three-string entry in order name, fabric extension, URL;
            // for "report.pdf" that is {"report.pdf", its extension, its URL}.
            for (var i = 0; i < attachments.Length; i++)
            {
                AttachmentLink attachment = attachments[i];
				string fileExtension = FileTypeProvider.getFabricFileExtension(attachment.Name);
				attachs.add(new String[]{attachment.Name, fileExtension, attachment.Url});
            }
			
            // The date, snippet and mentions are written back onto the email object, which is what
            // sendAdaptiveCard receives.
            _email.createdAt = convertDateFormat(_email.createdAt);
			// A snippet that trims to length zero, such as "   ", is replaced by the empty-snippet
			// message; otherwise the trimmed text is kept, so "  hi " becomes "hi".
			_email.bodySnippet = _email.bodySnippet.Trim()?.Length <= 0 ? SideBarMessages.TeamAdaptiveCardEmptySnippet : _email.bodySnippet.Trim();
			// Passing a zero-length typed array makes toArray return a new array sized to the
			// list; an empty list gives an empty array.
			_email.mentioned = (ISharingAssignment[])_mentioned.toArray(new ISharingAssignment[0]);
			
            // A false result from the channel is turned into an application exception, so the
            // operation fails instead of finishing as a success.
            if (!_channel.sendAdaptiveCard(_text, _email, (string[][])attachs.toArray(new string[0][])))
				Utils.throwApplicationException("");
		}

		/// <summary>
		/// Tells the user that the post failed, as the sidebar reports a failed operation.
		/// </summary>
		protected internal override void onUIError(System.Exception e)
		{
			_sidebar.informOnFailure(e, SideBarMessages.SuggestPostChannelOperationError);
		}

		protected internal override void onUISuccess()
		{
			base.onUISuccess();
			// Runs only after the base success handling, so the usage count grows once per
			// successful post.
			UsageConfiguration.Increment(UsageInfo.PostToChannel);
		}

		/// <summary>
		/// Picks the card text by count: 0 gives the no-attachment text, 1 the single one, and any
		/// other value, such as 3 or -1, the multiple text.
		/// </summary>
		private string buildCardText(int attachmentsCount)
		{
			if (attachmentsCount == 0)
			{
				return SideBarMessages.TeamsAdaptiveCardTextNoAttachement;
			}
			else if (attachmentsCount == 1)
			{
				return SideBarMessages.TeamsAdaptiveCardTextSingleAttachement;
			}
			else
			{
				return SideBarMessages.TeamsAdaptiveCardTextMultipleAttachements;
			}
		}

		internal class AnonymousClassRunnable : object, java.lang.Runnable
		{
			public AnonymousClassRunnable(PostCardToChannel enclosing_instance)
			{
				InitBlock(enclosing_instance);
			}
			private void  InitBlock(PostCardToChannel enclosing_instance)
			{
				this.enclosing_instance = enclosing_instance;
			}
			private PostCardToChannel enclosing_instance;
			public PostCardToChannel Enclosing_Instance
			{
				get
				{
					return enclosing_instance;
				}

			}
			/// <summary>
			/// Builds the loading composite and makes it the status panel's current user prompt.
			/// </summary>
			public virtual void  run()
			{
				Enclosing_Instance._sidebar.getStatusPanel().updateUserPrompt(Enclosing_Instance.createLoadingComposite());
			}
		}

		internal class AnonymousClassMouseAdapter2 : org.eclipse.swt.events.MouseAdapter
		{	

			private  org.eclipse.swt.graphics.Color c1;
			private  org.eclipse.swt.graphics.Color c2;
			public AnonymousClassMouseAdapter2(PostCardToChannel enclosing_instance, CLabel finalCl, Color c1, Color c2)
			{
				this.finalCl = finalCl;
				this.c1 = c1;
				this.c2 = c2;
				InitBlock(enclosing_instance);
			}
			private void  InitBlock(PostCardToChannel enclosing_instance)
			{
				this.enclosing_instance = enclosing_instance;
			}
			private PostCardToChannel enclosing_instance;
			private CLabel finalCl;
			public PostCardToChannel Enclosing_Instance
			{
				get
				{
					return enclosing_instance;
				}

			}
			/// <summary>
			/// Releasing the mouse opens the channel's web URL and puts back the resting color c1.
			/// </summary>
			public override void  mouseUp(org.eclipse.swt.events.MouseEvent e)
			{
				WebUtils.browseTo(Enclosing_Instance._channel.getWebUrl(), null);
				finalCl.setBackground(c1);
			}
			/// <summary>
			/// Pressing shows the pressed color c2 until mouseUp restores c1.
			/// </summary>
			public override void  mouseDown(org.eclipse.swt.events.MouseEvent e)
			{
				finalCl.setBackground(c2);
			}

		}
		private Composite createSuccessComposite(IOffice365Group group)
		{
			// Both colors are tied to the current display, so this must run on the UI thread; blue
			// is the resting background and blueHover the pressed one.
			Color blue = new Color(org.eclipse.swt.widgets.Display.getCurrent(), 87,89,166);
			Color blueHover = new Color(org.eclipse.swt.widgets.Display.getCurrent(), 98,100,177);
			Composite composite = new Composite(_sidebar.getStatusPanel().geUserPromptPanel(), SWT.NONE);
			composite.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			// One column with every margin and spacing at zero lets the label fill the whole
			// prompt area.
			GridLayout gridLayout = new GridLayout(1, false);
			gridLayout.marginHeight = 0;
			gridLayout.marginWidth = 0;
			gridLayout.marginTop = 0;
			gridLayout.marginBottom = 0;
			gridLayout.verticalSpacing = 0;
			gridLayout.horizontalSpacing = 0;
			composite.setBackground(JUIUtil.getAppBackground());
			composite.setLayout(gridLayout);
			CLabel cl = new CLabel(composite, SWT.CENTER);
			GridData gridData = new GridData(SWT.FILL, SWT.FILL, true, true);
			gridData.heightHint = 50;
			cl.setLayoutData(gridData);
			cl.setBackground(blue);
			// The app background color is reused as text color so it stands out on the blue label.
			cl.setForeground(JUIUtil.getAppBackground());
			cl.setImage(FabricImages.TeamsWhite.getImage());
			cl.setText(SideBarMessages.ContinueInTeams);
			cl.setAlignment(SWT.CENTER);
			cl.setCursor(org.eclipse.swt.widgets.Display.getCurrent().getSystemCursor(SWT.CURSOR_HAND));
			// The adapter gets blue as its resting color and blueHover as its pressed color.
			cl.addMouseListener(new AnonymousClassMouseAdapter2(this, cl, blue, blueHover));
			return composite;
		}

		/// <summary>
		/// The animated label is started here, so it animates as soon as the composite is shown.
		/// </summary>
		private Composite createLoadingComposite()
		{
			Composite loadingComposite = new Composite(_sidebar.getStatusPanel().geUserPromptPanel(), SWT.NONE);
			loadingComposite.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			// Two equal-width columns: the animation sits right-aligned in the left column and the
			// text left-aligned in the right, so both meet at the centre.
			GridLayout gridLayout = new GridLayout(2, true);
			gridLayout.marginHeight = 0;
			gridLayout.marginWidth = 0;
			gridLayout.marginTop = 0;
			gridLayout.marginBottom = 0;
			gridLayout.verticalSpacing = 0;
			gridLayout.horizontalSpacing = 0;
			loadingComposite.setBackground(JUIUtil.getAppBackground());
			loadingComposite.setLayout(gridLayout);
			CursorLoadingLabel cursorLoadingLabel = CursorLoadingLabel.forAjax(loadingComposite);
			cursorLoadingLabel.setLayoutData(new GridData(SWT.RIGHT, SWT.FILL, true, true));
			cursorLoadingLabel.start();
			Label label = new Label(loadingComposite, SWT.NONE);
			label.setText(SideBarMessages.PostingToChannel);
			GridData gridData = new GridData(SWT.LEFT, SWT.CENTER, true, true);
			// The 5-unit gap between animation and text goes through JUIUtil.scale.
			gridData.horizontalIndent = JUIUtil.scale(5);
			label.setLayoutData(gridData);
			return loadingComposite;
		}
	}
}
