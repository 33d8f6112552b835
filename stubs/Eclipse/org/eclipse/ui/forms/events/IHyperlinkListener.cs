// Stand-in for org.eclipse.ui.forms.events.IHyperlinkListener (the Eclipse workbench): told when a hyperlink is entered, exited or activated

namespace org.eclipse.ui.forms.events
{
    public interface IHyperlinkListener
    {
        void linkActivated(HyperlinkEvent e);
    }
}
