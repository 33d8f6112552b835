/*
 * Abstract message dialog that adds a "do not ask me again" check box below the message and
 * reports a caller-chosen button index when the window is closed without pressing a button.
 * Subclasses react to the check box through addListener, which createCustomArea calls once with
 * the new button.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.properties;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public abstract class DoNotAskMeDialog : MessageDialog
	{
		/// <summary>
		/// Return code used both before any button is pressed and when the shell is closed from the
		/// window frame.
		/// </summary>
		private int _closeIndex;

		protected internal abstract void addListener(Button b);

		protected internal override void setShellStyle(int style)
		{
			// The requested style is ignored, so the shell is always application modal with
			// standard dialog trim.
			base.setShellStyle(SWT.APPLICATION_MODAL | SWT.DIALOG_TRIM);
		}

		protected internal override void configureShell(Shell newShell)
		{
			base.configureShell(newShell);
			newShell.setImage(null);
		}

		protected internal override Control createCustomArea(Composite parent)
		{
			new Label(parent, SWT.SHADOW_IN);
			Button button = new Button(parent, SWT.CHECK);
			button.setText(PropertyMessages.PropertiesSessionDoNotAskMeAgain);
			GridData gridData = new GridData(SWT.LEFT, SWT.FILL, false, true);
			// Indents the check box by the icon width plus 9 pixels, so with a 32-pixel icon it
			// starts 41 pixels in, roughly under the message text instead of under the icon.
			gridData.horizontalIndent = imageLabel.getImage().getBounds().width + 9;
			gridData.horizontalSpan = 2;
			button.setLayoutData(gridData);
			addListener(button);
			return button;
		}

		protected internal override void handleShellCloseEvent()
		{
			base.handleShellCloseEvent();
			// Overrides the code set by the base close handling, so closing the window reports
			// _closeIndex rather than a button index.
			setReturnCode(_closeIndex);
		}

		protected internal virtual void setButtonEnabled(int btnID, bool enabled)
		{
			getButton(btnID).setEnabled(enabled);
		}

		public override int open()
		{
			JUIUtil.openHelper(this);
			return base.open();
		}

		public DoNotAskMeDialog(Shell shell, string dialogTitle, string dialogMessage, int iconType, string[] dialogButtonLabels, int defaultIndex, int closeIndex) : base(shell, dialogTitle, null, dialogMessage, iconType, dialogButtonLabels, defaultIndex)
		{
			_closeIndex = closeIndex;
			// Preset so that a dialog closed before any button is pressed still returns
			// _closeIndex.
			setReturnCode(_closeIndex);
		}
	}
}
