/*
 * Builds the slash-joined names of a node's ancestors by visiting parent after parent and
 * prepending each name. The walk stops at a library or site whose URL matches the base URL, which
 * is itself left out, or at a node with no parent.
 */
using System;
using System.Collections;
using com.daltedor.utils;



namespace com.daltedor.contentlibrary.visitors
{
    /// <summary>
    /// A visitor that builds a path for the given object (i.e. joining the names of all the parent ContentNodes with '/').
    /// </summary>
    public class PathVisitor : ContentNodeVisitor
    {
        private string _baseUrl;

        protected ArrayList _path = new ArrayList();

        public PathVisitor(string baseUrl)
        {
            if (baseUrl != null)
                _baseUrl = baseUrl.ToLowerInvariant();
        }
        
        bool IsBase(ContentNode nd)
        {
            if (_baseUrl == null) return false;
            return CultureUtils.EqualsIgnoreCase(nd.getUrl(), _baseUrl);
        }

        public string BuildPath(ContentNode nd)
        {
            _path.Clear();
            // Null or root nodes give an empty path; the node's own name is never included.
            if (nd == null || nd.getParent() == null)
                return string.Empty;
            nd.getParent().accept(this);
            return string.Join("/", (string[])_path.ToArray(typeof(string)));
        }

        public override void visitFolder(Folder fldr)
        {
            // Folders are never compared with the base URL and always visit their parent.
            _path.Insert(0, fldr.getName());
            fldr.getParent().accept(this);
        }

        protected void set(ContentNode nd)
        {                      
            // For example, with the site as base, a site holding library Docs holding folder F
            // gives "Docs/F" for a document in F.
            if (!IsBase(nd))
            {
                _path.Insert(0, nd.getName());
                if (nd.getParent() != null) 
                    nd.getParent().accept(this);                
            }
        }

        public override void visitLibrary(ContentLibrary lib)
        {
            set(lib);
        }

        public override void visitContentSite(ContentSite site)
        {
            set(site);
        }
    }
}
