/*
 * Edits one property value held as a single "url, description" string in a dialog with a URL
 * field, a description field and a test link. The constructor splits the initial value into URL
 * and description. createButtonsForButtonBar copies these into the text widgets, which exist only
 * after renderPanelContents has built them. On OK, buttonPressed rebuilds the combined string,
 * validates it and checks lengths, and only lets the base class close the dialog when every check
 * passes; any other button sets the value to null.
 */
using System;
using ikvm.runtime;
using java.lang;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.dnd;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.resource;
using org.eclipse.jface.action;
using com.daltedor.common;
using java.io;
using org.eclipse.swt.program;
using com.daltedor.contentlibrary.metadata;
using org.eclipse.core.runtime;
namespace com.daltedor.sharepoint.sidebar.properties
{
	public class URLInputDialog : PropertyDialog
	{
		/// <summary>Class initialisation hook called by dependent classes' static constructors.</summary>
		internal static void ClassInit()
		{
		}

        public URLInputDialog(Shell parentShell, string initialValue, string dialogTitle, URLFieldDefinition description, IInputValidator validator, com.daltedor.utils.validation.IValidator valueValidator, bool isURLLengthLimited)
            : base(parentShell, dialogTitle, false, valueValidator, false)
            {
				this._value = "";
				_desc = description;
				_value = JTextUtil.nullToEmpty(initialValue);
				// Splits on ", " only, so a URL that itself contains ", " loses its tail into the
				// description; everything after the first ", " is kept as the description.
				global::System.String[] values = _value.Split(new global::System.String[] { ", " }, 2, StringSplitOptions.None);
				this._url = (values.Length > 0 && values[0] != null) ? values[0] : "";
				this._urlDescription = (values.Length > 1 && values[1] != null) ? values[1] : "";
				if (_urlDescription.Equals(""))
				{
					if (this._desc.getFormat() == URLFormat.Hyperlink)
					{
						this._urlDescription = _url;
					}
				}
				this._isURLLengthLimited = isURLLengthLimited;
            }

        protected internal override object getValue()
		{
			return _value;
		}
		
		/// <summary>
		/// These static accessors let the nested TestLinkListener read the private text widgets.
		/// </summary>
		internal static Text accessUrlText(URLInputDialog urlid)
		{
			return urlid._urlText;
		}

		
		internal static Text accessUrlDescriptionText(URLInputDialog urlid)
		{
			return urlid._urlDescriptionText;
		}


        protected internal override void renderPanelContents(Composite composite)
		{
			Label urlLabel = new Label(composite, SWT.WRAP);
			urlLabel.setText(PropertyMessages.URLInputDialogTypeWebAddress);
			GridData data = new GridData(1796);
			// A fixed width hint of 300 dialog units sets the width at which the wrapping label
			// breaks, and keeps it the same across dialog fonts.
			data.widthHint = base.convertHorizontalDLUsToPixels(300);
			urlLabel.setLayoutData(data);
			urlLabel.setFont(composite.getFont());
			_urlText = new Text(composite, SWT.SINGLE | SWT.BORDER);
			GridData data2 = new GridData(GridData.FILL_HORIZONTAL);
			data2.widthHint = base.convertHorizontalDLUsToPixels(300);
			_urlText.setLayoutData(data2);


			Label urlDescLabel = new Label(composite, SWT.WRAP);
			urlDescLabel.setText(PropertyMessages.URLInputDialogTypeDescription);
			GridData data3 = new GridData(1796);
			data3.widthHint = base.convertHorizontalDLUsToPixels(300);
			urlDescLabel.setLayoutData(data3);
			urlDescLabel.setFont(composite.getFont());
			_urlDescriptionText = new Text(composite, SWT.SINGLE | SWT.BORDER);
			GridData data4 = new GridData(GridData.FILL_HORIZONTAL);
			data4.widthHint = base.convertHorizontalDLUsToPixels(300);
			_urlDescriptionText.setLayoutData(data4);

			//test link
			_urlLink = new Link(composite, SWT.WRAP);
			_urlLink.setText("<A href=\"#\">"+ PropertyMessages.URLInputDialogClickToTest + "</A>");
			GridData data5 = new GridData(SWT.FILL,SWT.FILL, true, true);
			_urlLink.setLayoutData(data5);
			_urlLink.setFont(composite.getFont());
			// The listener holds this dialog and reads the current field text at click time, not
			// the values parsed in the constructor.
			_urlLink.addSelectionListener(new TestLinkListener(this));
		}


