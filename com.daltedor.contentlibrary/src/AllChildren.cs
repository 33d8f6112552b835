/*
 * Wraps a fixed array of nodes as a ContentChanges result that reports a full listing rather than
 * a delta: no deleted ids, always valid, always full content. Paging counts come from an optional
 * PageArguments and are -1 when none is given.
 */
using com.daltedor.social;

namespace com.daltedor.contentlibrary {

    /// <summary>
    /// Each node is reported as updated, so a consumer replaces its view with exactly _nodes.
    /// </summary>
    public class AllChildren : ContentChanges {
        private readonly ContentNode[] _nodes;
        private readonly string _token;
        private readonly int _totalResultCount;
        private readonly int _folderItemCount;

        /// <summary>
        /// Passes a null token and no paging arguments, so both counts end up -1.
        /// </summary>
        public AllChildren(ContentNode[] nodes) : this(nodes, null) {
        }

        public AllChildren(ContentNode[] nodes, string token)
            : this(nodes, token, null) {
        }

        public AllChildren(ContentNode[] nodes, string token, PageArguments pageArgs) {
            _nodes = nodes;
            _token = token;
            // -1 marks "unknown" when no paging arguments were supplied.
            _totalResultCount = pageArgs != null ? pageArgs.getTotalResultsCount() : -1;
            _folderItemCount = pageArgs != null ? pageArgs.getFeedEntriesCount() : -1;
        }

        public string getToken() {
            return _token;
        }

        public string[] getDeletedNodeIds() {
            // A full listing has no deletions, so a new empty array is returned on every call.
            return new string[0];
        }

        public ContentNode[] getUpdatedNodes() {
            return _nodes;
        }

        public bool isValid() {
            return true;
        }

        public bool isFullContent() {
            return true;
        }

        public int getTotalResultsCount() {
            return _totalResultCount;
        }

        public int getFolderItemCount() {
            return _folderItemCount;
        }
    }
}
