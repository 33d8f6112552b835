/*
 * Declares a callback that receives resolved navigation content as a plain object.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.model {
    public interface IResolvingNavigationListener {
        void navigationContentResolved(object obj);
    }
}
