/*
 * Builds a status-posting dialog on top of ComicsTextPostDialog, taking its text, labels, title
 * and icon from an IMicroBloggerInfo and from the social configuration. The constructor sets
 * _oldStatus to a non-null string, which createText, keyReleased and getInitText then use to show
 * or restore the earlier status. An optional footer of an image plus italic text is added in
 * createDialogArea, but only if setBottomLabelParams supplied both values beforehand. Newlines in
 * the earlier status are swapped for JTextUtil.NEW_LINE_REPLACE when it is written into the text
 * widget, and rememberText swaps them back in the stored _text.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	[global::IKVM.Attributes.Implements(new string[] {})]
	[global::IKVM.Attributes.SourceFile("MicroBloggerDialog.java")]
	public class MicroBloggerDialog : com.daltedor.sharepoint.sidebar.dialogs.ComicsTextPostDialog
	{
		// Earlier status to display. It is never null after construction and is empty when no
		// status should be shown.
		private string _oldStatus;
		
		// Supplies the titles and the showOldComment switch that several overrides branch on.
		private com.daltedor.sharepoint.sidebar.social.IMicroBloggerInfo _microBloggerInfo;
		
		// Footer image, used only together with _optionalBottomText.
		private org.eclipse.swt.graphics.Image _optionalImageText;
		
		private string _optionalBottomText;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool hadStatus()
		{
			// Relies on the constructor having replaced null with an empty string, so no null
			// check is needed here.
			if (_oldStatus.Length > 0)
				return true;
			return false;
		}
		
		[Modifiers(global::IKVM.Attributes.Modifiers.Public)]
		[Signature("(Lorg/eclipse/swt/widgets/Shell;Lorg/eclipse/swt/graphics/Point;Ljava/lang/String;Lcom/" +
			    "daltedor/sharepoint/sidebar/social/IMicroBloggerInfo;)V")]
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MicroBloggerDialog(global::org.eclipse.swt.widgets.Shell shell, global::org.eclipse.swt.graphics.Point absoluteCoordinates, string oldStatus, com.daltedor.sharepoint.sidebar.social.IMicroBloggerInfo microBloggerInfo) : 
				base(shell, absoluteCoordinates)
		{
			_microBloggerInfo = microBloggerInfo;
            // Keeps the passed status only when showOldComment is true and the status is non-null.
            // For example, showOldComment false with "Busy" still yields "". microBloggerInfo must
            // be non-null because it is dereferenced here.
            _oldStatus = _microBloggerInfo.showOldComment() && oldStatus != null ? oldStatus : "";
		}
		
		[Modifiers(global::IKVM.Attributes.Modifiers.Public)]
		[Signature("(Lorg/eclipse/swt/graphics/Image;Ljava/lang/String;)V")]
		public virtual void setBottomLabelParams(global::org.eclipse.swt.graphics.Image optionalImageText, string optionalBottomText)
		{
			// Must be called before createDialogArea runs, or the footer is not built. Passing
			// null for either value also leaves the footer out.
			_optionalImageText = optionalImageText;
			_optionalBottomText = optionalBottomText;
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 130, 162, 142, 145, 109, 141, 105, 141, 105, 109
		, 172})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override global::org.eclipse.swt.widgets.Control createDialogArea(global::org.eclipse.swt.widgets.Composite parent)
		{
			global::org.eclipse.swt.widgets.Composite area = ((global::org.eclipse.swt.widgets.Composite) (base.createDialogArea(parent)));
			if (_optionalImageText != null && _optionalBottomText != null)
			{
				// Two-column container: the image label fills the first cell and the italic text
				// label the second, separated by a scaled spacing of 5.
				global::com.daltedor.common.controls.TightContainer _footerComposite = new global::com.daltedor.common.controls.TightContainer(area, global::org.eclipse.swt.SWT.NONE, 2, false, 0
					, 0);
				_footerComposite.setHorizontalSpacing(global::com.daltedor.common.JUIUtil.scale(5));
				global::org.eclipse.swt.widgets.Label lbl = new global::org.eclipse.swt.widgets.Label(_footerComposite, global::org.eclipse.swt.SWT.NONE);
				lbl.setImage(_optionalImageText);
				global::org.eclipse.swt.widgets.Label dateSiteCollectionLbl = new global::org.eclipse.swt.widgets.Label(_footerComposite, global::org.eclipse.swt.SWT.NONE);
				dateSiteCollectionLbl.setText(_optionalBottomText);
				dateSiteCollectionLbl.setFont(global::com.daltedor.common.JUIUtil.getItalicFont());
			}
			return (global::org.eclipse.swt.widgets.Control) ((global::org.eclipse.swt.widgets.Control) area);
		}
		
		[Modifiers(global::IKVM.Attributes.Modifiers.Protected)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override string getOkLabel()
		{
			// Keeps the base label while the old comment is shown. Otherwise the button uses the
			// DialogMessages.Post text.
			return _microBloggerInfo.showOldComment() ? base.getOkLabel() : com.daltedor.sharepoint.sidebar.dialogs.DialogMessages.Post;
		}
		
		[LineNumberTable(new byte[] {
			159, 123, 66, 136, 113, 
			113, 127, 29
		})]
		[Modifiers(global::IKVM.Attributes.Modifiers.Protected)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void createText(global::org.eclipse.swt.widgets.Composite parent)
		{
			// The base call is expected to create _textToPost, so it comes before the casts below
			// that style it.
			base.createText(parent);
			((global::com.daltedor.sharepoint.sidebar.toolkit.ComicsLabel) _textToPost).setForeground(global::com.daltedor.sharepoint.sidebar.toolkit.Colors.TITLE_TEXT);
			((global::org.eclipse.swt.widgets.Control) _textToPost).setFont(global::com.daltedor.common.JUIUtil.getItalicFont());
			// With no earlier status, shows the UpdateYourStatus message followed by "..." as a
			// prompt. Otherwise it shows the earlier status unchanged.
			_textToPost.setFullText(!hadStatus() ? new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object) global::com.daltedor.sharepoint.sidebar.SideBarMessages.UpdateYourStatus)).append("..."
				).toString() : _oldStatus);
		}
		
		[Modifiers(global::IKVM.Attributes.Modifiers.Protected)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void keyReleased(global::org.eclipse.swt.events.KeyEvent ke)
		{
			global::org.eclipse.swt.custom.StyledText st = ((global::org.eclipse.swt.custom.StyledText) ke.widget);
			// Only when the event carries no display and an earlier status exists, the widget text
			// is set back to that status with newlines replaced. The caret is placed after its
			// last character, and then the base handler runs.
			if (ke.display == null)
			{
				if (hadStatus())
				{
					string s = _oldStatus.Replace("\n", com.daltedor.common.JTextUtil.NEW_LINE_REPLACE);
					st.setText(s);
					st.setSelection(s.Length);
				}
			}
			base.keyReleased(ke);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Modifiers(global::IKVM.Attributes.Modifiers.Protected)]
		protected internal override global::org.eclipse.swt.graphics.Image getIcon()
		{
			return com.daltedor.common.FabricImages.MICROBLOG.getImage();
		}
		
		[Modifiers(global::IKVM.Attributes.Modifiers.Protected)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override string getTitle()
		{
			return _microBloggerInfo.getDialogTitle();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Modifiers(global::IKVM.Attributes.Modifiers.Protected)]
		protected internal override string getBalloonTitle()
		{
			return _microBloggerInfo.getBalloonTitle();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Modifiers(global::IKVM.Attributes.Modifiers.Protected)]
		protected internal override bool initTextVisible()
		{
			// Returns true only when eco features are on and the old comment is hidden; every
			// other combination gives false.
			if (com.daltedor.sharepoint.sidebar.extensions.SocialProvider.ECO_FEATURES.isTrue() && !_microBloggerInfo.showOldComment()) return true;
			return false;
		}
		
		[Modifiers(global::IKVM.Attributes.Modifiers.Protected)]
		protected internal override string getInitText()
		{
			// Empty string when no earlier status is kept.
			return _oldStatus;
		}
		
		[Modifiers(global::IKVM.Attributes.Modifiers.Protected)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override int getPostTextMaxLength()
		{
			// The limit comes from the shared social configuration, not from _microBloggerInfo.
			return com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration.getSocialConfiguration().getPostTextMaxLength();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Modifiers(global::IKVM.Attributes.Modifiers.Protected)]
		protected internal override void rememberText()
		{
			base.rememberText();
			// Reverses the replacement made in keyReleased, so "a" + NEW_LINE_REPLACE + "b"
			// becomes "a\nb". It acts on _text after the base call has run.
			_text = _text.Replace(com.daltedor.common.JTextUtil.NEW_LINE_REPLACE, "\n");
		}
	}
}
