/*
 * Holds a library's field definitions, keyed case-insensitively by field ID, together with a list
 * schema table that getSchemaString writes out as XML.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace com.daltedor.contentlibrary.sharepoint
{
    public class OfflineFieldsSchema : StringClosedDictionary<FieldDefinition>
    {
        private readonly SharePointListSchemaTable _schema;
        private readonly bool _isEmpty;

        public OfflineFieldsSchema(VFContentLibrary lib, FieldDefinition[] fields, SharePointListSchemaTable schema = null)
            : base(StringComparer.OrdinalIgnoreCase, fields, fd => fd.getID())
        {
            _schema = schema ?? new SharePointListSchemaTable(true);
            // Tested on the argument rather than the field, so isEmpty reports true whenever no
            // schema was passed in, even though _schema then holds a freshly created table.
            _isEmpty = schema == null;
        }

        public bool isEmpty()
        {
            return _isEmpty;
        }

        public SharePointListSchemaTable getSchema()
        {
            return _schema;
        }

        public string getSchemaString()
        {
            StringWriter str = new StringWriter();
            _schema.WriteXml(new XmlTextWriter(str), true);
            return str.ToString();
        }
    }
}
