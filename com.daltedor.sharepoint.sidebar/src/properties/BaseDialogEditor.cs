/*
 * Base for property cell editors that open a dialog. It wraps the inherited editor contents in a
 * height-limited container and keeps the editor's button so that accessibility and Escape-key
 * listeners can be attached. When the dialog is confirmed, its result becomes a value encoded by
 * the owning property item. The base JFace constructor builds the control, so createContents and
 * createButton run before this class's constructor body.
 */
using com.daltedor.common;
using com.daltedor.common.controls;
using java.util.logging;
using org.eclipse.jface.viewers;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public abstract class BaseDialogEditor : DialogCellEditor
	{
		/// <summary>Class initialisation hook called by dependent classes' static constructors.</summary>
		internal static void ClassInit()
		{
		}

		protected internal BaseDialogEditor(BasePropertyUIItem owner, Composite parent, int style, bool addAccessible) : base(parent, style)
		{
			this._maxHeight = int.MaxValue;
			this._owner = owner;
			if (addAccessible)
			{
				// _button is already set here because the base constructor created the control
				// through createButton. The owner's property descriptor acts as the accessible
				// listener.
				this._button.getAccessible().addAccessibleListener(this._owner.getPropertyDescriptor());
			}
		}

		public virtual object getValue(PropertyDialog dialog, object defaultValue, bool deactivateOnCancel)
		{
			// On OK the editor deactivates first, then the chosen value is
			// encoded.
			if (dialog.open() == Window.OK)
			{
				this.deactivate();
				return this._owner.encodeValueWithDeleted(dialog.getValue());
			}
			// Any result other than OK returns null. The editor is deactivated only when the
			// caller asks for it.
			if (deactivateOnCancel)
			{
				this.deactivate();
			}
			return null;
		}

		protected internal BaseDialogEditor(BasePropertyUIItem owner, Composite parent, int style) : this(owner, parent, style, true)
		{
		}

		public virtual object getValue(PropertyDialog dialog, object defaultValue)
		{
			return this.getValue(dialog, defaultValue, true);
		}

		public virtual int getMaxHeight()
		{
			return this._maxHeight;
		}

		public virtual void setMaxHeight(int maxHeight)
		{
			this._maxHeight = maxHeight;
			// Before createContents has run there is no container, so the height is only stored.
			// createContents applies it later.
			if (this._contents != null)
			{
				this._contents.setMaxHeight(this._maxHeight);
			}
		}

		protected internal override Control createContents(Composite cell)
		{
			this._contents = new TightContainer(cell, SWT.NO_FOCUS);
			this._contents.setMaxHeight(this._maxHeight);
			// The inherited contents go inside the height-limited container, filling it
			// horizontally and centred vertically. The container is what the cell receives.
			Control control = base.createContents(this._contents);
			control.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, true));
			return this._contents;
		}

		protected internal override Button createButton(Composite parent)
		{
			this._button = base.createButton(parent);
			return this._button;
		}

		protected internal override Control createControl(Composite parent)
		{
			Control result = base.createControl(parent);
			// The listener is attached only after the base createControl returns, because that
			// call is what sets _button.
			this._button.addKeyListener(new BaseDialogEditor.EscapeKeyListener(this));
			return result;
		}

		protected internal virtual BasePropertyUIItem getOwner()
		{
			return this._owner;
		}

		protected internal virtual Shell getShellForEditorDialog(Control givenParent)
		{
			// For an embedded window, the shell comes from the owner's UI operation context
			// instead of the given control.
			if (JUIUtil.EMBEDDED_WINDOW)
			{
				return this._owner.getParentCollection().getUIOperationContext().getShell();
			}
			return givenParent.getShell();
		}

		static BaseDialogEditor()
		{
			BaseDialogEditor.Log = Logger.getLogger(ikvm.@internal.ClassLiteral<BaseDialogEditor>.Value.getName());
		}

		protected internal BasePropertyUIItem _owner = null;

		protected internal Button _button = null;

		private TightContainer _contents = null;

		/// <summary>
		/// Field initializers run before the base constructor, so createContents already sees this
		/// limit while the constructor body has not yet run.
		/// </summary>
		internal int _maxHeight = 2147483647;

		private static Logger Log;

		internal class EscapeKeyListener : KeyAdapter
		{
			internal EscapeKeyListener(BaseDialogEditor editor)
			{
				this._editor = editor;
			}

			public override void keyPressed(KeyEvent e)
			{
				if (e.character == '\u001b')
				{
					this._editor.deactivate();
					e.doit = false;
				}
			}

			internal BaseDialogEditor _editor;
		}
	}
}
