/*
 * Lets the user edit upload settings held in an UploadConfiguration and writes them back only when
 * the dialog's OK button is pressed. createDialogArea copies the stored values and read-only flags
 * into fields, then builds three check boxes and a group of three radios, each disabled when its
 * setting is read-only. Nested listeners push widget state into the fields through static setters,
 * so the fields hold the pending choices while the configuration stays untouched. buttonPressed
 * compares each pending value with the stored one and saves only those that differ; any other
 * button leaves the configuration as it was.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.jface.dialogs;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

///<summary>
/// Class that deals with DocumentPublishingDialog Implementation for ECM Explorer
///</summary>
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class DocumentPublishingDialog : Dialog
	{
		private bool _askForContentType;
		private bool _warnAboutMissingRequiredFields;
		private bool _openPropertiesWindowEveryUpload;
		/// <summary>
		/// Pending check-in choice: 0, 1 or 2 for the three radios in the order they are created.
		/// </summary>
		private int _askForCheckIn;
		private int _provisionedAskForCheckIn;
		private bool _isAskForContentTypeReadOnly;
		private bool _isWarnAboutMissingRequiredFieldsReadOnly;
		private bool _isAskForCheckInReadOnly;
		private bool _isAskForCheckInAllowOverride;

		/// <summary>
		/// Fetched once in the constructor; it is the source read in createDialogArea and the
		/// target written in buttonPressed.
		/// </summary>
		private UploadConfiguration _uploadConfiguration;

		/// <summary>
		/// Static setters like this one are the path by which the nested listeners change the
		/// dialog's pending values.
		/// </summary>
		internal static void setAskForContentType(DocumentPublishingDialog dpd, bool b)
		{
			dpd._askForContentType = b;
		}

		public DocumentPublishingDialog(Shell parentShell)
			: base(parentShell)
		{
			_uploadConfiguration = UploadConfiguration.getUploadConfiguration();
		}

		protected internal override void configureShell(Shell newShell)
		{
			base.configureShell(newShell);
			newShell.setText(DialogMessages.DocumentPublishingDialogTitle);
			newShell.setImage(null);
		}

		/// <summary>
		/// The requested style is ignored: every call applies the same fixed modal style.
		/// </summary>
		protected internal override void setShellStyle(int style)
		{
			// no minimize button
			base.setShellStyle(SWT.APPLICATION_MODAL | SWT.BORDER | SWT.CLOSE | SWT.TITLE);
		}

		protected internal override Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);

			GridLayout gridLayout = new GridLayout();
			gridLayout.numColumns = 2;
			gridLayout.marginTop = JUIUtil.scale(7);
			gridLayout.marginLeft = JUIUtil.scale(10);
			gridLayout.marginRight = 0;
			gridLayout.verticalSpacing = JUIUtil.scale(10);
			composite.setLayout(gridLayout);

			// what data to layout in the layout manager
			GridData compositeGridData = new GridData(GridData.FILL_BOTH);
			composite.setLayoutData(compositeGridData);
			// The fields are reloaded from the configuration each time the dialog area is built,
			// so any earlier unsaved edits are dropped.
			_askForContentType = _uploadConfiguration.getAskForContentType();
			_warnAboutMissingRequiredFields = _uploadConfiguration.getWarnAboutMissingRequiredFields();
			_openPropertiesWindowEveryUpload = _uploadConfiguration.getOpenPropertiesWindowEveryUpload();
			_askForCheckIn = _uploadConfiguration.getAskForCheckIn();
			_provisionedAskForCheckIn = _uploadConfiguration.getProvisionedAskForCheckIn();
			_isAskForContentTypeReadOnly = _uploadConfiguration.isAskForContentTypeReadOnly();
			_isWarnAboutMissingRequiredFieldsReadOnly = _uploadConfiguration.isWarnAboutMissingRequiredFieldsReadOnly();
			_isAskForCheckInReadOnly = _uploadConfiguration.isAskForCheckInReadOnly();

			// ask for the content type upon upload
			Button askForContentTypeButton = new Button(composite, SWT.CHECK);
			askForContentTypeButton.setText(DialogMessages.DocumentPublishingDialogAskForContentType);

			// what data to layout in the layout manager
			GridData askForContentTypeButtonGridData = new GridData(GridData.FILL_BOTH);
			// Spanning both columns of the two-column grid gives each check box a full row of its
			// own.
			askForContentTypeButtonGridData.horizontalSpan = 2;
			askForContentTypeButton.setLayoutData(askForContentTypeButtonGridData);
			askForContentTypeButton.setSelection(_askForContentType);
			askForContentTypeButton.setEnabled(!_isAskForContentTypeReadOnly);
			askForContentTypeButton.addSelectionListener(new AskForContentTypeListener(this));

			// set on upload warn for check-in
			Button warnAboutMissingRequiredFieldsButton = new Button(composite, SWT.CHECK);
			warnAboutMissingRequiredFieldsButton.setText(DialogMessages.DocumentPublishingDialogWarnCheckIn);

			// what data to layout in the layout manager
			GridData warnAboutMissingRequiredFieldsButtonGridData = new GridData(GridData.FILL_BOTH);
			warnAboutMissingRequiredFieldsButtonGridData.horizontalSpan = 2;
			warnAboutMissingRequiredFieldsButton.setLayoutData(warnAboutMissingRequiredFieldsButtonGridData);
			warnAboutMissingRequiredFieldsButton.setSelection(_warnAboutMissingRequiredFields);
			warnAboutMissingRequiredFieldsButton.setEnabled(!_isWarnAboutMissingRequiredFieldsReadOnly);
			warnAboutMissingRequiredFieldsButton.addSelectionListener(new WarnAboutMissingRequiredFieldsListener(this));

			// open document properties upon upload
			Button openPropertiesWindowEveryUploadButton = new Button(composite, SWT.CHECK);
			openPropertiesWindowEveryUploadButton.setText(DialogMessages.DocumentPublishingDialogOpenPropertiesWindowEveryUpload);
			GridData openPropertiesWindowGridData = new GridData(GridData.FILL_BOTH);
			openPropertiesWindowGridData.horizontalSpan = 2;
			openPropertiesWindowEveryUploadButton.setLayoutData(openPropertiesWindowGridData);
			openPropertiesWindowEveryUploadButton.setSelection(_openPropertiesWindowEveryUpload);
			// This read-only flag is queried straight from the configuration rather than cached in
			// a field like the others.
			openPropertiesWindowEveryUploadButton.setEnabled(!_uploadConfiguration.isOpenPropertiesWindowEveryUploadReadOnly());
			openPropertiesWindowEveryUploadButton.addSelectionListener(new OpenPropertiesWindowListener(this));

			// ask the user to check in upon upload
			Label askForCheckInLabel = new Label(composite, SWT.NONE);
			GridData askForCheckInLabelGridData = new GridData(GridData.FILL_BOTH);
			askForCheckInLabelGridData.verticalIndent = 20;
			// The label takes one column, so the following radio, which spans two, cannot fit
			// beside it and starts on the next row.
			askForCheckInLabel.setLayoutData(askForCheckInLabelGridData);
			askForCheckInLabel.setText(DialogMessages.DocumentPublishingDialogAskForCheckIn);
			GridData askForCheckInYesRadioGridData = new GridData(GridData.FILL_BOTH);
			askForCheckInYesRadioGridData.horizontalSpan = 2;
			// The radios are indented under the label.
			askForCheckInYesRadioGridData.horizontalIndent = JUIUtil.scale(20);

			Button askForCheckInYesRadio = new Button(composite, SWT.RADIO);
			askForCheckInYesRadio.setLayoutData(askForCheckInYesRadioGridData);
			askForCheckInYesRadio.setText(DialogMessages.DocumentPublishingDialogYes);
			// Exactly one radio starts selected when the value is 0, 1 or 2; any other value
			// leaves all three unselected.
			askForCheckInYesRadio.setSelection(_askForCheckIn == 0);
			askForCheckInYesRadio.setEnabled(!_isAskForCheckInReadOnly);
			askForCheckInYesRadio.addSelectionListener(new AskForCheckInYesListener(this));
			GridData askForCheckInCheckInRadioGridData = new GridData(GridData.FILL_BOTH);
			askForCheckInCheckInRadioGridData.horizontalSpan = 2;
			askForCheckInCheckInRadioGridData.horizontalIndent = JUIUtil.scale(20);

			// always check in
			Button askForCheckInNoRadio = new Button(composite, SWT.RADIO);
			askForCheckInNoRadio.setLayoutData(askForCheckInCheckInRadioGridData);
			askForCheckInNoRadio.setText(DialogMessages.DocumentPublishingDialogCheckIn);
			askForCheckInNoRadio.setSelection(_askForCheckIn == 1);
			askForCheckInNoRadio.setEnabled(!_isAskForCheckInReadOnly);
			askForCheckInNoRadio.addSelectionListener(new AskForCheckInAlwaysListener(this));
			GridData askForCheckInNotCheckInRadioGridData = new GridData(GridData.FILL_BOTH);
			askForCheckInNotCheckInRadioGridData.horizontalSpan = 2;
			askForCheckInNotCheckInRadioGridData.horizontalIndent = JUIUtil.scale(20);

			// never check in
			Button askForCheckInNotCheckInRadio = new Button(composite, SWT.RADIO);
			askForCheckInNotCheckInRadio.setLayoutData(askForCheckInNotCheckInRadioGridData);
			askForCheckInNotCheckInRadio.setText(DialogMessages.DocumentPublishingDialogNotCheckIn);
			askForCheckInNotCheckInRadio.setSelection(_askForCheckIn == 2);
			askForCheckInNotCheckInRadio.setEnabled(!_isAskForCheckInReadOnly);
			askForCheckInNotCheckInRadio.addSelectionListener(new AskForCheckInNeverListener(this));
			return composite;
		}

		protected internal override void buttonPressed(int buttonId)
		{
			// Id 0 is JFace's OK id. Each setting is written only when it differs from the stored
			// value, so unchanged settings are never set again.
			if (buttonId == 0)
			{
				if (_uploadConfiguration.getAskForCheckIn() != _askForCheckIn)
				{
					_uploadConfiguration.setAskForCheckIn(_askForCheckIn);
				}
				if (_uploadConfiguration.getAskForContentType() != _askForContentType)
				{
					_uploadConfiguration.setAskForContentType(_askForContentType);
				}
				if (_uploadConfiguration.getWarnAboutMissingRequiredFields() != _warnAboutMissingRequiredFields)
				{
					_uploadConfiguration.setWarnAboutMissingRequiredFields(_warnAboutMissingRequiredFields);
				}
				if (_uploadConfiguration.getOpenPropertiesWindowEveryUpload() != _openPropertiesWindowEveryUpload)
				{
					_uploadConfiguration.setOpenPropertiesWindowEveryUpload(_openPropertiesWindowEveryUpload);
				}
			}
			// The base class still handles the press, which closes the dialog for OK and cancel.
			base.buttonPressed(buttonId);
		}

		internal static void setWarnAboutMissingRequiredFields(DocumentPublishingDialog dpd, bool b)
		{
			dpd._warnAboutMissingRequiredFields = b;
		}

		internal static void setOpenPropertiesWindowEveryUpload(DocumentPublishingDialog dpd, bool b)
		{
			dpd._openPropertiesWindowEveryUpload = b;
		}

		/// <summary>
		/// No range check is made here; the listeners pass only 0, 1 or 2.
		/// </summary>
		internal static void setAskForCheckIn(DocumentPublishingDialog dpd, int i)
		{
			dpd._askForCheckIn = i;
		}

		/// <summary>
		/// Each listener keeps a reference to its dialog and mirrors one widget into one pending
		/// field.
		/// </summary>
		internal class AskForContentTypeListener : SelectionAdapter
		{
			internal DocumentPublishingDialog _dialog;

			internal AskForContentTypeListener(DocumentPublishingDialog dpd)
			{
				_dialog = dpd;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				// The new checked state is read from the button that fired the event.
				DocumentPublishingDialog.setAskForContentType(_dialog, ((Button)((TypedEvent)e).widget).getSelection());
			}
		}

		internal class WarnAboutMissingRequiredFieldsListener : SelectionAdapter
		{
			internal DocumentPublishingDialog _dialog;

			internal WarnAboutMissingRequiredFieldsListener(DocumentPublishingDialog dpd)
			{
				_dialog = dpd;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				DocumentPublishingDialog.setWarnAboutMissingRequiredFields(_dialog, ((Button)((TypedEvent)e).widget).getSelection());
			}
		}

		internal class OpenPropertiesWindowListener : SelectionAdapter
		{
			internal DocumentPublishingDialog _dialog;

			internal OpenPropertiesWindowListener(DocumentPublishingDialog dpd)
			{
				_dialog = dpd;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				DocumentPublishingDialog.setOpenPropertiesWindowEveryUpload(_dialog, ((Button)((TypedEvent)e).widget).getSelection());
			}
		}

		internal class AskForCheckInYesListener : SelectionAdapter
		{
			internal DocumentPublishingDialog _dialog;

			internal AskForCheckInYesListener(DocumentPublishingDialog dpd)
			{
				_dialog = dpd;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				Button button = (Button)((TypedEvent)e).widget;
				// SWT sends a selection event both to the radio being deselected and to the one
				// being selected; the check ensures only the newly selected radio writes its
				// value.
				if (button.getSelection())
				{
					DocumentPublishingDialog.setAskForCheckIn(_dialog, 0);
				}
			}
		}

		internal class AskForCheckInAlwaysListener : SelectionAdapter
		{
			internal DocumentPublishingDialog _dialog;

			internal AskForCheckInAlwaysListener(DocumentPublishingDialog dpd)
			{
				_dialog = dpd;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				Button button = (Button)((TypedEvent)e).widget;
				if (button.getSelection())
				{
					// Selecting the second radio stores 1.
					DocumentPublishingDialog.setAskForCheckIn(_dialog, 1);
				}
			}
		}

		internal class AskForCheckInNeverListener : SelectionAdapter
		{
			internal DocumentPublishingDialog _dialog;

			internal AskForCheckInNeverListener(DocumentPublishingDialog dpd)
			{
				_dialog = dpd;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				Button button = (Button)((TypedEvent)e).widget;
				if (button.getSelection())
				{
					// Selecting the third radio stores 2.
					DocumentPublishingDialog.setAskForCheckIn(_dialog, 2);
				}
			}
		}
	}
}
