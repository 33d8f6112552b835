// Stand-in for java.beans.PropertyChangeSupport (the Java class library, served by IKVM in the product): keeps the
// listeners and fires the events that change something.
using System;
using System.Collections.Generic;

namespace java.beans
{
    [Serializable]
    public class PropertyChangeSupport : java.lang.Object
    {
        private readonly object _source;
        private readonly List<PropertyChangeListener> _listeners = new List<PropertyChangeListener>();

        public PropertyChangeSupport(object sourceBean) { _source = sourceBean ?? throw new java.lang.NullPointerException(); }

        public virtual void addPropertyChangeListener(PropertyChangeListener listener)
        {
            if (listener == null) return;
            lock (this) _listeners.Add(listener);
        }

        public virtual void removePropertyChangeListener(PropertyChangeListener listener)
        {
            lock (this) _listeners.Remove(listener);
        }

        /// <summary>Does nothing when old and new values are both set and equal.</summary>
        public virtual void firePropertyChange(PropertyChangeEvent evt)
        {
            object oldValue = evt.getOldValue(), newValue = evt.getNewValue();
            if (oldValue != null && newValue != null && oldValue.Equals(newValue)) return;
            PropertyChangeListener[] listeners;
            lock (this) listeners = _listeners.ToArray();
            foreach (var l in listeners) l.propertyChange(evt);
        }
    }
}
