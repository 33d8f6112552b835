// Stand-in for org.eclipse.jface.viewers.LabelProviderChangedEvent (JFace): which elements' labels changed (null: all)

namespace org.eclipse.jface.viewers
{
    public class LabelProviderChangedEvent : java.util.EventObject
    {
        private readonly object[] elements;

        public LabelProviderChangedEvent(IBaseLabelProvider source) : base(source) { }

        public LabelProviderChangedEvent(IBaseLabelProvider source, object[] elements) : base(source) { this.elements = elements; }

        public LabelProviderChangedEvent(IBaseLabelProvider source, object element) : base(source) { elements = new[] { element }; }

        public virtual object getElement() => elements == null || elements.Length == 0 ? null : elements[0];

        public virtual object[] getElements() => elements;
    }
}
