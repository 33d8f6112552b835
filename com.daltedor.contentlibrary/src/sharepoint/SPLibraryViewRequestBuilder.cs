/*
 * Builds a SharePoint list request from a stored library view. The query, sort fields and field
 * selection come from that view, while the folder, library and row-limit handling sit in the base
 * request builder. The view is fixed at construction, and every later call reads from it.
 */
using System;
using com.daltedor.utils;
using System.Linq;
using com.daltedor.contentlibrary.metadata;
using System.Xml;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.services;

namespace com.daltedor.contentlibrary.sharepoint
{
    internal class SPLibraryViewRequestBuilder : SPLibraryRequestBuilder
    {
        private readonly SPLibraryView _view;

        public SPLibraryViewRequestBuilder(SPLibraryView view, Folder folder) : this(view, folder, 0)
        {
            
        }

        /// <summary>
        /// The effective row limit is the larger of the requested limit and the view's own limit.
        /// For example, a requested 0 with a view limit of 30 gives 30, and a requested 100 gives
        /// 100.
        /// </summary>
        public SPLibraryViewRequestBuilder(SPLibraryView view, Folder folder, int rowLimit) : base(folder, false, Math.Max(rowLimit, view.getRowLimit(false)))
        {
            _view = view;
        }

        public override XmlNode GetQuery()
        {
            return _view.getQuery();
        }

        public SPLibraryView GetView()
        {
            return _view;
        }

        public override SortingField[] getOrderByFields()
        {
            return _view.getOrderByFields();
        }

        public override XmlNode GetQueryOptions()
        {
            // The options carry the folder path in escaped form, together with the view's scope
            // and extra attributes.
            return SPXmlUtils.getOptionsXml(ContentNodePathHelper.getPathEscapedSpecial(Folder), _view.getViewScopeString(), _view.getAdditionalViewAttributes());
        }

        public override XmlNode[] GetFieldsNodes(bool forStreamRender)
        {
            // The base builder's field set is used only when the view does not insist on strict
            // fields and the request is not for stream rendering.
            if(!_view.useStrictViewFields() && !forStreamRender)
                return base.GetFieldsNodes(false);

            // The view's visible fields are used when the view lists any; otherwise the library's
            // full field definition is used.
            var fieldsDefinition = Coll.notEmpty(_view.getVisibleFields()) ? SPUtils.getViewFields(Library, _view) : Library.getFieldsDefinition();

            // The view's sort fields are passed along with the chosen fields.
            return SPUtils.SplitLookupFields(Library, fieldsDefinition, false, !forStreamRender, getOrderByFields());
        }
    }
}
