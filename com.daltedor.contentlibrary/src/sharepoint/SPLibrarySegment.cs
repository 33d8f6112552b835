/*
 * Keeps a local copy of a library's nodes and refreshes it from change sets that the library
 * returns for a stored change token. Each SynchServer call saves the new token, then either
 * replaces the copy on a full sync or merges updates and deletions by node ID. GetItems filters
 * the copy through the overridable IsRelevant hook without contacting the server, while
 * GetUpdatedItems syncs first.
 */
using System;
using System.Collections.Generic;

namespace com.daltedor.contentlibrary.sharepoint
{
    public class SPLibrarySegment
    {
        /// <summary>
        /// Starts empty so that GetItems and DiffSync work before the first sync.
        /// </summary>
        private ContentNode[] _items = new ContentNode[0];
        private string _changeToken;
        private DateTime _lastSyncTime;
        private readonly IRequestBuilder _requestBuilder;

        public SPLibrarySegment(IRequestBuilder requestBuilder)
        {
            _requestBuilder = requestBuilder;
        }

        public SPLibrary GetLibrary()
        {
            return _requestBuilder.Library;
        }

        /// <summary>
        /// Clearing the token makes the next SynchServer request pass null instead of the last
        /// token.
        /// </summary>
        protected void ResetToken()
        {
            _changeToken = null;
        }

        public virtual void SynchServer()
        {
            // The token is stored before the items are applied, so the next call asks for changes
            // after this set.
            SPContentChanges changes = GetLibrary().GetChanges(_requestBuilder, _changeToken) as SPContentChanges;
            _changeToken = changes.getToken();
            if(changes.IsFullSynch())
            {
                _items = changes.getUpdatedNodes();
                _lastSyncTime = System.DateTime.Now;
            }else
            {
                DiffSync(changes);
            }
        }

        public DateTime GetLastSyncTime()
        {
            return _lastSyncTime;
        }
        
        public ContentNode[] GetUpdatedItems()
        {
            SynchServer();
            return GetItems();
        }

        public ContentNode[] GetItems()
        {
            List<ContentNode> result = new List<ContentNode>();            
            foreach (ContentNode node in _items)
            {
                if(IsRelevant(node))                
                {
                    result.Add(node);                    
                }
            }
            return result.ToArray();
        }

        protected virtual bool IsRelevant(ContentNode node)
        {
            return true;
        }

        /// <summary>
        /// Builds an ID-keyed table from the current items, lets updated nodes replace entries with
        /// the same ID, then drops deleted IDs. For example, items A and B with updates B' and C
        /// and a deletion of A leave B' and C. The resulting order follows the hashtable, not the
        /// previous array.
        /// </summary>
        private void DiffSync(SPContentChanges changes)
        {
            //hashtable guarentees unicity by object equals
            System.Collections.Hashtable oldItems = new System.Collections.Hashtable();
            foreach (ContentNode node in _items)
            {
                oldItems[node.getId()] = node;                
            }
            foreach (ContentNode node in changes.getUpdatedNodes())
            {
                oldItems[node.getId()] = node;
            }
            foreach (string id in changes.getDeletedNodeIds())
            {
                if(oldItems[id] != null)
                {
                    oldItems.Remove(id);
                }
            }

            // A new array is made only when the count changes; otherwise the existing array is
            // overwritten in place.
            if(_items.Length != oldItems.Values.Count)            
            {
                _items = new ContentNode[oldItems.Values.Count];
            }
            oldItems.Values.CopyTo(_items,0);
            // The sync time moves only when the change set had updates or deletions.
            if (changes.getUpdatedNodes().Length>0 || changes.getDeletedNodeIds().Length>0)
                _lastSyncTime = DateTime.Now;
        }        
    }
}
