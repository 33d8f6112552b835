// Stand-in for org.eclipse.swt.widgets.Link (text with <a> links; a clicked link is raised as Selection with its href).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Link : Control
    {
        private string text = "";

        public Link(Composite parent, int style) : base(parent, style) { }

        public virtual string getText() { checkWidget(); return text; }

        public virtual void setText(string @string)
        {
            checkWidget();
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            text = @string;
        }

        /// <summary>The text without the anchor tags, as it shows.</summary>
        internal string displayText() => System.Text.RegularExpressions.Regex.Replace(text, "</?[aA]\\b[^>]*>", "");

        internal override Point preferredSize(int wHint, int hHint) => textSize(displayText(), wHint);

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);

        internal override string getNameText() => text;
    }
}
