/*
 * Adds a view to the list behind a ContentLibrary by queuing CSOM steps on the shared Request.
 * generate resolves Web.Lists.GetById(library id).Views, then calls Views.Add with the title, the
 * field list and a query that shows items of one content type plus folders. It then sets the new
 * view's ContentTypeId and queues Update. addFindViews must run first because createView attaches
 * to the Views path Id it stores. Request is built here but not sent.
 */
using System;

using System.Collections.Generic;

namespace com.daltedor.contentlibrary.metadata {
    public class ViewCreator : Creator {
        private int _viewsId;
        private ContentLibrary _library;
        private string _contentTypeId;
        private string _contentTypeName;
        private List<string> _fieldsList;
        private string _title;
        private int _viewTypeKind;

        public ViewCreator() {
            Fields = new List<string>();
            // Default view kind, used unless it is changed before generate.
            ViewTypeKind = 1;
        }

        #region public properties

        public ContentLibrary ContentLibrary { get => _library; set => _library = value; }
        public string ContentTypeId { get => _contentTypeId; set => _contentTypeId = value; }
        public string ContentTypeName { get => _contentTypeName; set => _contentTypeName = value; }
        public List<string> Fields { get => _fieldsList; set => _fieldsList = value; }
        public string Title { get => _title; set => _title = value; }
        public int ViewTypeKind { get => _viewTypeKind; set => _viewTypeKind = value; }

        #endregion


        /// <summary>
        /// ContentLibrary must be set and must be a ContentNode, since its id is read through that
        /// cast for GetById. Lists, GetById and Views are each paired with an ObjectPath action,
        /// and the Views path Id is kept in _viewsId.
        /// </summary>
        private void addFindViews() {
            int ListsId = addPathProperty("Lists", _webId);
            CSOMObjectPath ListObjectPath = new CSOMObjectPath();
            ListObjectPath.ObjectPathId = ListsId;
            Request.AddAction(ListObjectPath);
            CSOMMethod GetByIdMethod = new CSOMMethod();
            GetByIdMethod.ParentId = ListsId;
            GetByIdMethod.Name = "GetById";
            GetByIdMethod.AddParam("Guid", ((ContentNode)ContentLibrary).getId());
            Request.AddObjectPath(GetByIdMethod);
            CSOMObjectPath ByIdMethodPath = new CSOMObjectPath();
            ByIdMethodPath.ObjectPathId = GetByIdMethod.Id;
            Request.AddAction(ByIdMethodPath);


            _viewsId = addPathProperty("Views", GetByIdMethod.Id);

            CSOMObjectPath GetViewsPath = new CSOMObjectPath();
            GetViewsPath.ObjectPathId = _viewsId;
            Request.AddAction(GetViewsPath);
        }

        /// <summary>
        /// Builds a CAML Where that matches either ContentTypeName or Folder on the ContentType
        /// field. For ContentTypeName Invoice, the first Value is Invoice and the second is Folder.
        /// The name is inserted as is.
        /// </summary>
        private String viewQuery() {
            return String.Format("<Where><Or><Eq><FieldRef Name=\"ContentType\" /><Value Type=\"Text\">{0}</Value></Eq>" +
                  "<Eq><FieldRef Name=\"ContentType\" /><Value Type=\"Text\">Folder</Value></Eq></Or></Where>", ContentTypeName);
        }

        private void createView() {
            CSOMMethod AddMethod = new CSOMMethod();
            AddMethod.Name = "Add";
            AddMethod.ParentId = _viewsId;
            CSOMParameter ViewCreationParam = new CSOMParameter();
            ViewCreationParam.TypeId = "{a3547807-7266-42f3-b055-afa6e840e458}";
            ViewCreationParam.AddProp("PersonalView", "Boolean", "false");
            ViewCreationParam.AddProp("Query", "String", viewQuery());
            ViewCreationParam.AddProp("SetAsDefaultView", "Boolean", "false");
            ViewCreationParam.AddProp("Title", "String", Title);
            CSOMPathParameterProperty ViewFieldsParam = new CSOMPathParameterProperty();
            ViewFieldsParam.Name = "ViewFields";
            ViewFieldsParam.Type = "Array";
            // Field names go into the ViewFields array in list order, which is the column order
            // passed to Add.
            foreach (string fi in Fields) ViewFieldsParam.AddObject("String", fi);
            ViewCreationParam.AddProp(ViewFieldsParam);
            ViewCreationParam.AddProp("ViewTypeKind", "Enum", ViewTypeKind);
            ViewCreationParam.AddProp("Paged", "Boolean", "false");
            AddMethod.AddParam(ViewCreationParam);
            Request.AddObjectPath(AddMethod);
            CSOMObjectPath AddViewMethodPath = new CSOMObjectPath();
            AddViewMethodPath.ObjectPathId = AddMethod.Id;
            Request.AddAction(AddViewMethodPath);
            // After Add, the view's ContentTypeId is set to a value with StringValue 0x, and
            // Update is queued last on the view.
            CSOMActionSetProperty SetContentTypeId = new CSOMActionSetProperty();
            SetContentTypeId.ObjectPathId = AddMethod.Id;
            SetContentTypeId.Name = "ContentTypeId";
            SetContentTypeId.Parameter.TypeId = "{da0f1e90-296f-480e-bc27-cefe51eff241}";
            SetContentTypeId.Parameter.AddProp("StringValue", "String", "0x");
            Request.AddAction(SetContentTypeId);
            addUpdate(AddMethod.Id);
        }

        public override bool generate() {
            if (base.generate()) {
                addFindViews();
                createView();
                return true;
            } else return false;
        }
    }
}
