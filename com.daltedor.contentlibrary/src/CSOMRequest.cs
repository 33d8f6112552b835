/*
 * Root Request document in the SharePoint client query namespace, holding two ordered lists:
 * Actions and ObjectPaths. Callers append with AddAction and AddObjectPath or replace a list
 * through its setter; each list is created on first use and read as an array copy. The
 * XmlArrayItem attributes map each allowed CLR type to its element name, and XmlSerializer rejects
 * items of other types. The constructor fills the header attributes with fixed defaults that
 * callers can overwrite.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    [XmlInclude(typeof(CSOMObjectPath))]
    [XmlInclude(typeof(CSOMParameter))]
    [XmlInclude(typeof(CSOMPathIdentity))]
    [XmlRoot(ElementName = "Request", Namespace = "http://schemas.microsoft.com/sharepoint/clientquery/2009")]
    [XmlInclude(typeof(CSOMObjectIdentityQuery))]
    public class CSOMRequest
    {
        /// <summary>
        /// Both lists stay null until the first add or set, so an empty request emits neither
        /// Actions nor ObjectPaths.
        /// </summary>
        private List<object> _actions = null;
        private List<object> _objectPaths = null;

        public CSOMRequest()
        {
            // Defaults set here let a new request serialize complete header attributes without
            // further setup.
            AddExpandoFieldTypeSuffix = true;
            SchemaVersion = "15.0.0.0";
            LibraryVersion = "16.0.0.0";
            ApplicationName = ".NET Library";
        }

        [XmlAttribute]
        public bool AddExpandoFieldTypeSuffix { get; set; }

        [XmlAttribute]
        public string SchemaVersion { get; set; }

        [XmlAttribute]
        public string LibraryVersion { get; set; }

        [XmlAttribute]
        public string ApplicationName { get; set; }

        [XmlArray]
        [XmlArrayItem(typeof(CSOMActionSetProperty))]
        [XmlArrayItem(typeof(CSOMObjectIdentityActionQuery))]
        [XmlArrayItem(typeof(CSOMObjectIdentityQuery))]
        [XmlArrayItem(typeof(CSOMObjectPath))]
        [XmlArrayItem(typeof(CSOMPathIdentity))]
        [XmlArrayItem(typeof(CSOMParameter))]
        [XmlArrayItem(typeof(CSOMMethod))]
        public object[] Actions
        {
            get
            {
                if (_actions == null) return null;
                return _actions.ToArray();
            }
            set
            {
                if (_actions == null) _actions = new List<object>();
                else _actions.Clear();

                _actions.AddRange(value);
            }
        }

        [XmlArrayItem(typeof(CSOMPathIdentity))]
        [XmlArrayItem(typeof(CSOMPathStaticProperty))]
        [XmlArrayItem(typeof(CSOMPathStaticMethod))]
        [XmlArrayItem(typeof(CSOMConstructor))]
        [XmlArrayItem(typeof(CSOMPathProperty))]
        [XmlArrayItem(typeof(CSOMParameter))]
        [XmlArrayItem(typeof(CSOMMethod))]
        [XmlArray]
        public object[] ObjectPaths
        {
            get
            {
                if (_objectPaths == null) return null;
                return _objectPaths.ToArray();
            }
            set
            {
                if (_objectPaths == null) _objectPaths = new List<object>();
                else _objectPaths.Clear();

                _objectPaths.AddRange(value);
            }
        }

        /// <summary>
        /// Actions are kept in insertion order, which is the order they appear in the XML.
        /// </summary>
        public void AddAction(object action)
        {
            if (_actions == null) _actions = new List<object>();
            _actions.Add(action);
        }

        /// <summary>
        /// Paths are kept in insertion order, which is also their serialized order.
        /// </summary>
        public void AddObjectPath(object op)
        {
            if (_objectPaths == null) _objectPaths = new List<object>();
            _objectPaths.Add(op);
        }
    }
}
