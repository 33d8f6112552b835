/*
 * Gathers small parts of the sidebar navigation model: a predicate on field definitions, an upload
 * state holder, a navigation failure exception and a finalizer for handles. DocumentFieldPredicate
 * wraps each field definition in a FieldInContentTypePredicate and lets JColl.isAny test it
 * against the content types the library returns. UploadNavigationContent is bound to one target
 * view item at construction and gathers the content nodes added to the view over successive calls.
 */
using System;

using System.Runtime.Serialization;

using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.model.content;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.sidebar.model
{
    public partial class NavigationContent : SidebarModelChangedListener, IPropertiesBase
    {
        internal partial class NavigationView
        {
            internal partial class DocumentFieldPredicate : Predicate
            {
                /// <summary>
                /// Matches a field only if at least one non-folder content type of _library defines a
                /// field with the same name; the null argument is passed to getContentTypes as it
                /// stands.
                /// </summary>
                public virtual bool evaluate(FieldDefinition def)
                {
                    return JColl.isAny(_library.getContentTypes(null), new FieldInContentTypePredicate(def));
                }

                public virtual bool evaluate(object obj)
                {
                    // The cast throws InvalidCastException when the argument is not a
                    // FieldDefinition.
                    return evaluate((FieldDefinition)obj);
                }

                internal class FieldInContentTypePredicate : Predicate
                {
                    private readonly FieldDefinition _fieldDefinition;

                    internal FieldInContentTypePredicate(FieldDefinition fieldDefinition)
                    {
                        _fieldDefinition = fieldDefinition;
                    }

                    public virtual bool evaluate(ContentType ct)
                    {
                        // Folder content types are rejected before the lookup, and a field matches
                        // by name alone.
                        return !ct.isFolder() && ct.getFieldDefinition(_fieldDefinition.getName()) != null;
                    }

                    public virtual bool evaluate(object obj)
                    {
                        return evaluate((ContentType)obj);
                    }
                }
            }
        }

        internal class UploadNavigationContent 
        {
            /// <summary>
            /// Stays null until the first addItemsToView call; after that it holds every added node
            /// in the order of the calls.
            /// </summary>
            internal ContentNode[] _itemsAddedToView;
            internal readonly ViewItem _targetItem;
            internal LibraryView _baseUploadView;
            internal ViewItemsList _cachedChildren;
            internal string _baseToken;
            
            internal UploadNavigationContent(ViewItem targetItem) 
            {
                _targetItem = targetItem;
            }
            
            public virtual LibraryView getBaseUploadView() 
            {
                return _baseUploadView;
            }

            public virtual bool inSameLocation(ViewItem targetItem) 
            {
                // The target is fixed at construction, so an instance answers for one location
                // only.
                return _targetItem.equals(targetItem);
            }

            public virtual void addItemsToView(ContentNode[] items) 
            {
                if(_itemsAddedToView!=null) 
                {
                    // Existing nodes come first and new ones follow; for example, 2 stored nodes
                    // plus 3 new ones give a length-5 array with the new nodes at indexes 2 to 4.
                    var itemsCopy = new ContentNode[items.Length + _itemsAddedToView.Length];
                    
                    Array.Copy(_itemsAddedToView, 0, itemsCopy, 0, _itemsAddedToView.Length);
                    Array.Copy(items, 0, itemsCopy, _itemsAddedToView.Length, items.Length);

                    _itemsAddedToView = itemsCopy;
                }
                else 
                {
                    // The first call stores the caller's array itself, so changes the caller makes
                    // to it show here until a later call replaces it.
                    _itemsAddedToView = items;
                }
            }
        }
    }

#pragma warning disable 618



    [Serializable()]
    public class NavigationFailedException : java.lang.Exception
    {
        public NavigationFailedException(string message)
            : this(message, null)
        {
        }

        public NavigationFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor; it restores the exception state through the base class.
        /// </summary>
        protected NavigationFailedException(SerializationInfo a, StreamingContext b)
            : base(a, b)
        {
        }

#pragma warning restore 618
    }



    public class RefreshFinalizer :  IFinalizer
    {
        public virtual void finalize(long handle)
        {
            // The handle is passed unchanged to ProcessTerminationHandler.close.
            ProcessTerminationHandler.close(handle);
        }
    }
}
