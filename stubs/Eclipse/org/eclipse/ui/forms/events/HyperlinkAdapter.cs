// Stand-in for org.eclipse.ui.forms.events.HyperlinkAdapter (the Eclipse workbench): an IHyperlinkListener doing nothing by default

namespace org.eclipse.ui.forms.events
{
    public class HyperlinkAdapter : java.lang.Object, IHyperlinkListener
    {
        public virtual void linkActivated(HyperlinkEvent e) { }
    }
}
