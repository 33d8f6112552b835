/*
 * Callback contract for property events: propertyChanged receives a PropertyChangedEvent, and
 * propertiesModified receives a view item together with its properties. Adapter implements both as
 * empty methods, so a subclass overrides only the callback it needs.
 */
namespace com.daltedor.sharepoint.sidebar.properties {
    public interface PropertyChangedListener {
        void propertyChanged(PropertyChangedEvent pce);
        void propertiesModified(com.daltedor.sharepoint.view.ViewItem vi, ViewItemProperties vip);
        public class Adapter : java.lang.Object, PropertyChangedListener {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTableAttribute((ushort)10)]
            public Adapter() {
                return;
            }
            [IKVM.Attributes.LineNumberTableAttribute((ushort)12)]
            public virtual void propertyChanged(PropertyChangedEvent @event) {
            }
            [IKVM.Attributes.LineNumberTableAttribute((ushort)13)]
            public virtual void propertiesModified(com.daltedor.sharepoint.view.ViewItem element, ViewItemProperties props) {
            }
        }
    }
}
