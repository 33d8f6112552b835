/*
 * Dialog holding one multi-line text box for editing a property value. It checks the typed text
 * with the validator before accepting it, and getValue returns the accepted text or, after Cancel,
 * the starting value.
 */
using com.daltedor.common;
using com.daltedor.utils.validation;
using IKVM.Attributes;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.jface.window;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class MultiLineDialog : PropertyDialog
	{
		private string _value;

		private Text _text;

		[LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			111,
			104
		})]
		public MultiLineDialog(Shell parent, string title, string value, IValidator validator) : base(parent, title, true, validator, false)
		{
			this._value = value;
		}

		[LineNumberTable(23)]
		protected internal override object getValue()
		{
			return this._value;
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			114,
			103,
			104,
			104,
			104,
			136,
			109,
			105,
			114,
			110,
			113
		})]
		protected internal override void renderPanelContents(Composite panel)
		{
			// No SWT.WRAP here, so long lines scroll horizontally rather than wrapping.
			this._text = new Text(panel, SWT.MULTI | SWT.BORDER | SWT.H_SCROLL | SWT.V_SCROLL);
			GridData layoutData = new GridData();
			layoutData.horizontalAlignment = SWT.FILL;
			layoutData.grabExcessHorizontalSpace = true;
			layoutData.verticalAlignment = SWT.FILL;
			layoutData.grabExcessVerticalSpace = true;
			((Control)this._text).setLayoutData((object)layoutData);
			// A null value leaves the box empty.
			if (this._value != null)
			{
				this._text.setText(this._value);
			}
			// The size hints still take effect after setLayoutData because the control holds this
			// same GridData object and reads it at layout time.
			layoutData.heightHint = JUIUtil.scale(100);
			layoutData.widthHint = JUIUtil.scale(280);
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			130,
			109,
			106,
			98,
			104,
			105
		})]
		protected internal override void okPressed()
		{
			string text = this._text.getText();
			// Invalid text returns without calling base.okPressed, so the dialog stays open for
			// correction and _value keeps its old value.
			if (!this.isValid(text))
			{
				return;
			}
			this._value = text;
			base.okPressed();
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			130,
			104,
			125
		})]
		protected internal override void configureShell(Shell shell)
		{
			base.configureShell(shell);
			// The minimum size is scaled with JUIUtil so it grows on high-DPI screens.
			shell.setMinimumSize(JUIUtil.scale(300), JUIUtil.scale(250));
		}
	}
}
