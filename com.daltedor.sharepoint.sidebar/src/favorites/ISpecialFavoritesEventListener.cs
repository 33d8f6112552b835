/*
 * Declares callbacks for favorites added and removed, each given two string arrays.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.favorites {
    public interface ISpecialFavoritesEventListener {
        void added(string[] arg0, string[] arg1);
        void removed(string[] arg0, string[] arg1);
    }
}
