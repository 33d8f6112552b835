/*
 * Presents a library as a query node whose children are the results of running a ContentQuery over
 * the whole library through the site's QueryManager. For SPLibrary instances it appends a
 * synthetic read-only Path field to the field definitions and resolves that name itself. Writes
 * are refused by returning null, and two view capabilities are reported as unsupported. The view
 * factory is swapped for a QueryViewFactory that serves one search view built by the wrapped
 * library's own factory.
 */
using System;

using com.daltedor.contentlibrary.proxy;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.utils.validation;

namespace com.daltedor.contentlibrary.search
{
    public class QueryLibrary : LibraryProxy, ContentQueryNode
    {
        private readonly ContentQuery _query;
        private readonly QueryManager _queryManager;
        /// <summary>
        /// Built lazily by getViewFactory and cached for the lifetime of this object.
        /// </summary>
        private LibraryViewFactory _viewFactory;
        /// <summary>
        /// Null unless the wrapped library is an SPLibrary; every Path-related branch checks it.
        /// </summary>
        private readonly FieldDefinition _pathField;

        public QueryLibrary(ContentLibrary library, ContentQuery query) : base(library)
        {
            _query = query;
            // The query manager is fetched once here, from the wrapped library's site.
            _queryManager = ((ContentLibrary)Library).getSite().getQueryManager();
            if (Library is SPLibrary)
                _pathField = new PathField();
        }

        public string getQueryContext()
        {
            return _query.getQueryContext();
        }

        public string getQueryUrl()
        {
            return ((ContentLibrary)Library).getUrl();
        }

        public bool equals(ContentQueryNode that)
        {
            QueryLibrary search = that as QueryLibrary;

            // Compares id and query context only; unlike QueryFolder, it does not compare wrapped
            // libraries.
            return search != null && search.getId() == getId() && search.getQueryContext() == getQueryContext();
        }

        public override FieldDefinition[] getFieldsDefinition(bool resolve)
        {
            // Array.Resize allocates a new array and copies into it, so the base result is left
            // unchanged; for example, 5 base definitions become 6 with Path at index 5. A null
            // base result would throw when Length is read.
            FieldDefinition[] fldDefs = base.getFieldsDefinition(resolve);
            if (_pathField == null)
                return fldDefs;
            Array.Resize(ref fldDefs, fldDefs.Length + 1);
            fldDefs[fldDefs.Length - 1] = _pathField;
            return fldDefs;
        }

        public override FieldDefinition getFieldDefinition(string fieldName, bool resolve)
        {
            // Matched case-insensitively before the base lookup, so "PATH" or "path" returns the
            // synthetic field even if the library has a real field of that name.
            if (_pathField != null && _pathField.hasName(fieldName))
                return _pathField;
            return base.getFieldDefinition(fieldName, resolve);
        }

        public override Document uploadDocument(Folder folder, string docName, ContentType contentType, ContentInputStream stream, bool createNewName)
        {
            // Returns null without writing anything; updateDocument below does the same.
            return null;
        }

        public override Document updateDocument(Document doc, ContentInputStream stream, string changeComment)
        {
            return null;
        }

        public override void accept(visitors.ContentNodeVisitor visitor)
        {
            visitor.visitQueryLibrary(this);
        }

        public override ContentLibrary getLibrary()
        {
            // Returns the wrapped library, not this wrapper, whereas QueryFolder.getLibrary
            // returns its QueryLibrary.
            return Library;
        }

        public override string getString(string propertyName)
        {
            switch (propertyName)
            {
                // These two properties always read as bool.FalseString, matching the factory
                // below, which cannot create server views; every other property comes from the
                // wrapped library.
                case "library.SupportsRecentItemsView":
                case "library.SupportsViewCreation":
                    return bool.FalseString;
                default:
                    break;
            }
            return base.getString(propertyName);
        }

        public override LibraryViewFactory getViewFactory()
        {
            // Created on first call and cached; the wrapped factory is asked for the search view
            // once, inside the QueryViewFactory constructor.
            return _viewFactory ?? (_viewFactory = new QueryViewFactory(base.getViewFactory(), this));
        }

        public override ContentNode getParent()
        {
            return Library;
        }

        public override ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
        {
            // Searches the wrapped library as a folder; args is not used, and refresh and monitor
            // pass straight to the search.
            return _queryManager.search((Folder)Library, _query, refresh, monitor);
        }

        /// <summary>
        /// Synthetic column named Path in all three name forms. It is a single-line string with no
        /// length limit and is sortable ascending, but it is read-only, not editable or filterable,
        /// and shown in no form.
        /// </summary>
        private class PathField :SingleLineFieldDefinition, FieldDefinition
        {
            public string getAuthoringInfo()
            {
                return null;
            }

