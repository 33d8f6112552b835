// Stand-in for org.eclipse.ui.forms.events.IExpansionListener (the Eclipse workbench): told when an expandable composite expands or collapses

namespace org.eclipse.ui.forms.events
{
    public interface IExpansionListener
    {
        void expansionStateChanged(ExpansionEvent e);
    }
}
