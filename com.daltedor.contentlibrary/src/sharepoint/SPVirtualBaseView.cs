using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.social;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// The single view of a virtual library: no query, only a sort order and the visible fields
    /// (all of the library's fields unless given). Changes are the library's children.
    /// </summary>
    internal class SPVirtualBaseView : LibraryViewAdapter
    {
        private const string ViewId = "VirtualView";

        private readonly ContentLibrary _library;
        private readonly SortingField[] _orderBy;
        private readonly FieldDefinition[] _visibleFields;

        public SPVirtualBaseView(ContentLibrary lib) : this(lib, (SortingField[])null, null)
        {
        }

        public SPVirtualBaseView(ContentLibrary lib, SortingField orderBy)
            : this(lib, orderBy != null ? orderBy.asArray() : null, null)
        {
        }

        public SPVirtualBaseView(ContentLibrary lib, SortingField[] orderBy, FieldDefinition[] visibleFields)
        {
            _library = lib;
            _orderBy = orderBy;
            _visibleFields = visibleFields;
        }

        public override string getId()
        {
            return ViewId;
        }

        public override string getDisplayName()
        {
            return _library.getName();
        }

        public override FieldDefinition[] getVisibleFields()
        {
            return _visibleFields ?? _library.getFieldsDefinition();
        }

        public override bool isCompatibleWith(Folder location)
        {
            return location != null && location.getLibrary() == _library;
        }

        /// <summary>
        /// Virtual views carry no query, so any two of them query alike.
        /// </summary>
        public override bool hasSameQuery(LibraryView other, bool queryFilterOnly)
        {
            return other is SPVirtualBaseView;
        }

        public override SortingField[] getOrderByFields()
        {
            return _orderBy;
        }

        public override GroupByInfo getGroupByInfo()
        {
            return null;
        }

        public override ListModifications getLastModifications(Folder folder, int maxNum, string token, int rangeInDays, bool recursive)
        {
            return folder.getLastModifications(maxNum, token, rangeInDays, recursive);
        }

        public override ContentChanges getChanges(Folder parent, string token, string[] invalidatedIds, ChangeRefreshType refresh, QueryArguments args)
        {
            return parent.getChildren(args, refresh, null);
        }

        public override string getString(string propertyName)
        {
            return propertyName == LibraryViewProperties.IsVirtualView ? bool.TrueString : null;
        }
    }
}
