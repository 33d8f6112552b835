// Stand-in for org.eclipse.jface.util.PropertyChangeEvent (JFace): a property's name with its old and new value

namespace org.eclipse.jface.util
{
    public class PropertyChangeEvent : java.util.EventObject
    {
        private readonly string propertyName;
        private readonly object oldValue, newValue;

        public PropertyChangeEvent(object source, string property, object oldValue, object newValue) : base(source)
        {
            propertyName = property;
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        public virtual string getProperty() => propertyName;
    }
}
