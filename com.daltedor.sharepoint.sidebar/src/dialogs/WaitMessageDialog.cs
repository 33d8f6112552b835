/*
 * Shows a modal message dialog with no buttons that fades in when its shell is configured and
 * fades out when it is closed. configureShell makes the shell fully transparent and schedules a
 * runnable on the display timer, which raises the alpha a step at a time until the shell is
 * opaque. close sets the shared _closing flag, which stops that runnable. It then lowers the alpha
 * step by step while pumping UI events, and calls the base close once the alpha reaches 0, stops
 * changing, or two seconds pass. The dialog area holds one wrapping label, centered on the parent
 * shell unless the constructor says otherwise.
 */
using System;
using java.lang;
using org.eclipse.jface.dialogs;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using Color = org.eclipse.swt.graphics.Color;
using Label = org.eclipse.swt.widgets.Label;
using Math = java.lang.Math;
using Object = java.lang.Object;
using String = System.String;
using com.daltedor.common;
using com.daltedor.common.win32;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	
	/// <summary>
	/// Message dialog that waits for x milliseconds. This dialog also supports fade-in feature. 
	/// </summary>
    public class WaitMessageDialog : Dialog
	{
		private const int TimerDelay = 1;
		private const int AlphaFactor = 5;

		/// <summary>
		/// Title </summary>
		private String _title;
		private String _message;
		/// <summary>
		/// Written by close and read by the fade-in runnable, so a fade-in still pending on the
		/// timer stops as soon as fading out begins.
		/// </summary>
		private bool _closing = false;
		private bool dialogCentered;

		public WaitMessageDialog(String title, String message, Shell shell) : base(shell)
		{
			_title = title;
			_message = message;
			dialogCentered = true;
		}

		// Handle Dialog close() and fade-out
		public override bool close()
		{
			_closing = true;
			// Caps the fade-out at two seconds, so a shell whose alpha never reaches 0 cannot hold
			// up the close.
			long endTime = java.lang.System.currentTimeMillis() + 2000;
			while (this.getShell() != null && (java.lang.System.currentTimeMillis() < endTime))
			{
				int currentAlpha = AlphaBlendUtils.getAlpha(this.getShell());
				if (currentAlpha == 0)
				{
					break;
				}
				// The step grows as the shell gets more transparent: alpha 200 drops by 10, alpha
				// 100 by 15 and alpha 50 by 20; Math.max keeps the result from going below 0.
				int newAlpha = currentAlpha <= 128 ? (currentAlpha <= 64 ? 4 : 3) : 2;
				AlphaBlendUtils.setAlpha(this.getShell(), Math.max(0, currentAlpha - newAlpha * AlphaFactor));
				// If setting the alpha had no effect, the loop stops here instead of spinning
				// until the deadline.
				if (AlphaBlendUtils.getAlpha(this.getShell()) >= currentAlpha)
				{
					break;
				}
				long currTime = java.lang.System.currentTimeMillis();
				// Spins until the millisecond clock ticks over while dispatching UI events, so
				// each fade step lasts at least about a millisecond and the UI keeps running.
				while (java.lang.System.currentTimeMillis() == currTime)
				{
					// Let the UI loop run while we're waiting (faster fade out)
					Display.getDefault().readAndDispatch();
				}
			}
			return base.close();
		}

		/// <summary>
		/// Constructor for WaitMessageDialog
		/// </summary>
		/// <param name="title"> The title
		///  </param>
		/// <param name="message"> The message
		///  </param>
		/// <param name="shell"> To center on that shell </param>
		/// <param name="dialogCentered"> To center or not to center...
		///  </param>

		public WaitMessageDialog(String title, String message, Shell shell, bool dialogCentered) : this(title, message, shell)
		{
			this.dialogCentered = dialogCentered;
		}

		protected internal override void configureShell(Shell newShell)
		{
			base.configureShell(newShell);
			((Decorations) newShell).setText(_title);
			((Decorations) newShell).setImage(null);
			// The shell starts fully transparent, and the runnable below brings it up to opaque.
			AlphaBlendUtils.setAlpha(newShell, 0);

			// Handle fade-in
			Runnable timerExec = new RunnableAnonymousInnerClassHelper(this, newShell);
            Display.getDefault().timerExec(TimerDelay, timerExec);
		}

		private class RunnableAnonymousInnerClassHelper : Object, Runnable
		{
			private readonly WaitMessageDialog outerInstance;

			private Shell s;

			public RunnableAnonymousInnerClassHelper(WaitMessageDialog outerInstance, Shell s)
			{
				this.outerInstance = outerInstance;
				this.s = s;
			}
			public virtual void run()
			{
				if (s.isDisposed() || outerInstance._closing)
				{
					return;
				}
				// Adds 5 per tick and clamps at 255, so going from 0 to opaque takes 51 ticks.
				AlphaBlendUtils.setAlpha(s, Math.min(255, AlphaBlendUtils.getAlpha(s) + AlphaFactor));

				// Reschedules itself on the display timer until the alpha reaches 255.
				if (AlphaBlendUtils.getAlpha(s) != 255)
				{
					Display.getDefault().timerExec(TimerDelay, this);
				}
			}
		}

		protected internal override void setShellStyle(int style)
		{
			// Ignores the requested style, so the shell always gets a border, a title and a close
			// box, and always blocks the application.
			base.setShellStyle(SWT.BORDER | SWT.TITLE | SWT.CLOSE | SWT.APPLICATION_MODAL);
		}

		protected internal override Point getInitialLocation(Point dialogSize)
		{
			if (dialogCentered)
			{
				return JUIUtil.getCenterDialogLocation(dialogSize, this.getShell());
			}
			return base.getInitialLocation(dialogSize);
		}

		protected internal override Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite) base.createDialogArea(parent);
			GridLayout layout = new GridLayout();
			layout.numColumns = 1;
			layout.marginHeight = JUIUtil.scale(25);
			layout.marginWidth = JUIUtil.scale(34);
			composite.setLayout(layout);
			GridData gd = new GridData();
			Label text = new Label(composite, SWT.WRAP);
            text.setText(_message);
            text.setLayoutData(gd);
			return composite;
		}

		// Handled by us
		protected internal override Control createButtonBar(Composite arg0)
		{
			// Returning null leaves the dialog with no button bar at all.
			return null;
		}
	}

}
