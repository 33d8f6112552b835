namespace com.daltedor.sharepoint.sidebar.properties
{
	using SWT = org.eclipse.swt.SWT;
	using Point = org.eclipse.swt.graphics.Point;
	using Combo = org.eclipse.swt.widgets.Combo;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Event = org.eclipse.swt.widgets.Event;
	using Listener = org.eclipse.swt.widgets.Listener;

	/// <summary>
	/// Editable drop-down used by the property editors. A text handler may put a different text
	/// into the field than the list entry picked, and the combo can size itself by its text alone
	/// instead of its longest entry.
	/// </summary>
	public class DropDownCombo : Combo
	{
		public interface TextHandler
		{
			/// <summary>Text to show for the entry at index ind whose list text is text.</summary>
			string getTextFromList(string text, int ind);
		}

		private TextHandler _textHandler;
		private bool _ignoreListSize;

		public DropDownCombo(Composite parent, int style) : base(parent, style)
		{
			addListener(SWT.Selection, new SelectionTextListener(this));
		}

		protected internal override void checkSubclass()
		{
		}

		public virtual void setTextHandler(TextHandler handler)
		{
			_textHandler = handler;
		}

		public virtual void setIgnoreListSize(bool ignore)
		{
			_ignoreListSize = ignore;
		}

		public override Point computeSize(int wHint, int hHint, bool changed)
		{
			Point size = base.computeSize(wHint, hHint, changed);
			if (_ignoreListSize && wHint == SWT.DEFAULT)
			{
				org.eclipse.swt.graphics.GC gc = new org.eclipse.swt.graphics.GC(this);
				try
				{
					gc.setFont(getFont());
					size.x = System.Math.Max(gc.textExtent(getText()).x, 64) + 24;
				}
				finally
				{
					gc.dispose();
				}
			}
			return size;
		}

		internal class SelectionTextListener : java.lang.Object, Listener
		{
			private readonly DropDownCombo _combo;

			internal SelectionTextListener(DropDownCombo combo)
			{
				_combo = combo;
			}

			public virtual void handleEvent(Event e)
			{
				int index = _combo.getSelectionIndex();
				if (_combo._textHandler == null || index < 0)
				{
					return;
				}
				string text = _combo._textHandler.getTextFromList(_combo.getItem(index), index);
				if (text != null && !text.Equals(_combo.getText()) && (_combo.getStyle() & SWT.READ_ONLY) == 0)
				{
					_combo.setText(text);
				}
			}
		}
	}
}