        protected internal override Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);

			org.eclipse.jface.dialogs.Dialog.applyDialogFont(composite);
			return composite;
		}


        protected internal override void configureShell(Shell shell)
		{
			base.configureShell(shell);
			if (null != PropertyControlsPlugin.PLUGIN_NAME)
			{
				shell.setText(PropertyControlsPlugin.PLUGIN_NAME);
			}
		}


        protected internal override void buttonPressed(int buttonId)
		{
			if (buttonId == IDialogConstants.OK_ID)
			{
				System.String strURL = _urlText.getText() + ", " + 
					((!(JTextUtil.IsNullOrEmpty(_urlDescriptionText.getText()) && 
					_desc.getFormat() == URLFormat.Hyperlink)) ?
					_urlDescriptionText.getText() : 
					_urlText.getText());
				// When the base validator rejects the combined string, the method returns before
				// base.buttonPressed, so the dialog stays open.
				if (isValid(strURL) == false)
				{
					return;
				}
				_url = _urlText.getText();
				_urlDescription = _urlDescriptionText.getText();
				if ((JTextUtil.IsNullOrEmpty(_urlDescription)) && 
					_desc.getFormat() == URLFormat.Hyperlink)
				{
					_urlDescription = _url;
				}
				// _value is assigned before the length checks, so after a failed length check it
				// already holds the new combined string while the dialog remains open.
				_value = strURL;
				// The 255-character URL limit applies only when _isURLLengthLimited is set. The
				// description limit sits in the else branch, so it is checked only once the URL
				// passes. Either failure focuses and selects the offending field.
				if (_isURLLengthLimited && _url.Length > 255)
				{
					JUIUtil.openErrorMessageBox(PropertyControlsPlugin.PLUGIN_NAME, PropertyMessages.URLInputDialogUpdateLinkErrorMessage255, getShell());
					_urlText.setFocus();
					_urlText.selectAll();
					return;
				}
				else
				{
					if (_urlDescription.Length > 255)
					{
						JUIUtil.openErrorMessageBox(PropertyControlsPlugin.PLUGIN_NAME, PropertyMessages.URLDescInputDialogUpdateLinkErrorMessage255, getShell());
						_urlDescriptionText.setFocus();
						_urlDescriptionText.selectAll();
						return;
					}
				}
			}
			else
			{
				// Any non-OK button, such as Cancel, clears the value so that getValue returns
				// null.
				_value = null;
			}
			base.buttonPressed(buttonId);
		}

        protected internal override void createButtonsForButtonBar(Composite parent)
		{
			_okButton = this.createButton(parent, IDialogConstants.OK_ID, IDialogConstants.OK_LABEL, true);
			createButton(parent, IDialogConstants.CANCEL_ID, IDialogConstants.CANCEL_LABEL, false);
			_urlText.setFocus();
			// _value is non-null unless a non-OK button has already run, so the parsed URL and
			// description normally prefill the fields with the URL selected.
			if (null != _value)
			{
				_urlText.setText(_url);
				_urlDescriptionText.setText(_urlDescription);
				_urlText.selectAll();
			}
		}

		protected internal virtual Button getOkButton()
		{
			return _okButton;
		}

		
		/// <summary>
		/// _url and _urlDescription hold the two parts, and _value holds the combined string that
		/// getValue returns.
		/// </summary>
		private System.String _url;
		
		private System.String _urlDescription;
		
		private System.String _value;
		
		private Button _okButton;
		
		private Text _urlText;
		
		private Text _urlDescriptionText;
		
		private Link _urlLink;
		private URLFieldDefinition _desc;
		private bool _isURLLengthLimited;

        internal class TestLinkListener : SelectionAdapter
        {
            internal URLInputDialog dialog;

            internal TestLinkListener(URLInputDialog urlid)
            {
                dialog = urlid;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                // Browsing happens only when the URL field has text; the description text is
                // passed along with it.
                if (JTextUtil.notEmpty(URLInputDialog.accessUrlText((dialog)).getText()))
                    WebUtils.browseTo(URLInputDialog.accessUrlText((dialog)).getText(), URLInputDialog.accessUrlDescriptionText((dialog)).getText());
            }
        }
    }
}
