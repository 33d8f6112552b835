using System;
using ikvm.runtime;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.resource;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.ui.widgets {
	/// <summary>   Input dialog ex. </summary>

	public class InputDialogEx : Dialog {
		/// <summary>
		/// Dialog that asks for one line of text, runs the optional validator on every edit and
		/// keeps OK disabled while the validator reports an error.
		/// </summary>
		private string _title;
		private string _messageText;
		private string _errorMessage;
		private string _value;
		private string _editExt;
		private string _okText;
		private string _cancelText;
		private IInputValidator _validator;
		private Image _image;
		private Label _message;
		private Text _text;
		private Label _extLabel;
		private Text _errorLabel;
		private Button _ok;
		private Button _cancel;

		/// <summary>   Validate input. </summary>

		protected internal virtual void validateInput(){
			if (_validator != null) {
				// A null result from the validator means the entry is valid; any string, even
				// blank, is passed on as the message.
				setErrorMessage(_validator.isValid(_text.getText()));
			}
		}

		/// <summary>   Sets an error message. </summary>
		///
		/// <param name="errorMessage"> Message describing the error. </param>

		public virtual void setErrorMessage(string errorMessage) {
		_errorMessage = errorMessage;
		if (_errorLabel != null && !_errorLabel.isDisposed()) {
			// A blank two-line text keeps the label's height when there is no error, so the dialog
			// does not shrink and grow as errors come and go.
			_errorLabel.setText(_errorMessage != null ? _errorMessage : " \n ");
			// A message made only of whitespace hides the label but still counts as an error for
			// the OK button below.
			bool hasError = _errorMessage != null && StringConverter.removeWhiteSpaces(errorMessage).Length > 0;
			_errorLabel.setEnabled(hasError);
			_errorLabel.setVisible(hasError);
			_errorLabel.getParent().update();

			//Access to the ok button
			if (_ok != null)
				 _ok.setEnabled(errorMessage == null);
		}
	}

		public InputDialogEx(Shell parentShell,string dialogTitle,string dialogMessage,string initialValue,string editBoxExt,string ok,string 
			cancel,Image image,IInputValidator validator) :base(parentShell) {
			_title = dialogTitle;
			_messageText = dialogMessage;
			_value = initialValue == null?(""):(initialValue);
			_editExt = editBoxExt;
			_okText = ok == null?(IDialogConstants.OK_LABEL):(ok);
			_cancelText = cancel == null?(IDialogConstants.CANCEL_LABEL):(cancel);
			_validator = validator;
			_image = image;
			// Runs before any widget exists, so only the field is set; the error label picks this
			// value up when it is created.
			setErrorMessage("");
		}

		/// <summary>   Gets the value. </summary>
		///
		/// <returns>   The value. </returns>

		public virtual string getValue() {
			return _value;
		}

		/// <summary>   Button pressed. </summary>
		///
		/// <param name="buttonId"> The button ide. </param>

		protected internal override void buttonPressed(int buttonId) {
			if (buttonId == IDialogConstants.OK_ID) {
				// The text is read here because the widgets are disposed once the dialog closes,
				// after which only the stored value is left.
				_value = _text.getText();
			} else {
				// Any button other than OK, including Cancel, leaves getValue returning null.
				_value = null;
			}
			base.buttonPressed(buttonId);
		}

		/// <summary>   Configure shell. </summary>
		///
		/// <param name="shell">    The shell. </param>

		protected internal override void configureShell(Shell shell) {
			base.configureShell(shell);
			if (_title != null) {
				shell.setText(_title);
			}
			if (_image != null) {
				shell.setImage(_image);
			}
		}

		protected internal override void setShellStyle(int style) {
			// The style passed in is ignored; the shell is always a modal dialog with trim.
			base.setShellStyle(SWT.DIALOG_TRIM | SWT.APPLICATION_MODAL);
		}

		/// <summary>   Creates buttons for button bar. </summary>
		///
		/// <param name="parent">   The parent. </param>

		protected internal override void createButtonsForButtonBar(Composite parent)
	 {
			_ok = createButton(parent,IDialogConstants.OK_ID,_okText,true);
			_cancel = createButton(parent,IDialogConstants.CANCEL_ID,_cancelText,false);
			// The text field is filled here and not in createDialogArea because setText fires the
			// modify listener, which needs the OK button to exist already.
			_text.setFocus();
			if (_value != null) {
				_text.setText(_value);
				_text.selectAll();
			}
		}

		/// <summary>   Creates the dialog area. </summary>
		///
		/// <param name="parent">   The parent. </param>
		///
		/// <returns>   The new dialog area. </returns>

		protected internal override Control createDialogArea(Composite parent) {
			Composite composite = (Composite)base.createDialogArea(parent);
			GridLayout gridLayout = new GridLayout(2,false);
			gridLayout.marginWidth = convertHorizontalDLUsToPixels(20);
			composite.setLayout(gridLayout);
			if (_messageText != null) {
				_message = new Label(composite,SWT.WRAP);
				_message.setText(_messageText);
				// widthHint gives the wrapping label a fixed width so the dialog width is bounded
				// and long messages wrap.
				GridData gridData = new GridData(GridData.GRAB_HORIZONTAL | GridData.GRAB_VERTICAL | GridData.HORIZONTAL_ALIGN_FILL | GridData.VERTICAL_ALIGN_CENTER);
				gridData.horizontalSpan = 2;
				gridData.widthHint = convertHorizontalDLUsToPixels(300);
				_message.setLayoutData(gridData);
				_message.setFont(parent.getFont());
			}
			{
				// Text field
				var gridData = new GridData(GridData.GRAB_HORIZONTAL | GridData.GRAB_VERTICAL | GridData.HORIZONTAL_ALIGN_FILL | GridData.VERTICAL_ALIGN_CENTER);
				gridData.horizontalSpan = 1;
				gridData.grabExcessHorizontalSpace = true;
				_text = new Text(composite,SWT.SINGLE | SWT.BORDER);
				_text.setLayoutData(gridData);
				_text.addModifyListener(new TextModifyListener(this));
			}
			// Editor extension if existes
			if (_editExt != null) {
				var lblData = new GridData(GridData.GRAB_VERTICAL | GridData.VERTICAL_ALIGN_CENTER);
				lblData.horizontalSpan = 1;
				lblData.grabExcessHorizontalSpace = false;
				_extLabel = new Label(composite,SWT.NONE);
				_extLabel.setLayoutData(lblData);
				_extLabel.setText(_editExt);
				_extLabel.setFont(parent.getFont());
			}
			{
				// Error label
				if (_validator != null) {
					// The error label exists only when there is a validator, so without one
					// setErrorMessage only stores the message.
					_errorLabel = new Text(composite,SWT.READ_ONLY | SWT.WRAP);
					GridData errorLayoutData = new GridData(GridData.FILL_HORIZONTAL);
					errorLayoutData.horizontalSpan = 2;
					_errorLabel.setLayoutData(errorLayoutData);
					_errorLabel.setBackground(_errorLabel.getDisplay().getSystemColor(SWT.COLOR_WIDGET_BACKGROUND));
					// Applies the message stored before the label existed, which hides the label
					// and disables OK until the first edit.
					setErrorMessage(_errorMessage);
				}
			}
			applyDialogFont(composite);
			return composite;
		}

		/// <summary>   Gets ok button. </summary>
		///
		/// <returns>   The ok button. </returns>

		protected internal virtual Button getOkButton() {
			return _ok;
		}

		/// <summary>   Gets the text. </summary>
		///
		/// <returns>   The text. </returns>

		protected internal virtual Text getText() {
			return _text;
		}

		/// <summary>   Gets the validator. </summary>
		///
		/// <returns>   The validator. </returns>

		protected internal virtual IInputValidator getValidator() {
			return _validator;
		}

		internal class TextModifyListener : java.lang.Object, ModifyListener {
			internal InputDialogEx dialog;

			internal TextModifyListener(InputDialogEx ide) {
				dialog = ide;
			}

			public virtual void modifyText(ModifyEvent e) {
				dialog.validateInput();
			}
		}
	}
}
