using com.daltedor.common.ui.widgets;
using com.daltedor.sharepoint.sidebar.toolkit;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J5 search editor / J12 mentions text box: its context menu (StyledTextWithPopupMenu) copies and pastes through
    // the clipboard; J21 share dialog: the arrow keys move the focus from one person's tag (TagLabel) to the next, and
    // a tag that gains the focus stays shown.
    public class TextAndTagKeysTests
    {
        [Fact]
        public void TheTextBoxMenuCopiesTheSelectionAndPastesItAtTheCaret()
        {
            EmbeddedEngine.Start();
            string text = null;
            SidebarPart.OnUiThread(() =>
            {
                var shell = new Shell();
                var box = new StyledTextWithPopupMenu(shell, SWT.SINGLE);
                box.setText("Budget 2026");
                box.setSelection(0, 6);
                MenuItem[] items = box.getMenu().getItems(); // Cut, Copy, Paste
                items[1].notifyListeners(SWT.Selection, new Event());
                box.setCaretOffset(box.getCharCount());
                items[2].notifyListeners(SWT.Selection, new Event());
                text = box.getText();
                shell.dispose();
            });
            Assert.Equal("Budget 2026Budget", text);
        }

        [Fact]
        public void AnArrowKeyOnATagFocusesTheNextTag()
        {
            EmbeddedEngine.Start();
            bool secondFocused = false;
            SidebarPart.OnUiThread(() =>
            {
                var shell = new Shell();
                var list = new Composite(shell, SWT.NONE);
                var first = new TagLabel(list);
                var second = new TagLabel(list);
                new TagLabel(list);
                shell.open();
                first.setFocus();
                first.notifyListeners(SWT.KeyDown, new Event { keyCode = SWT.ARROW_RIGHT });
                secondFocused = second.isFocusControl() && second.isVisible();
                shell.dispose();
            });
            Assert.True(secondFocused);
        }
    }
}
