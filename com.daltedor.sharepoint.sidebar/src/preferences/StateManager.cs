/*
 * Declares a state holder with a key that saves its state to a string and loads it back from one.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.preferences {
    public interface StateManager {
        string getKey();
        string saveState();
        void loadState(string arg0);
    }
}
