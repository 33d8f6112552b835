// Stand-in for org.eclipse.ui.forms.events.ExpansionAdapter (the Eclipse workbench): an IExpansionListener doing nothing by default

namespace org.eclipse.ui.forms.events
{
    public class ExpansionAdapter : java.lang.Object, IExpansionListener
    {
        public virtual void expansionStateChanged(ExpansionEvent e) { }
    }
}
