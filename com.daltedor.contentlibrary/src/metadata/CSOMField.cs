/*
 * Holds the definition of one list field and maps it to XML: string properties become attributes,
 * Formula becomes a child element, and each flag is kept as a bool but written through a paired
 * string property as TRUE or FALSE. ContentTypeCreator serializes an instance into the schema XML
 * it posts to create a site field. It later reads TypeID, Hidden and CreatingMethodID, which stay
 * out of that XML, to build the content type's field link. CreatingMethodID has to be filled in by
 * that creator before the link is built.
 */
using System;

using System.Web;
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary.metadata {

    /// <summary>
    /// The XML type name is Field, not the class name.
    /// </summary>
    [XmlType("Field")]
    public class CSOMField {
        private string _ID;
        private string _Name;
        private string _DisplayName;
        private string _StaticName;
        private string _Type;
        private bool _Required;
        private bool _ShowInEditForm;
        private bool _ShowInNewForm;
        private bool _ShowInDisplayForm;
        private bool _ShowInViewForms;
        private string _Group;
        private bool _Hidden;
        private bool _UnlimitedLengthInDocumentLibrary;
        private string _Formula;
        private string _OutputType;
        private int _CreatingMethodID;
        private string _TypeID;

        /// <summary>
        /// Every new field gets a fresh ID in D format (hyphens, no braces) and a default TypeID;
        /// both can be overwritten through their setters. ContentTypeCreator uses ID to address the
        /// field when renaming it, so the ID in the schema and the one used later must agree.
        /// </summary>
        public CSOMField() {
            ID=Guid.NewGuid().ToString("D");
            TypeID="{63fb2c92-8f65-4bbb-a658-b6cd294403f4}";
        }

        [XmlAttribute]
        public string ID {
            get { return _ID; }
            set { _ID=value; }
        }

        [XmlAttribute]
        public string Name {
            get { return _Name; }
            set { _Name=value; }
        }

        [XmlAttribute]
        public string DisplayName {
            get { return _DisplayName; }
            set { _DisplayName=value; }
        }

        [XmlAttribute]
        public string StaticName {
            get { return _StaticName; }
            set { _StaticName=value; }
        }

        [XmlAttribute]
        public string Type {
            get { return _Type; }
            set { _Type=value; }
        }

        [XmlIgnore]
        public bool Required {
            get { return _Required; }
            set { _Required=value; }
        }

        /// <summary>
        /// The bool is exposed as a string only for the serializer. The getter writes TRUE or FALSE
        /// in upper case, and the setter uses Boolean.Parse, which accepts true or false in any
        /// case and throws on null or any other text, so a bad attribute fails deserialization. The
        /// same pattern is repeated for the other flags below.
        /// </summary>
        [XmlAttribute("Required")]
        public string sRequired {
            get { return Required.ToString().ToUpper(); }
            set { Required=Boolean.Parse(value); }
        }

        [XmlIgnore]
        public bool ShowInEditForm {
            get { return _ShowInEditForm; }
            set { _ShowInEditForm=value; }
        }

        [XmlAttribute("ShowInEditForm")]
        public string sShowInEditForm {
            get { return ShowInEditForm.ToString().ToUpper(); }
            set { ShowInEditForm=Boolean.Parse(value); }
        }

        [XmlIgnore]
        public bool ShowInNewForm {
            get { return _ShowInNewForm; }
            set { _ShowInNewForm=value; }
        }

        [XmlAttribute("ShowInNewForm")]
        public string sShowInNewForm {
            get { return ShowInNewForm.ToString().ToUpper(); }
            set { ShowInNewForm=Boolean.Parse(value); }
        }

        [XmlIgnore]
        public bool ShowInDisplayForm {
            get { return _ShowInDisplayForm; }
            set { _ShowInDisplayForm=value; }
        }

        [XmlAttribute("ShowInDisplayForm")]
        public string sShowInDisplayForm {
            get { return ShowInDisplayForm.ToString().ToUpper(); }
            set { ShowInDisplayForm=Boolean.Parse(value); }
        }

        [XmlIgnore]
        public bool ShowInViewForms {
            get { return _ShowInViewForms; }
            set { _ShowInViewForms=value; }
        }

        [XmlAttribute("ShowInViewForms")]
        public string sShowInViewForms {
            get { return ShowInViewForms.ToString().ToUpper(); }
            set { ShowInViewForms=Boolean.Parse(value); }
        }

        [XmlAttribute]
        public string Group {
            get { return _Group; }
            set { _Group=value; }
        }

        [XmlIgnore]
        public bool Hidden {
            get { return _Hidden; }
            set { _Hidden=value; }
        }

        /// <summary>
        /// Unlike the other flag strings, this one is marked XmlIgnore, so Hidden is not written to
        /// the schema XML; ContentTypeCreator applies it to the field link instead.
        /// </summary>
        [XmlIgnore]
        public string sHidden {
            get { return Hidden.ToString().ToUpper(); }
            set { Hidden=Boolean.Parse(value); }
        }

        [XmlIgnore]
        public bool UnlimitedLengthInDocumentLibrary {
            get { return _UnlimitedLengthInDocumentLibrary; }
            set { _UnlimitedLengthInDocumentLibrary=value; }
        }

        [XmlAttribute("UnlimitedLengthInDocumentLibrary")]
        public string sUnlimitedLengthInDocumentLibrary {
            get { return UnlimitedLengthInDocumentLibrary.ToString().ToUpper(); }
            set { UnlimitedLengthInDocumentLibrary=Boolean.Parse(value); }
        }

        /// <summary>
        /// Written as a child element rather than an attribute, so the formula text is stored as
        /// element content.
        /// </summary>
        [XmlElement("Formula")]
        public string Formula {
            get { return _Formula; }
            set { _Formula=value; }
        }

        [XmlAttribute]
        public string OutputType {
            get { return _OutputType; }
            set { _OutputType=value; }
        }

        /// <summary>
        /// Holds the request Id of the GetByInternalNameOrTitle lookup queued by
        /// ContentTypeCreator.createFields. It stays 0 until then, and createFieldLinks references
        /// it to point each link at its field.
        /// </summary>
        [XmlIgnore]
        public int CreatingMethodID {
            get { return _CreatingMethodID; }
            set { _CreatingMethodID=value; }
        }

        [XmlIgnore]
        public string TypeID {
            get { return _TypeID; }
            set { _TypeID=value; }
        }

    }

}
