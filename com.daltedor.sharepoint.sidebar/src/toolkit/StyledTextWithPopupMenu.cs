/*
 * A StyledText with a context menu whose Cut, Copy and Paste items forward to the widget's own
 * cut, copy and paste. The menu is built once in the constructor, and MenuStateListener recomputes
 * which items are enabled each time it is shown: Cut and Copy need a selection and Paste needs
 * text on the clipboard. The nested Style class lets TextWithSuggestedList.Style create this
 * widget through its factory override.
 */
using com.daltedor.common;
using org.eclipse.core.runtime;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.dnd;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public class StyledTextWithPopupMenu : StyledText
	{
		private Menu creatPopupMenu()
		{
			Menu menu = new Menu(this);
			MenuItem mi1 = new MenuItem(menu, SWT.PUSH);
			mi1.setText(SideBarMessages.Cut);
			// SWT.MOD1 is Ctrl on most platforms and Command on macOS; adding the letter gives the
			// key combination shown for the item.
			mi1.setAccelerator(SWT.MOD1 + 'X');
			mi1.addSelectionListener(new CutSelectionListener(this));
			MenuItem mi2 = new MenuItem(menu, SWT.PUSH);
			mi2.setText(SideBarMessages.Copy);
			mi2.setAccelerator(SWT.MOD1 + 'C');
			mi2.addSelectionListener(new CopySelectionListener(this));
			MenuItem mi3 = new MenuItem(menu, SWT.PUSH);
			mi3.setText(SideBarMessages.Paste);
			mi3.setAccelerator(SWT.MOD1 + 'V');
			mi3.addSelectionListener(new PasteSelectionListener(this));
			// The same three item instances are handed to the listener so it can toggle them on
			// every show.
			menu.addMenuListener(new MenuStateListener(this, mi1, mi2, mi3));
			return menu;
		}

		public StyledTextWithPopupMenu(Composite parent, int style)
            : base(parent,style)
        {
			JUIUtil.setCssClassName(this, "Edit");
			this.setMenu(creatPopupMenu());
		}

		internal class CutSelectionListener : SelectionAdapter
		{
			private readonly StyledTextWithPopupMenu text;

			internal CutSelectionListener(StyledTextWithPopupMenu text)
			{
				this.text = text;
			}

			public override void widgetSelected(SelectionEvent @event)
			{
				text.cut();
			}
		}

		internal class CopySelectionListener : SelectionAdapter
		{
			private readonly StyledTextWithPopupMenu text;

			internal CopySelectionListener(StyledTextWithPopupMenu text)
			{
				this.text = text;
			}

			public override void widgetSelected(SelectionEvent @event)
			{
				text.copy();
			}
		}

		internal class PasteSelectionListener : SelectionAdapter
		{
			private readonly StyledTextWithPopupMenu text;

			internal PasteSelectionListener(StyledTextWithPopupMenu text)
			{
				this.text = text;
			}

			public override void widgetSelected(SelectionEvent @event)
			{
				text.paste();
			}
		}

		internal class MenuStateListener : MenuAdapter
		{
			private readonly StyledTextWithPopupMenu text;
			private readonly MenuItem cutItem;
			private readonly MenuItem copyItem;
			private readonly MenuItem pasteItem;

			internal MenuStateListener(StyledTextWithPopupMenu text, MenuItem cutItem, MenuItem copyItem, MenuItem pasteItem)
			{
				this.text = text;
				this.cutItem = cutItem;
				this.copyItem = copyItem;
				this.pasteItem = pasteItem;
			}

			public override void menuShown(MenuEvent evt)
			{
				// No selection yields an empty string of length 0, disabling both Cut and Copy.
				cutItem.setEnabled(text.getSelectionText().Length > 0);
				copyItem.setEnabled(text.getSelectionText().Length > 0);
				// A Clipboard is opened only for this check and disposed at the end of each call,
				// since it holds native resources.
				Clipboard clipboard = new Clipboard(text.getDisplay());
				string contents = (string)clipboard.getContents(TextTransfer.getInstance());
				// When the clipboard has no text the contents are null, which IsNullOrEmpty treats
				// as empty, so Paste is disabled.
				pasteItem.setEnabled(!JTextUtil.IsNullOrEmpty(contents));
				clipboard.dispose();
			}
		}

		public class Style : TextWithSuggestedList.Style
        {
			public Style() {
			}

			/// <summary>
			/// Returns this popup-menu widget with the given parent and style bits instead of the
			/// base class's text widget.
			/// </summary>
			protected internal override StyledText createStyledText(Composite parent, int style) {
				return new StyledTextWithPopupMenu(parent, style);
			}
        }
    }
}
