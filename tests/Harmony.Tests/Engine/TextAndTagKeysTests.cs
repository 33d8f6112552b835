using com.daltedor.common.ui.widgets;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J21 share dialog: the arrow keys move the focus from one person's tag (TagLabel) to the next, wrapping at the ends.
    public class TextAndTagKeysTests
    {
        [Fact]
        public void AnArrowKeyOnTheLastTagFocusesTheFirstTag()
        {
            EmbeddedEngine.Start();
            bool firstFocused = false;
            SidebarPart.OnUiThread(() =>
            {
                var shell = new Shell();
                var list = new Composite(shell, SWT.NONE);
                var first = new TagLabel(list);
                new TagLabel(list);
                var last = new TagLabel(list);
                shell.open();
                last.setFocus();
                last.notifyListeners(SWT.KeyDown, new Event { keyCode = SWT.ARROW_RIGHT });
                firstFocused = first.isFocusControl();
                shell.dispose();
            });
            Assert.True(firstFocused);
        }
    }
}
