/*
 * Shows a modal confirmation window for an enterprise license file. While building its controls,
 * the window verifies the file through LicenseVerification, shows a success or failure message,
 * and on success copies the file to the user directory at once. open runs its own event loop until
 * the window's shell is disposed, then returns the result code. The OK and Cancel buttons reach
 * performOk and performCancel through two small listener classes that hold the owning dialog. Both
 * handlers close the shell, and the code is 0 only when OK is pressed after a successful
 * verification, otherwise 1.
 */
using System;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using ikvm.@internal;
using java.lang;
using java.util.logging;
using org.eclipse.jface.dialogs;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;


namespace com.daltedor.sharepoint.preferences.preferences
{
	
	public class LicenseConfirmDialog : org.eclipse.swt.widgets.Dialog
	{
		/// <summary>
		/// A separate shell created in the constructor; open lays it out and blocks until it is
		/// disposed, which the close calls in performOk and performCancel cause.
		/// </summary>
		internal Shell dialog;
		
		private Button buttonOK = null;
		
		private Button buttonCancel = null;
		
		/// <summary>
		/// Result returned by open. It starts at 1, so any way of closing other than OK after a
		/// valid license yields 1.
		/// </summary>
		private int _result = 1;
		
		private string licToValidate;
		
		/// <summary>
		/// Set while the controls are built and read by performOk, so it stays null if building
		/// failed before verification.
		/// </summary>
		private LicenseResults licenseResults;

		private static java.util.logging.Logger Log;
		
		public virtual void performOk()
		{
			try
			{
				// Closing before setting the result still works: open only returns after this
				// handler finishes and its loop sees the disposed shell.
				dialog.close();
				if (licenseResults.isSuccess())
				{
					_result = 0;
				}
			}
			catch (global::System.Exception ex)
			{
				Log.log(java.util.logging.Level.SEVERE, "Error register license file", ex);
			}
		}
		
		private void createDialogControls(Shell parent)
		{
			try
			{
				GridLayout layout = new GridLayout();
				layout.numColumns = 1;
				layout.marginWidth = 10;
				layout.verticalSpacing = 10;
				parent.setLayout(layout);
				Group group = new Group(parent, 0);
				group.setText("");
				GridData data = new GridData(4, 4, true, true);
				group.setLayoutData(data);
				GridLayout groupLayout = new GridLayout();
				groupLayout.numColumns = 2;
				groupLayout.marginWidth = 14;
				groupLayout.marginHeight = 14;
				group.setLayout(groupLayout);
				Label lbl = new Label(group, 0);
				// Verification, and on success the copy below, happen here, when open builds the
				// controls and before the user chooses a button.
				licenseResults = LicenseVerification.verifyEntLicense(licToValidate);
				if (licenseResults.isSuccess())
				{
					lbl.setText(PreferenceMessages.LicensePageConfirmDlgLicenseOK + PreferenceMessages.LicensePageConfirmRestart);
					LicenseVerification.copyLicToUserDir(licToValidate);
				}
				else
				{
					lbl.setText(PreferenceMessages.LicensePageConfirmDlgLicenseBad);
				}
				Composite container = new Composite(parent, 0);
				container.setLayoutData(new GridData(131072, 1024, false, false));
				GridLayout layout2 = new GridLayout();
				layout2.numColumns = 2;
				layout2.marginWidth = JUIUtil.scale(10);
				layout2.marginHeight = JUIUtil.scale(10);
				container.setLayout(layout2);
				buttonOK = new Button(container, 8);
				GridData buttonsGridData = new GridData(131072, 1024, true, true);
				buttonsGridData.minimumWidth = JUIUtil.scale(70);
				buttonOK.setLayoutData(buttonsGridData);
				buttonOK.setText(IDialogConstants.OK_LABEL);
				buttonOK.addListener(13, new LicenseConfirmDialog.OkButtonListener(this));
				// Makes OK the shell's default button, so pressing Enter runs performOk.
				container.getShell().setDefaultButton(buttonOK);
				buttonCancel = new Button(container, 8);
				GridData grid = new GridData(4, 4, true, true);
				grid.minimumWidth = JUIUtil.scale(70);
				buttonCancel.setLayoutData(grid);
				buttonCancel.setText(IDialogConstants.CANCEL_LABEL);
				buttonCancel.addListener(13, new LicenseConfirmDialog.CancelButtonListener(this));
			}
			catch (global::System.Exception ex)
			{
				Log.log(java.util.logging.Level.SEVERE, "Error createContents LicenseConfirm Dialog", ex);
			}
		}
		
		static LicenseConfirmDialog()
		{
			Log = java.util.logging.Logger.getLogger(ClassLiteral<LicenseConfirmDialog>.Value.getName());
		}

		public LicenseConfirmDialog(Shell shell, string realLicFileName) : base(shell)
		{
			dialog = new Shell(this.getParent(), 67680);
			licToValidate = realLicFileName;
		}
		
		public virtual int open()
		{
			Display display = this.getParent().getDisplay();
			dialog.setText(PreferenceMessages.LicensePageConfirmDlgTitle);
			// pack below replaces this scaled size with the size the controls need.
			dialog.setSize(JUIUtil.scale(2200), JUIUtil.scale(1600));
			createDialogControls(dialog);
			dialog.pack();
			dialog.open();
			// Standard SWT modal loop: dispatch pending events and sleep when there are none,
			// until a button handler closes the shell.
			while (!dialog.isDisposed())
			{
				if (!display.readAndDispatch())
				{
					display.sleep();
				}
			}
			return _result;
		}
		
		public virtual void performCancel()
		{
			try
			{
				dialog.close();
				_result = 1;
			}
			catch (global::System.Exception ex)
			{
				Log.log(java.util.logging.Level.SEVERE, "Error register license file", ex);
			}
		}
		
		internal class OkButtonListener : java.lang.Object, Listener
		{
			internal LicenseConfirmDialog owner;
			
			internal OkButtonListener(LicenseConfirmDialog lcd)
			{
				owner = lcd;
			}

			public virtual void handleEvent(Event @event)
			{
				owner.performOk();
			}
		}
		
		internal class CancelButtonListener : java.lang.Object, Listener
		{
			internal LicenseConfirmDialog owner;
			
			internal CancelButtonListener(LicenseConfirmDialog lcd)
			{
				owner = lcd;
			}

			public virtual void handleEvent(Event @event)
			{
				owner.performCancel();
			}
		}
	}
}
