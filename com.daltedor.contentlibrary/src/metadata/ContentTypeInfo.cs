/*
 * Holds one content type's metadata as plain properties and converts it to and from the dictionary
 * JSON shape handled by ExtJson. ToJson builds a body tagged with SP.ContentType metadata; it
 * writes only non-empty strings, plus a nested Parent object and the Hidden flag. FromJson
 * rebuilds an instance from a response dictionary and returns null when no StringId value comes
 * back. The two directions are not symmetric. The id property is sent as StringId, while FromJson
 * fills both id and stringId from that key and leaves parentID unset.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using com.daltedor.utils;

namespace com.daltedor.contentlibrary.metadata
{
    class ContentTypeInfo
    {
        private string _id;
        private string _description;
        private string _group;
        private string _name;
        private bool   _hidden;
        /// <summary>
        /// FromJson fills this from the same StringId key as _id; ToJson never writes it.
        /// </summary>
        private string _stringId;
        /// <summary>
        /// ToJson sends this as Parent.StringId; FromJson does not read it back.
        /// </summary>
        private string _parentID;

        public String id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public String description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }

        public String group
        {
            get
            {
                return this._group;
            }
            set
            {
                this._group = value;
            }
        }

        public String name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public bool hidden
        {
            get
            {
                return this._hidden;
            }
            set
            {
                this._hidden = value;
            }
        }

        public String stringId
        {
            get
            {
                return this._stringId;
            }
            set
            {
                this._stringId = value;
            }
        }

        public String parentID
        {
            get
            {
                return this._parentID;
            }
            set
            {
                this._parentID = value;
            }
        }

        public ContentTypeInfo() {}

        public IDictionary<string, object> ToJson()
        {
            IDictionary<string, object> json = ExtJson.CreateJsonObj();
            ExtJson.setMetadata(json, "SP.ContentType");

            // Null and empty strings are both skipped, so setting a property to "" leaves its key
            // out instead of sending an empty value.
            if(!string.IsNullOrEmpty(this.id))
            {
                json.Add("StringId", this.id);
            }

            if(!string.IsNullOrEmpty(this.description))
            {
                json.Add("Description", this.description);
            }

            if(!string.IsNullOrEmpty(this.name))
            {
                json.Add("Name", this.name);
            }

            if(!string.IsNullOrEmpty(this.group))
            {
                json.Add("Group", this.group);
            }

            // Unlike the strings above, an empty parentID is still sent, as Parent { StringId: ""
            // }; only null leaves Parent out.
            if(this.parentID != null)
            {
                IDictionary<string, object> parent = ExtJson.CreateJsonObj();
                parent.Add("StringId", this.parentID);

                json.Add("Parent", parent);
            }

            // Hidden is always written, so a new instance sends Hidden false unless it was set.
            json.Add("Hidden", this.hidden);

            return json;
        }

        public static ContentTypeInfo FromJson(IDictionary<string, object> json)
        {
            ContentTypeInfo contentType = new ContentTypeInfo();
            contentType.id = ExtJson.getString(json, "StringId");

            // When getString yields null for StringId, the whole result is null, so callers must
            // check it before use.
            if(contentType.id == null)
            {
                return null;
            }

            contentType.description = ExtJson.getString(json, "Description");
            contentType.name        = ExtJson.getString(json, "Name");
            contentType.group       = ExtJson.getString(json, "Group");
            contentType.hidden      = ExtJson.getBool(json, "Hidden");
            contentType.stringId    = ExtJson.getString(json, "StringId");

            return contentType;
        }
    }
}
