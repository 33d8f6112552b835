// Stand-in for java.beans.PropertyChangeEvent (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.beans
{
    [Serializable]
    public class PropertyChangeEvent : java.util.EventObject
    {
        private readonly string _propertyName;
        private readonly object _oldValue, _newValue;

        public PropertyChangeEvent(object source, string propertyName, object oldValue, object newValue) : base(source)
        {
            _propertyName = propertyName;
            _oldValue = oldValue;
            _newValue = newValue;
        }

        protected PropertyChangeEvent(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual string getPropertyName() => _propertyName;
        public virtual object getOldValue() => _oldValue;
        public virtual object getNewValue() => _newValue;
    }
}
