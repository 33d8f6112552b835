/*
 * Declares a string-keyed store of field property descriptors with get, put and addRef.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.properties {
    public interface IMultiProps {
        FieldPropertyDescriptor get(string arg0);
        void addRef(string arg0);
        void put(string arg0, FieldPropertyDescriptor arg1);
    }
}
