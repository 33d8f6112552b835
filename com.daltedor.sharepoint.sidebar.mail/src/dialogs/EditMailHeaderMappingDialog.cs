/*
 * A modal SWT dialog that edits a pair of values: a mail header name and the fields it maps to.
 * The constructor stores the starting values, and createDialogArea puts them into two single-line
 * text boxes. A listener on each box calls updateButtons, which keeps button 0 (OK in JFace)
 * enabled only while both boxes hold non-blank text. buttonPressed copies the typed text back into
 * the stored values on OK, or clears them on any other button. The caller reads the result through
 * getHeader and getFields after the dialog closes.
 */
using System;
using ikvm.runtime;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.mail.dialogs
{
	public class EditMailHeaderMappingDialog : org.eclipse.jface.dialogs.Dialog
	{
		/// <summary>
		/// Shared by every instance; the static constructor creates it, named after this class's
		/// full name.
		/// </summary>
		private static java.util.logging.Logger Log;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string _title;
		/// <summary>
		/// Holds the value passed in until a button is pressed, then holds the result; it is null
		/// after any button other than 0.
		/// </summary>
		private string _headerValue;
		private string _fieldsValue;
		private global::org.eclipse.swt.widgets.Label _headerLabel;
		private global::org.eclipse.swt.widgets.Text _headerText;
		private global::org.eclipse.swt.widgets.Label _fieldsLabel;
		private global::org.eclipse.swt.widgets.Text _fieldsText;
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerId;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ensureLoaded()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 108, 98, 114, 114, 127, 6 })]
		protected internal virtual void updateButtons()
		{
			// Trimming makes whitespace-only input count as empty: "  " and "X-Id" give a disabled
			// button, while " X-Id " and "To" enable it.
			string header = java.lang.String.instancehelper_trim(_headerText.getText());
			string fields = java.lang.String.instancehelper_trim(_fieldsText.getText());
			// getButton returns a button only once the button bar exists, so this runs from create
			// and from the modify listeners, never from createDialogArea.
			this.getButton(0).setEnabled((header.Length > 0) && (fields.Length > 0));
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133,
			130, 106, 104, 104, 105 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EditMailHeaderMappingDialog(global::org.eclipse.swt.widgets.Shell shell, string title, string header, string fields)
			: base(shell)
		{
			_title = title;
			_headerValue = header;
			_fieldsValue = fields;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159,
			131, 130, 113, 110, 114, 136, 110, 119, 141, 114, 114, 108, 113,
			109, 141, 110, 119, 141, 114, 114, 108, 113, 109, 141, 242, 72,
			110, 175, 109, 173 })]
		protected internal override global::org.eclipse.swt.widgets.Control createDialogArea(global::org.eclipse.swt.widgets.Composite parent)
		{
			// A single manager assigns the mnemonics for both labels.
			org.eclipse.ui.views.markers.MnemonicsManager mm = new org.eclipse.ui.views.markers.MnemonicsManager(Log);

			global::org.eclipse.swt.widgets.Composite composite = (global::org.eclipse.swt.widgets.Composite)base.createDialogArea(parent);
			((global::org.eclipse.swt.layout.GridLayout)composite.getLayout()).numColumns = 2;
			global::org.eclipse.swt.graphics.Font font = composite.getFont();

			_headerLabel = new global::org.eclipse.swt.widgets.Label(composite, global::org.eclipse.swt.SWT.NONE);
			_headerLabel.setText(mm.assign(MailDialogsMessages.EditMailHeaderMappingDialogHeader));
			_headerLabel.setFont(font);

			_headerText = new global::org.eclipse.swt.widgets.Text(composite, global::org.eclipse.swt.SWT.SINGLE | global::org.eclipse.swt.SWT.BORDER);
			_headerText.setText(_headerValue);
			global::org.eclipse.swt.layout.GridData gridData = new global::org.eclipse.swt.layout.GridData(global::org.eclipse.swt.layout.GridData.FILL_HORIZONTAL);
			// The hint is scaled through JUIUtil.scale rather than set as a raw 300 pixels.
			gridData.widthHint = global::com.daltedor.common.JUIUtil.scale(300);
			_headerText.setLayoutData(gridData);
			_headerText.setFont(font);

			_fieldsLabel = new global::org.eclipse.swt.widgets.Label(composite, global::org.eclipse.swt.SWT.NONE);
			_fieldsLabel.setText(mm.assign(MailDialogsMessages.EditMailHeaderMappingDialogFields));
			_fieldsLabel.setFont(font);

			_fieldsText = new global::org.eclipse.swt.widgets.Text(composite, global::org.eclipse.swt.SWT.SINGLE | global::org.eclipse.swt.SWT.BORDER);
			_fieldsText.setText(_fieldsValue);
			gridData = new global::org.eclipse.swt.layout.GridData(global::org.eclipse.swt.layout.GridData.FILL_HORIZONTAL);
			gridData.widthHint = global::com.daltedor.common.JUIUtil.scale(300);
			_fieldsText.setLayoutData(gridData);
			_fieldsText.setFont(font);

			// Edits to either text re-check the OK state.
			_headerText.addModifyListener(new FieldsModifyListener(this));
			_fieldsText.addModifyListener(new FieldsModifyListener(this));

			// With no starting header, the user types one. With a header passed in, the header box
			// is read-only and focus goes to the fields box, so only the fields can change.
			if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(_headerValue))
			{
				_headerText.setFocus();
			}
			else
			{
				_headerText.setEditable(false);
				_fieldsText.setFocus();
			}
			return composite;
		}

		[global::IKVM.Attributes.LineNumberTable(94)]
		protected internal virtual void getVariable()
		{
		}

		[global::IKVM.Attributes.LineNumberTable(98)]
		public virtual string getHeader()
		{
			return _headerValue;
		}

		[global::IKVM.Attributes.LineNumberTable(103)]
		public virtual string getFields()
		{
			return _fieldsValue;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159,
			115, 66, 100, 114, 180, 104, 168, 106 })]
		protected internal override void buttonPressed(int buttonId)
		{
			// The text is copied before the base call because that call may close the dialog and
			// dispose the text widgets. It is stored as typed, untrimmed, even though
			// updateButtons checks the trimmed text.
			if (buttonId == 0)
			{
				_headerValue = _headerText.getText();
				_fieldsValue = _fieldsText.getText();
			}
			else
			{
				// Any other button, such as Cancel, nulls both values, so a null from getHeader
				// means the dialog was not confirmed.
				_headerValue = null;
				_fieldsValue = null;
			}

			base.buttonPressed(buttonId);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159,
			112, 130, 104, 105, 173, 106 })]
		protected internal override void configureShell(global::org.eclipse.swt.widgets.Shell shell)
		{
			base.configureShell(shell);
			// Without a title the shell keeps the text set by the base class.
			if (this._title != null)
			{
				shell.setText(this._title);
			}
			// Clears the window icon.
			shell.setImage(null);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159,
			109, 66, 110 })]
		protected internal override void setShellStyle(int style)
		{
			// The style passed in is ignored and this fixed style value is always used.
			base.setShellStyle(67680);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159,
			106, 66, 103, 105 })]
		public override void create()
		{
			// base.create builds the dialog area and the buttons; updateButtons must come after it
			// so that getButton(0) exists and so that the button starts disabled when either
			// starting value is blank.
			base.create();
			this.updateButtons();
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethod(null, "createDialogArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;")]
		[global::IKVM.Attributes.Implements(new string[] { "org.eclipse.swt.events.ModifyListener" })]
		internal class FieldsModifyListener : java.lang.Object, global::org.eclipse.swt.events.ModifyListener, global::org.eclipse.swt.@internal.SWTEventListener, global::java.util.EventListener
		{
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159,
			142, 98, 232, 160, 72 })]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal FieldsModifyListener(global::com.daltedor.sharepoint.sidebar.mail.dialogs.EditMailHeaderMappingDialog emhmd)
			{
				dialog = emhmd;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159,
			123, 98, 110 })]
			public virtual void modifyText(global::org.eclipse.swt.events.ModifyEvent e)
			{
				dialog.updateButtons();
			}

			[global::IKVM.Attributes.Modifiers((global::IKVM.Attributes.Modifiers)4112)]
			internal global::com.daltedor.sharepoint.sidebar.mail.dialogs.EditMailHeaderMappingDialog dialog;
		}

		private sealed class DialogCallerId : global::ikvm.@internal.CallerID
		{
			internal DialogCallerId()
			 {}
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 135, 26 })]
		static EditMailHeaderMappingDialog()
		{
			// The logger is obtained with this class's caller id, which getCallerId creates on
			// first use.
			EditMailHeaderMappingDialog.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.mail.dialogs.EditMailHeaderMappingDialog>.Value.getName(), global::com.daltedor.sharepoint.sidebar.mail.dialogs.EditMailHeaderMappingDialog.getCallerId());
		}

		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			// Returns the cached id; on the first call it creates one and caches it for later
			// calls.
			global::ikvm.@internal.CallerID id = global::com.daltedor.sharepoint.sidebar.mail.dialogs.EditMailHeaderMappingDialog.callerId;
			if (id == null)
			{
				id = new global::com.daltedor.sharepoint.sidebar.mail.dialogs.EditMailHeaderMappingDialog.DialogCallerId();
				global::com.daltedor.sharepoint.sidebar.mail.dialogs.EditMailHeaderMappingDialog.callerId = id;
			}
			return id;
		}
	}
}
