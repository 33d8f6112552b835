/*
 * Defines a site content type together with its fields. Fields are created one at a time with
 * immediate REST calls, while the content type is described as a queued CSOM request. generate
 * adds, in order, a lookup of each field on the web's Fields collection, the ContentTypes.Add
 * call, one field link per field and a final Update. Each CSOMField carries the Id of its lookup
 * from createFields to createFieldLinks, so that order of calls must be kept. Request is built
 * here but not sent.
 */
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.sharepoint.services;
using System;
using System.Collections.Generic;


namespace com.daltedor.contentlibrary.metadata {
    public class ContentTypeCreator : Creator {
        public const string ItemContentTypeId = "0x0100";
        public const string DocumentContentTypeId = "0x010100";
        private sharepoint.SPSite _site;
        /// <summary>
        /// Fields to create and link; their order is the order in which the links are added.
        /// </summary>
        private List<CSOMField> _fields;
        private string _name;
        private string _description;
        private string _group;
        private string _contentId;
        private string _contentParent;
        private bool _hidden;

        public ContentTypeCreator(sharepoint.SPSite site) {
            Fields = new List<CSOMField>();
            // Content types derive from the document content type unless ParentId is changed
            // before generate.
            ParentId = DocumentContentTypeId;
            Hidden = false;
            _site = site;
        }

        #region public properties

        public List<CSOMField> Fields { get => _fields; set => _fields = value; }
        public string Name { get => _name; set => _name = value; }
        public string Description { get => _description; set => _description = value; }
        public string Group { get => _group; set => _group = value; }
        /// <summary>
        /// Suffix appended to ParentId to form the full content type id; see createContentType.
        /// </summary>
        public string Id { get => _contentId; set => _contentId = value; }
        public string ParentId { get => _contentParent; set => _contentParent = value; }
        public bool Hidden { get => _hidden; set => _hidden = value; }



        #endregion


        /// <summary>
        /// Creates one site field synchronously from its schema XML. If the title the server
        /// returns is empty or differs from DisplayName (case-sensitive, culture-based compare), it
        /// renames the field with a MERGE carrying IF-MATCH *, so any existing version is
        /// overwritten. The rename addresses the field by fld.ID. Every exception is caught and
        /// logged, so one failing field does not stop the loop in createFields.
        /// </summary>
        private void createField(CSOMField fld) {
            try {
                var body = ExtJson.CreateJsonObj();
                var param = ExtJson.CreateJsonObj();
                ExtJson.setMetadata(param, "SP.XmlSchemaFieldCreationInformation");
                param.Add("SchemaXml", CSOMSerializer.ToXml(fld));
                param.Add("Options", 8);
                body.Add("parameters", param);
                var result = _site.sendJsonPost(ContentTypeEndPoints.CreateSiteField(), null, body);
                string createdTitle = ExtJson.getString(result, "Title");
                if (String.IsNullOrEmpty(createdTitle) || String.Compare(createdTitle, fld.DisplayName) != 0) {
                    var headers = new Dictionary<string, string>();
                    headers.Add("X-HTTP-Method", "MERGE");
                    headers.Add("IF-MATCH", "*");
                    var updBody = ExtJson.CreateJsonObj();
                    ExtJson.setMetadata(updBody, "SP.Field");
                    updBody.Add("Title", fld.DisplayName);
                    _site.sendJsonPost(ContentTypeEndPoints.SiteFieldsEndPoint() + String.Format("('{0}')", fld.ID), headers, updBody);

                }
            } catch (SharePointException ex) {
                // Only error code 500 is logged as "already exists"; other SharePointException
                // codes are logged as errors.
                if (ex.ErrorCode == 500) Logger.Info("Field \"{0}\" already exists", fld.Name);
                else Logger.Error(ex, String.Format("Failed creating field \"{0}\"", fld.Name));
            } catch (Exception ex) {
                Logger.Error(ex, "Failed creating a field");
            }

        }

        /// <summary>
        /// fieldsId is the path Id of the web's Fields collection. The lookup is queued by
        /// StaticName even when createField failed, so a field that already exists is still linked.
        /// Its method Id is stored on the field for createFieldLinks.
        /// </summary>
        private void createFields(int fieldsId) {
            foreach (CSOMField fld in Fields) {
                createField(fld);

                CSOMMethod GetField = new CSOMMethod();
                GetField.ParentId = fieldsId;
                GetField.Name = "GetByInternalNameOrTitle";
                GetField.AddParam("String", fld.StaticName);
                Request.AddObjectPath(GetField);
                CSOMObjectPath GetFieldObjectPath = new CSOMObjectPath();
                GetFieldObjectPath.ObjectPathId = GetField.Id;
                Request.AddAction(GetFieldObjectPath);
                fld.CreatingMethodID = GetField.Id;
            }
        }