            public string getCategoryName()
            {
                return null;
            }

            public Object getDefaultValue()
            {
                return null;
            }

            public string getDescription()
            {
                return null;
            }

			public FieldTypeEnum getFieldType()
			{
				return FieldTypeEnum.SingleString;
			}

            public string getDisplayName()
            {
                return Properties.DisplayStrings.Path;
            }

            public string getID()
            {
                return "Path";
            }

            public string getInternalName()
            {
                return "Path";
            }

            public int getMaxLength()
            {
                return Int32.MaxValue;
            }

            public string getName()
            {
                return "Path";
            }

            public IValidator getValidator()
            {
                return null;
            }

            public bool hasName(string fieldName)
            {
                // Case-insensitive, so any casing of "path" matches; getFieldDefinition relies on
                // this.
                return CultureUtils.EqualsIgnoreCase("path", fieldName);
            }

            public bool isAscending()
            {
                return true;
            }

            public bool isEditable()
            {
                return false;
            }

            public bool isFilterable()
            {
                return false;
            }

            public bool isSortable()
            {
                return true;
            }

            public bool isHidden()
            {
                return false;
            }

            public bool isReadOnly()
            {
                return true;
            }

            public bool isRequired()
            {
                return false;
            }

            /// <summary>
            /// Nothing to resolve, since every property is a constant.
            /// </summary>
            public void resolve()
            {
            }

            public bool showInDisplayForm()
            {
                return false;
            }

            public bool showInEditForm()
            {
                return false;
            }

            public bool showInNewForm()
            {
                return false;
            }

            public bool showInViewForms()
            {
                return false;
            }
        }

        /// <summary>
        /// Serves one search view for every view request and forwards only ordering, visible-field
        /// and combining requests to the wrapped factory. The remaining members either throw
        /// NotSupportedException or return null or their input.
        /// </summary>
        private class QueryViewFactory : LibraryViewFactory
        {
            private readonly LibraryViewFactory _parent;
            private readonly LibraryView _searchView;
            private readonly ContentLibrary _library;

            public QueryViewFactory(LibraryViewFactory parent, QueryLibrary queryLibrary)
            {
                _parent = parent;
                // Built once, for the QueryLibrary, so every getter below returns this same
                // instance.
                _searchView = parent.createSearchView(queryLibrary);
                _library = queryLibrary;
            }
            
            public LibraryView getNoView()
            {
                return _searchView;
            }

            public LibraryView getSearchView()
            {
                return _searchView;
            }

            public LibraryView createRecursiveView(ContentNode node, bool useGroupBy)
            {
                throw new NotSupportedException();
            }

            public LibraryView[] getViews()
            {
                // A fresh one-element array on each call.
                return new[] {_searchView};
            }

            public LibraryView createOrderByView(SortingField field, bool clientSide)
            {
                // Sorting and visible-field views are built by the wrapped factory.
                return _parent.createOrderByView(field, clientSide);
            }

            public LibraryView createVisibleFieldsView(metadata.FieldDefinition[] fields)
            {
                return _parent.createVisibleFieldsView(fields);
            }

			public LibraryView createSearchView(QueryLibrary queryLibrary)
            {
                throw new NotSupportedException();
            }

            public LibraryView createServerView(LibraryView baseView, string displayName, bool isPersonal)
            {
                throw new NotSupportedException();
            }

            public void deleteServerView(LibraryView view)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// The location is ignored; the search view is the default everywhere.
            /// </summary>
            public LibraryView getDefaultView(Folder location)
            {
                return _searchView;
            }

            public LibraryView getView(string viewId)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Returns src unchanged and ignores cnt.
            /// </summary>
            public LibraryView createRecentItemsView(LibraryView src, int cnt)
            {
                return src;
            }

            public LibraryView getMyCheckedOutItemsView()
            {
                return null;
            }

            public LibraryView createAdditionalItemsView(Folder location, ContentNode[] nodes)
            {
                throw new NotSupportedException();
            }

            public LibraryView createQueryView(string displayName, string query)
            {
                throw new NotSupportedException();
            }

            public ITermsProvider getTagsProvider()
            {
                return null;
            }

            public LibraryView combineViews(LibraryView overridingView, LibraryView baseView, CamlLogicalOperator predicate)
            {
                return _parent.combineViews(overridingView, baseView, predicate);
            }

            public LibraryView createQueryView(FieldDefinition field, object value, CamlOperator op)
            {
                throw new NotSupportedException();
            }

			public LibraryView createQueryView(string displayName, FieldDefinition field, object value, CamlOperator op)
	        {
		        throw new NotSupportedException();
	        }

	        public ContentLibrary getLibrary()
            {
                // The QueryLibrary wrapper passed to the constructor, not the wrapped library.
                return _library;
            }
        }
    }
}
