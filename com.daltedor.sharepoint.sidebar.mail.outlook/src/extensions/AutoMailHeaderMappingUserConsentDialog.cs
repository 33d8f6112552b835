/*
 * Asks the user, in a dialog, whether to turn on automatic mail header mapping for a Teams or a
 * SharePoint target. It shows a scaled preview image above a bold question, a details text and a
 * do-not-ask-again check box. The constructor picks the target through isTeam. createDialogArea
 * builds the controls and lays them out once, so the image can be sized from the details text,
 * then loads the image through a static per-target cache. Ticking the check box disables Yes and
 * shows a callout shortly after. A handled button press stores the check box state, which callers
 * read through DoNotAskAgain once the dialog has closed.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar;
using IKVM.Attributes;
using java.lang;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
namespace com.daltedor.sharepoint.sidebar.mail.outlook.extensions
{
	
	
	public class AutoMailHeaderMappingUserConsentDialog : org.eclipse.jface.dialogs.Dialog
	{
		
		/// <summary>
		/// Both images are shared by every dialog instance once loaded and scaled. Nothing here
		/// resets them, so later dialogs reuse the size computed for the first label of that
		/// target.
		/// </summary>
		internal static Image _imgTeams;
		
		internal static Image _imgSharePoint;
		
		[Modifiers(Modifiers.Final)]
		internal string _imageNameTeams;
		
		[Modifiers(Modifiers.Final)]
		internal string _imageNameSharePoint;
		
		/// <summary>
		/// Stays false until a button handled in buttonPressed copies the check box state into it.
		/// </summary>
		internal Boolean _doNotAskAgain;
		
		internal Button _checkBox;
		
		internal Button _btnYes;
		
		internal Boolean _isTeam;
		
		[LineNumberTable(new byte[] {159, 131, 98, 234, 54, 108, 140, 237, 72, 108, 104})]
		public AutoMailHeaderMappingUserConsentDialog(org.eclipse.swt.widgets.Shell shell, Boolean isTeam) : 
				base(shell)
		{
			this._imageNameTeams = "/images/TeamsView.png";
			this._imageNameSharePoint = "/images/SharePointView.png";
			this._doNotAskAgain = java.lang.Boolean.valueOf(false);
			this.setShellStyle(67648);
			this._isTeam = isTeam;
		}
		
		[LineNumberTable(52)]
		public virtual Boolean DoNotAskAgain()
		{
			return this._doNotAskAgain;
		}
		
		[LineNumberTable(new byte[] {159, 128, 98, 123, 135, 123, 109, 110, 104, 138, 110, 115, 119, 103, 132, 110, 137, 135, 125, 106})]
		private void setScaledImage(Label label)
		{
			Image image = !this._isTeam.booleanValue() ? AutoMailHeaderMappingUserConsentDialog._imgSharePoint : AutoMailHeaderMappingUserConsentDialog._imgTeams;
			if (image == null)
			{
				string name = !this._isTeam.booleanValue() ? "/images/SharePointView.png" : "/images/TeamsView.png";
				// The label width must already be set. createDialogArea sizes the label from the
				// details label before calling this method.
				int width = ((Control)label).getSize().x;
				image = JUIUtil.loadImage(((Object)this).getClass(), name);
				ImageData imageData = image.getImageData();
				if (imageData.width != width)
				{
					// Keeps the aspect ratio. A 600x400 image on a 300 pixel label gives a ratio
					// of 2.0 and a 300x200 copy, after which the unscaled image is disposed.
					float ratio = (float)imageData.width / (float)width;
					int height = (int)Math.round((float)((float)imageData.height / ratio));
					Image image2 = new Image(((Widget)label).getDisplay(), imageData.scaledTo(width, height));
					((Resource)image).dispose();
					image = image2;
				}
				if (this._isTeam.booleanValue())
				{
					AutoMailHeaderMappingUserConsentDialog._imgTeams = image;
				}
				else
				{
					AutoMailHeaderMappingUserConsentDialog._imgSharePoint = image;
				}
			}
			((Control)label).setSize(image.getBounds().width, image.getBounds().height);
			label.setImage(image);
		}
		
		[LineNumberTable(new byte[] {159, 122, 162, 104, 106})]
		protected internal override void configureShell(Shell newShell)
		{
			base.configureShell(newShell);
			((Decorations)newShell).setImage((Image)null);
		}
		
		[LineNumberTable(new byte[] {159, 120, 98, 110, 105, 123, 105, 123, 105, 133, 106, 139, 103, 117, 113, 181, 106, 124, 111, 113, 242, 94, 103, 110, 104, 103})]
		protected internal override Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);
			Label imageLabel = new Label(composite, SWT.NONE);
			string target = !this._isTeam.booleanValue() ? SideBarMessages.AutoEMHSiteText : SideBarMessages.AutoEMHTeamText;
			Label questionLabel = new Label(composite, SWT.NONE);
			questionLabel.setText(JTextUtil.format(SideBarMessages.AutoEMHQuestionText, new object[] { target }));
			Font font = questionLabel.getFont();
			if (font != null)
			{
				FontData[] fontDatas = font.getFontData();
				if (fontDatas != null && fontDatas.Length > 0)
				{
					FontData fontData = fontDatas[0];
					// Integer math enlarges the font by about 20% and rounds down, so height 9
					// becomes 10 and height 10 becomes 12.
					fontData.setHeight(fontData.getHeight() * 12 / 10);
					fontData.setStyle(fontData.getStyle() | SWT.BOLD);
					Font boldFont = new Font(font.getDevice(), fontData);
					questionLabel.setFont(boldFont);
					JUIUtil.ensureDisposed(questionLabel, (Resource)boldFont);
				}
			}
			Label detailsLabel = new Label(composite, SWT.NONE);
			detailsLabel.setText(JTextUtil.format(SideBarMessages.AutoEMHDetailsText, new object[] { target }));
			this._checkBox = new Button(composite, SWT.CHECK);
			this._checkBox.setText(SideBarMessages.AutoEMHCheckboxText);
			this._checkBox.addSelectionListener(new CheckBoxSelectionListener(this));
			// The first layout gives the details label its real size, and the image label copies
			// that size so the image is scaled to the text width. The second layout then places
			// everything with the final image.
			composite.layout();
			imageLabel.setSize(detailsLabel.getSize());
			this.setScaledImage(imageLabel);
			composite.layout();
			return composite;
		}
		
		[LineNumberTable(new byte[] {159, 105, 130, 117, 112})]
		protected internal override void createButtonsForButtonBar(Composite parent)
		{
			// Yes is the default button. It is kept in a field so the check box listener can
			// disable it.
			this._btnYes = this.createButton(parent, 2, SideBarMessages.AutoEMHYesText, true);
			this.createButton(parent, IDialogConstants.CANCEL_ID, SideBarMessages.AutoEMHNoText, false);
		}
		
		[LineNumberTable(new byte[] {159, 103, 66, 101, 133, 119, 104, 136})]
		protected internal override void buttonPressed(int buttonId)
		{
			// Any other id is ignored and leaves the dialog open. The check box is read before
			// close, while it still exists.
			if (buttonId == 2 || buttonId == 1)
			{
				this._doNotAskAgain = java.lang.Boolean.valueOf(this._checkBox.getSelection());
				this.setReturnCode(buttonId);
				this.close();
			}
		}
		
		internal class CheckBoxSelectionListener : Object, SelectionListener
		{
			private readonly AutoMailHeaderMappingUserConsentDialog _dialog;
			
			internal CheckBoxSelectionListener(AutoMailHeaderMappingUserConsentDialog dialog)
			{
				this._dialog = dialog;
			}
			
			private void update()
			{
				Button btnYes = this._dialog._btnYes;
				// Yes stays enabled only while the check box is cleared, so a user who chooses not
				// to be asked again can only answer No.
				btnYes.setEnabled(!this._dialog._checkBox.getSelection());
				Point location = this._dialog._checkBox.getLocation();
				// Moves the callout anchor right by half the check box height, so a height of 20
				// shifts it by 10 pixels. The callout runs 100 ms later on the UI thread.
				location.x += this._dialog._checkBox.getSize().y / 2;
				this._dialog._checkBox.getDisplay().timerExec(100, new ShowCalloutTask(this, location));
			}
			
			public virtual void widgetSelected(SelectionEvent e)
			{
				this.update();
			}
			
			public virtual void widgetDefaultSelected(SelectionEvent e)
			{
				this.update();
			}
			
			internal class ShowCalloutTask : Object, Runnable
			{
				private readonly CheckBoxSelectionListener _listener;
				
				private readonly Point _location;
				
				internal ShowCalloutTask(CheckBoxSelectionListener listener, Point location)
				{
					this._listener = listener;
					this._location = location;
				}
				
				public virtual void run()
				{
					// The location is relative to the checkbox's parent and is converted to screen
					// coordinates at run time. This uses the parent as it is when the timer fires.
					Button checkBox = this._listener._dialog._checkBox;
					// The dialog may have closed before the timer fired, so a disposed check box
					// means the callout is skipped.
					if (((Widget)checkBox).isDisposed())
					{
						return;
					}
					NotificationsFactory.__nc518845ca4d5034b427fa92c.showCallout(SideBarMessages.GenericCalloutTitle, SideBarMessages.AutoEMHCalloutText, SideBarMessages.GenericCalloutButton, "", "", ((Control)checkBox).getParent().toDisplay(this._location), "BottomLeft", java.lang.Boolean.valueOf(false));
				}
			}
		}
	}
}
