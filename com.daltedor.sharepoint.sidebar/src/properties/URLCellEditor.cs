/*
 * Edits a URL property whose value is text of the form "url, title", using a cell editor that
 * opens a dialog. The constructor makes the editor's default label look and act like a link and
 * hooks a mouse listener to it. A single press on the label goes through browseTo. If the value
 * has a URL part, browseTo opens it in a browser through WebUtils; if not, it opens URLInputDialog
 * so one can be entered and applied. updateContents keeps the label showing the title part, so
 * getTitle and getUrl read the same value in two different ways.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
	using System;
	using System.Runtime.CompilerServices;
	using org.eclipse.swt;
	
	
	[global::IKVM.Attributes.SourceFile("URLCellEditor.java")]
	public class URLCellEditor : global::com.daltedor.sharepoint.sidebar.properties.BaseDialogEditor
	{
		
		/// <summary>
		/// Name handed to URLInputDialog when it opens; set once in the constructor.
		/// </summary>
		private string _propertyName;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::com.daltedor.contentlibrary.metadata.URLFieldDefinition _desc;
		
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerId;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ensureInitialized()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(62)]
		internal static void accessBrowseTo(global::com.daltedor.sharepoint.sidebar.properties.URLCellEditor urlce, object obj)
		{
			urlce.browseTo(obj);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 119, 130, 113, 103, 114, 101, 103, 
			117, 101
		})]
		private string getTitle(object value)
		{
			if ((value == null) || global::com.daltedor.common.JTextUtil.IsNullOrEmpty(global::java.lang.Object.instancehelper_toString(value)))
			{
				return "";
			}
			string valueText = global::java.lang.Object.instancehelper_toString(value);
			// Everything after the first ", " is the title, so a title that itself holds ", " is
			// shown whole.
			string[] parts = global::java.lang.String.instancehelper_split(valueText, ", ", 2);
			if (parts.Length < 2 || parts[1].Equals(""))
			{
				return parts[0];
			}
			return parts[1];
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 121, 130, 113, 103, 114
		})]
		private string getUrl(object value)
		{
			if ((value == null) || global::com.daltedor.common.JTextUtil.IsNullOrEmpty(global::java.lang.Object.instancehelper_toString(value)))
			{
				return "";
			}
			string valueText = global::java.lang.Object.instancehelper_toString(value);
			string[] parts = global::java.lang.String.instancehelper_split(valueText, ", ");
			if (parts.Length == 0)
			{
				return "";
			}
			return parts[0];
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 128, 66, 124, 126, 52, 135
		})]
		protected internal override object openDialogBox(global::org.eclipse.swt.widgets.Control cellEditorWindow)
		{
			// The site's flag decides whether the dialog limits the hyperlink length; the owner's
			// item site is cast to IPropertiesBase to read it.
			bool hyperlinkLengthLimited = ((global::com.daltedor.utils.IPropertiesBase)this._owner.getItem().getSite()).isTrue("site.IsHyperlinkPropertyLengthLimited");
			// Runs the dialog class's setup before its constructor is called.
			global::com.daltedor.sharepoint.sidebar.properties.URLInputDialog.ClassInit();
			// The current value is cast to string, so the editor's value must be text or null when
			// the dialog opens.
			global::com.daltedor.sharepoint.sidebar.properties.URLInputDialog uRLInputDialog = new global::com.daltedor.sharepoint.sidebar.properties.URLInputDialog(this.getShellForEditorDialog(cellEditorWindow), (string)base.getValue(), this._propertyName, this._desc, null, this.getOwner().getValidator(), hyperlinkLengthLimited);
			return this.getValue((PropertyDialog) uRLInputDialog, null);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 126, 66, 111, 110, 103, 105, 100, 
			103, 202, 159, 2, 201, 159, 11
		})]
		private void browseTo(object value)
		{
			if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(this.getUrl(value)))
			{
				// A null result applies nothing and fires no apply event.
				object obj = this.openDialogBox(base.getControl());
				if (obj != null)
				{
					// A valid value is marked dirty before it is stored. An invalid one leaves the
					// value unchanged and becomes argument {0} of the error message.
					if (this.isCorrect(obj))
					{
						this.markDirty();
						this.doSetValue(obj);
					}
					else
					{
						object[] args = new object[1] { global::java.lang.Object.instancehelper_toString(obj) };
						this.setErrorMessage(global::java.text.MessageFormat.format(this.getErrorMessage(), args));
					}
					// Fired for both valid and invalid results, so listeners see every apply
					// attempt that returned a value.
					this.fireApplyEditorValue();
				}
			}
			else
			{
				// getUrl and getTitle split the same value here; the logger is named after this
				// class.
				WebUtils.browseTo(this.getUrl(value), this.getTitle(value), global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.properties.URLCellEditor>.Value.getName(), getCallerId()));
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 135, 66, 108, 104, 137, 126, 113, 
			113, 244, 75
		})]
		public URLCellEditor(global::com.daltedor.sharepoint.sidebar.properties.BasePropertyUIItem owner, global::org.eclipse.swt.widgets.Composite parent, string propertyName, global::com.daltedor.contentlibrary.metadata.URLFieldDefinition description)
			: base(owner, parent, 0)
		{
			this._propertyName = propertyName;
			this._desc = description;
			this.getDefaultLabel().setCursor(this.getDefaultLabel().getDisplay().getSystemCursor(SWT.CURSOR_HAND));
			this.getDefaultLabel().setForeground(global::com.daltedor.common.JUIUtil.getLinkColor());
			global::com.daltedor.common.JUIUtil.setCssID(this.getDefaultLabel(), "Link");
			this.getDefaultLabel().addMouseListener(new global::com.daltedor.sharepoint.sidebar.properties.URLCellEditor.LinkMouseListener(this));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 130, 130, 104, 117
		})]
		protected internal override void updateContents(object value)
		{
			// The base update runs first, so if it also sets the label text, the title set next
			// replaces it.
			base.updateContents(value);
			this.getDefaultLabel().setText(this.getTitle(value));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			// Creates the caller ID on first use and returns the cached one afterwards.
			return global::com.daltedor.sharepoint.sidebar.properties.URLCellEditor.callerId ?? (global::com.daltedor.sharepoint.sidebar.properties.URLCellEditor.callerId = new global::com.daltedor.sharepoint.sidebar.properties.URLCellEditor.CallerIdImpl());
		}
		
		[global::IKVM.Attributes.HideFromJava]
		static URLCellEditor()
		{
			// Runs BaseDialogEditor's class setup before this class is used.
			global::com.daltedor.sharepoint.sidebar.properties.BaseDialogEditor.ClassInit();
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethod(null, "<init>", "(Lcom.daltedor.sharepoint.sidebar.properties.BasePropertyUIItem;Lorg.eclipse.swt.widgets.Composite;Ljava.lang.String;Lcom.daltedor.contentlibrary.metadata.URLFieldDefinition;)V")]
		internal class LinkMouseListener : global::org.eclipse.swt.events.MouseAdapter
		{
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::com.daltedor.sharepoint.sidebar.properties.URLCellEditor _editor;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 142, 98, 232, 98
			})]
			internal LinkMouseListener(global::com.daltedor.sharepoint.sidebar.properties.URLCellEditor urlce)
			{
			    this._editor=urlce;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 133, 130, 121
			})]
			public override void mouseDoubleClick(global::org.eclipse.swt.events.MouseEvent e)
			{
				// The first press of a double-click has already opened the link in mouseDown.
				if (e.count == 1)
				{
					URLCellEditor.accessBrowseTo(this._editor, this._editor.getValue());
				}
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 132, 162, 121
			})]
			public override void mouseDown(global::org.eclipse.swt.events.MouseEvent e)
			{
				if (e.count == 1)
				{
					URLCellEditor.accessBrowseTo(this._editor, this._editor.getValue());
				}
			}

        }
		
		
		
		/// <summary>
		/// Empty subclass whose instance serves as this class's caller ID for Logger.getLogger.
		/// </summary>
		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
