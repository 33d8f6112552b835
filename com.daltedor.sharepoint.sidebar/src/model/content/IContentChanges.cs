/*
 * Declares a change set between two tokens, listing deleted, added and modified node ids as string
 * arrays.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.model.content {
    public interface IContentChanges {
        string fromToken();
        string toToken();
        string[] deletedNodesIds();
        string[] addedNotesIds();
        string[] modifiedNodesIds();
    }
}
