/*
 * Lets field-assist content proposal code read and write the text, cursor and selection of a
 * DropDownCombo through the IControlContentAdapter interfaces. Every method casts its Control
 * argument to DropDownCombo, so any other control type throws an InvalidCastException. A cursor
 * position is a collapsed selection: a Point whose x and y are equal.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common.jface.fieldassist;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties {

	public class DropDownComboContentAdapter 
		: java.lang.Object, IControlContentAdapter, IControlContentAdapter2 {

		private const bool COMPUTE_TEXT_USING_CLIENTAREA = true;

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=30*/]
		public DropDownComboContentAdapter(){}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=49*/]
		public virtual string getControlContents(Control control){
			return ((DropDownCombo)control).getText();
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=59*/]
		public virtual void setControlContents(Control control, string text,
			int cursorPosition){
			((DropDownCombo)control).setText(text);
			((DropDownCombo)control).setSelection(new Point(cursorPosition, cursorPosition));
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=75*/]
		public virtual void insertControlContents(Control control, string text,
			int cursorPosition){
			// Replaces the selected range with the inserted text, then places a collapsed cursor
			// cursorPosition characters past the insertion start. For example, with "abcdef",
			// selection (2,4), text "XY" and cursorPosition 1, the result is "abXYef" with the
			// selection at (3,3).
			DropDownCombo combo = (DropDownCombo)control;
			string contents = combo.getText();
			Point selection = combo.getSelection();
			java.lang.StringBuffer sb = new java.lang.StringBuffer();
			sb.append(contents.Substring(0, selection.x));
			sb.append(text);
			// When the selection reaches the end of the text, nothing after it needs to be kept.
			if (selection.y < contents.Length)
			{
				sb.append(contents.Substring(selection.y));
			}
			combo.setText(sb.toString());
			selection.x = selection.x + cursorPosition;
			selection.y = selection.x;
			combo.setSelection(selection);
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=94*/]
		public virtual int getCursorPosition(Control control){
			// The cursor is the start of the selection.
			return ((DropDownCombo)control).getSelection().x;
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=107*/]
		public virtual Rectangle getInsertionBounds(Control control)
		{
			DropDownCombo combo = (DropDownCombo)control;
			// The caret is taken to be the selection end. The Math.min below clamps it to the text
			// length so Substring cannot run past the end.
			int index = combo.getSelection().y;
			string contents = combo.getText();

			// A temporary GC, using the combo's font, measures the pixel width of the text before
			// the caret. It is disposed right after measuring.
			org.eclipse.swt.graphics.GC gc = new org.eclipse.swt.graphics.GC(combo);
			gc.setFont(combo.getFont());
			string content = contents.Substring(0, java.lang.Math.min(index, contents
				.Length));
			Point extent = gc.textExtent(content);
			gc.dispose();
			if (control != null) {
				// The result is a one-pixel-wide caret rectangle, offset from the client area
				// origin by the measured width and as tall as the client area. For example, a
				// client area x of 3 and a text width of 40 give x = 43.
				return new Rectangle(combo.getClientArea().x 
					+ extent.x, combo.getClientArea().y,
				                     // Need to add the offset for combos 
				                     1, combo.getClientArea().height);
			}
			else {
				return new Rectangle(extent.x, 0, 1, combo .getSize().y);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=130*/]
		public virtual void setCursorPosition(Control control, int index){
			((DropDownCombo)control).setSelection(new Point(index, index));
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=136*/]
		public virtual Point getSelection(Control control){
			return ((DropDownCombo)control).getSelection();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=141*/]
		public virtual void setSelection(Control control, Point range){
			((DropDownCombo)control).setSelection(range);
		}
	}
}