        /// <summary>
        /// method is the Id of the ContentTypes.Add call, so the links attach to the new content
        /// type. Each Add parameter references its field through the lookup Id saved in
        /// CreatingMethodID, and hidden fields get an extra SetProperty action on their link.
        /// </summary>
        private void createFieldLinks(int method) {
            CSOMPathProperty FieldLinks = new CSOMPathProperty();
            FieldLinks.Name = "FieldLinks";
            FieldLinks.ParentId = method;
            Request.AddObjectPath(FieldLinks);
            CSOMObjectPath CreateFieldsPath = new CSOMObjectPath();
            CreateFieldsPath.ObjectPathId = FieldLinks.Id;
            Request.AddAction(CreateFieldsPath);
            foreach (CSOMField fld in Fields) {
                CSOMMethod AddMethod = new CSOMMethod();
                AddMethod.Name = "Add";
                AddMethod.ParentId = FieldLinks.Id;
                CSOMParameter NewFieldParam = new CSOMParameter();
                NewFieldParam.TypeId = fld.TypeID;
                NewFieldParam.AddProp("Field", fld.CreatingMethodID);
                AddMethod.AddParam(NewFieldParam);
                Request.AddObjectPath(AddMethod);
                CSOMObjectPath CreateFieldLinkPath = new CSOMObjectPath();
                CreateFieldLinkPath.ObjectPathId = AddMethod.Id;
                Request.AddAction(CreateFieldLinkPath);
                if (fld.Hidden) {
                    CSOMActionSetProperty SetHidden = new CSOMActionSetProperty();
                    SetHidden.Name = "Hidden";
                    SetHidden.ObjectPathId = AddMethod.Id;
                    SetHidden.Parameter.Type = "Boolean";
                    SetHidden.Parameter.Value = "true";
                    Request.AddAction(SetHidden);
                }
            }
        }

        private void createContentType(int contentTypesId) {
            CSOMMethod AddContentTypeMethod = new CSOMMethod();
            AddContentTypeMethod.ParentId = contentTypesId;
            AddContentTypeMethod.Name = "Add";
            CSOMParameter NewContentTypeParam = new CSOMParameter();
            NewContentTypeParam.TypeId = "{168f3091-4554-4f14-8866-b20d48e45b54}";
            NewContentTypeParam.AddProp("Description", "String", Description);
            NewContentTypeParam.AddProp("Group", "String", Group);
            // The full id is the parent id followed by Id. For example, DocumentContentTypeId
            // 0x010100 with Id 00AB12 gives 0x01010000AB12, and a null Id leaves just the parent
            // id.
            NewContentTypeParam.AddProp("Id", "String", ParentId + Id);
            NewContentTypeParam.AddProp("Name", "String", Name);
            NewContentTypeParam.AddProp("Hidden", "Boolean", Hidden);
            NewContentTypeParam.AddProp("ParentContentType", "Null", null);
            AddContentTypeMethod.AddParam(NewContentTypeParam);
            Request.AddObjectPath(AddContentTypeMethod);
            CSOMObjectPath AddContentTypePath = new CSOMObjectPath();
            AddContentTypePath.ObjectPathId = AddContentTypeMethod.Id;
            Request.AddAction(AddContentTypePath);
            // Links are queued before addUpdate, so Update is the last action queued for the
            // content type.
            createFieldLinks(AddContentTypeMethod.Id);
            addUpdate(AddContentTypeMethod.Id);
        }

        /// <summary>
        /// base.generate has already set up Current and Web; the initPaths call here adds them
        /// again, and the Fields and ContentTypes paths are attached to this later Web path. Fields
        /// must be queued before the content type because the links reference the field lookups.
        /// </summary>
        public override bool generate() {
            if (base.generate()) {
                initPaths();

                int FieldsId = addPathProperty("Fields", _webId);
                createFields(FieldsId);

                int ContentTypesId = addPathProperty("ContentTypes", _webId);
                createContentType(ContentTypesId);

                return true;
            } else return false;
        }  
    }
}
