// Stand-in for java.util.EventObject (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.util
{
    [Serializable]
    public class EventObject : java.lang.Object, ISerializable
    {
        [NonSerialized] protected object source;

        public EventObject(object source) { this.source = source ?? throw new java.lang.IllegalArgumentException("null source"); }

        protected EventObject(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

        public virtual object getSource() => source;
        public override string toString() => getClass().getName() + "[source=" + java.lang.String.valueOf(source) + "]";
    }
}
