/*
 * Shows a drop-down of whole numbers for one part of a time. Each table row carries its number as
 * Integer data and displays it zero-padded. Subclasses fill the rows in Init, which the
 * constructor calls before Add selects the initial value, appending it at the end if it is not yet
 * listed. getValue reads the selected row's data back, and dropDown moves focus to the text part
 * when an open list closes.
 */
using System;

using com.daltedor.common;
using org.eclipse.nebula.widgets.tablecombo;

using org.eclipse.swt.widgets;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public abstract class TimePartCombo:TableCombo
	{
		/// <summary>Class initialisation hook called by dependent classes' static constructors.</summary>
		internal static void ClassInit()
		{
		}

		
		public const int MINUTE = 0;
		
		public const int HOUR12 = 1;

		public const int HOUR24 = 2;
		
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal abstract void Init();
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual string getPresentation(java.lang.Integer data)
		{
			// Pads one-character text to two characters: 7 gives "07", while 12 and -5 stay as
			// they are.
			string text = data.ToString();
			if (text.Length == 1)
			{
				text = new System.Text.StringBuilder("0").Append(text).ToString();
			}
			return text;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual java.lang.Integer getValue()
		{
			java.lang.Integer result;
			try
			{
				// Returns null when nothing is selected (index -1) or when reading the item
				// throws.
				int selectionIndex = getSelectionIndex();
				if (selectionIndex != -1)
				{
					result = (java.lang.Integer)getTable().getItem(selectionIndex).getData();
					return result;
				}
			}
			catch (Exception e)
			{
			}
			result = null;
			return result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void Add(int minute)
		{
			// Example: with rows 0, 15 and 30, Add(45) appends a row at index 3 and selects it,
			// while Add(15) just selects index 1.
			int i = this.getIndex(minute);
			if (i == -1)
			{
				i = this.getItemCount();
				this.Append(minute);
			}
			this.select(i);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual TableItem add(string text)
		{
			TableItem tableItem = new TableItem(getTable(), SWT.NONE);
			tableItem.setText(text);
			return tableItem;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int getIndex(int minute)
		{
			TableItem[] items = getTable().getItems();
			for (int i=0;i<items.Length;i++)
			{
				// Expects every row to carry Integer data, as Append sets it; a row made by
				// add(string) alone has no data.
				if (minute == ((java.lang.Integer)items[i].getData()).intValue())
				{
					return i;
				}
			}
			return -1;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void Append(int minute)
		{
			java.lang.Integer integer = java.lang.Integer.valueOf(minute);
			this.add(getPresentation(integer)).setData(integer);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TimePartCombo(Composite parent, int style, int initVal) : base(parent, style)
		{
			JUIUtil.setCssClassName(this, "Combo");
			Init();
			Add(initVal);
			// The text cannot be typed, so values come only from the listed rows.
			setEditable(false);
			setDropDownForArrowKeys(true);
			setShowColorWithinSelection(false);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void dropDown(bool drop)
		{
			// When an open list is closing while the combo has focus, focus moves to the text
			// control before the base method closes the list.
			if (!this.isDisposed() && this.isFocusControl() && !drop && this.isDropped())
			{
				((Control)getTextControl()).setFocus();
			}
			base.dropDown(drop);
		}
		
	}
	
}
