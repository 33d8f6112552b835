/*
 * Describes a date or date-time property and builds the cell editor that edits it. A date
 * validator is created on first request and cached in the base descriptor. It checks non-empty
 * text with DateTimeConverter; on failure it queues an error dialog and returns the message. The
 * queued runnable opens that dialog on the sidebar's dialogs shell, then gives focus back to the
 * editor control's parent.
 */
using System;
using com.daltedor.common;
using org.eclipse.jface.viewers;
using org.eclipse.swt.widgets;
using Exception = java.lang.Exception;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class DateTimePropertyDescriptor : FieldPropertyDescriptor
	{
		private bool _isDateOnly;

		public DateTimePropertyDescriptor(BasePropertyUIItem owner, bool isDateOnly) : base(owner)
		{
			_isDateOnly = isDateOnly;
		}

		public override ICellEditorValidator getValidator()
		{
			// The first call stores a DateValidator in the base, and later calls return that same
			// instance.
			if (base.getValidator() != null)
			{
				return base.getValidator();
			}
			base.setValidator(new DateValidator(this));
			return base.getValidator();
		}

		protected internal override bool getAddValueToAccessible(Control source)
		{
			return false;
		}

		protected internal override CellEditor createPropertyEditorImpl(Composite parent)
		{
			DateTimeCellEditor dateTimeCellEditor = new DateTimeCellEditor(this.getOwner(), parent, 8, getDisplayName(), _isDateOnly, getValidator());
			if (getValidator() != null)
			{
				dateTimeCellEditor.setValidator(getValidator());
			}
			return dateTimeCellEditor;
		}

		private void showError(Control ctrl, String title, String errorMessage)
		{
			JUIUtil.asyncExec(new ShowErrorRunnable(this, ctrl, title, errorMessage));
		}

		internal class DateValidator : java.lang.Object, ICellEditorValidator
		{
			internal DateTimePropertyDescriptor _descriptor;

			internal DateValidator(DateTimePropertyDescriptor descriptor)
			{
				_descriptor = descriptor;
			}

			public virtual String isValid(object value)
			{
				// Null and empty text count as valid and return null, which a JFace cell editor
				// validator treats as no error.
				String text = ((value != null) ? value.ToString() : "");
				if (JTextUtil.notEmpty(text))
				{
					try
					{
						DateTimeConverter.parseDate(text);
					}
					catch (Exception)
					{
						// The error dialog is posted asynchronously, so it opens after validation
						// returns; the same formatted message is also returned to the cell editor.
						_descriptor.showError(_descriptor.getEditorContorl(), _descriptor.getDisplayName(), JTextUtil.format(Messages.DateTimePropertyUIItem_NotValid, new object[] { text }));
						return JTextUtil.format(Messages.DateTimePropertyUIItem_NotValid, new object[] { text });
					}
				}
				return null;
			}
		}

		internal class ShowErrorRunnable : java.lang.Object, java.lang.Runnable
		{
			internal DateTimePropertyDescriptor _descriptor;

			private Control _control;

			private String _title;

			private String _message;

			internal ShowErrorRunnable(DateTimePropertyDescriptor descriptor, Control control, String title, String message)
			{
				_descriptor = descriptor;
				_control = control;
				_title = title;
				_message = message;
			}

			public virtual void run()
			{
				try
				{
					JUIUtil.openErrorMessageBox(_title, _message, _descriptor.getOwner().getSideBarViewPart().getDialogsShell());
				}
				finally
				{
					// This runs in finally, so focus moves back to the control's parent even if
					// opening the message box throws, provided the control has not been disposed
					// in the meantime.
					if (_control != null && !_control.isDisposed())
					{
						_control.getParent().setFocus();
					}
				}
			}
		}
	}
}
