// Stand-in for org.eclipse.jface.viewers.LabelProviderChangedEvent (JFace): which elements' labels changed (null: all)

namespace org.eclipse.jface.viewers
{
    public class LabelProviderChangedEvent : java.util.EventObject
    {
        private readonly object[] elements;

        public LabelProviderChangedEvent(IBaseLabelProvider source, object[] elements) : base(source) { this.elements = elements; }

        public virtual object[] getElements() => elements;
    }
}
