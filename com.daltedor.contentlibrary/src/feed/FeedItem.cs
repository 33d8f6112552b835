/*
 * Flattens one XML feed entry into a map from a path of lowercased element names to the element
 * that holds the value. Construction walks each child of the entry recursively. An element with
 * exactly one child node is stored under its path, and any other element is descended, with the
 * children of a List element numbered by position. String writes update or append elements in the
 * wrapped XML, so getXml reflects them. Non-string values go to a separate case-sensitive side map
 * that getPropertyValue checks before the XML.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.feed
{
    public class FeedItem: IFeedItem {
        private readonly IDictionary<string, XmlNode> _properties;
        private IDictionary<string, object> _extraProperties;
        private readonly XmlNode _xml;

        public FeedItem(XmlNode atomEntry) {
            _properties = new Dictionary<string, XmlNode>();
            _xml = atomEntry;
            foreach (XmlNode child in atomEntry.ChildNodes) {
                ReadNode(string.Empty, child);                
            }
        }

        /// <summary>
        /// Uses the root element of the document as the entry.
        /// </summary>
        public static FeedItem fromXml(string xml) {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps LoadXml from fetching external DTDs or entities.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNodeList list = doc.ChildNodes;

            XmlNode entryNode = doc.DocumentElement;
            return new FeedItem(entryNode);
        }

        /// <summary>
        /// Key is e.g. "list2name" for index 2 and "Name"; a missing key returns null.
        /// </summary>
        public string getListValue(int index, string propertyName) {
            XmlNode prop;            
            // For index 2 and Name the key is list2name, matching an entry child such as <List>
            // whose third child is <Name>.
            string nPropName = string.Format("List{0}{1}", index, propertyName);
            _properties.TryGetValue(nPropName.ToLowerInvariant(), out prop);
            return prop != null ? prop.InnerText : null;
        }

        public object getPropertyValue(string propertyName) {
            object val=null;
            // A non-null side value shadows an XML value of the same name; a null stored there
            // falls through to the XML.
            if (_extraProperties != null) _extraProperties.TryGetValue(propertyName, out val);
            return val ?? getPropertyStringValue(propertyName);
        }

        public string getPropertyStringValue(string propertyName)
        {
            XmlNode prop;
            _properties.TryGetValue(propertyName.ToLowerInvariant(), out prop);
            return prop != null ? prop.InnerText : null;
        }

        public void setPropertyValue(string propertyName, object value)
        {
            // Null is not a string, so setting null stores null in the side map, and reads keep
            // returning the XML value.
            if (!(value is string))
            {
                if (_extraProperties == null) _extraProperties = new Dictionary<string, object>(2);
                _extraProperties[propertyName] = value;
            } else
            {
                XmlNode prop;
                string nPropName = propertyName.ToLowerInvariant();
                if (_properties.TryGetValue(nPropName, out prop))
                {
                    prop.InnerText = (string) value;
                } else
                {
                    // The new element is created with the lowercased name and no namespace and
                    // appended at the end of the entry, so the next lookup finds it through the
                    // map.
                    XmlElement elem = _xml.OwnerDocument.CreateElement(nPropName);
                    _xml.AppendChild(elem);
                    elem.InnerText = (string) value;
                    _properties[nPropName] = elem;
                }
            }
        }

        public string getXml() {
            return _xml.OuterXml;
        }

        public bool hasList() {
            // True when the Size property holds non-empty text, as judged by
            // CultureUtils.NotEmpty.
            return CultureUtils.NotEmpty(getPropertyStringValue(AtomManager.Size));
        }

        public override string ToString() {
            StringBuilder bld = new StringBuilder();
            foreach (KeyValuePair<string, XmlNode> pair in _properties) {
                bld.AppendLine(string.Format("{0}={1}", pair.Key, pair.Value.InnerText));
            }

            return bld.ToString();
        }

        private void ReadNode(string parentName, XmlNode node) {
            XmlNodeList children = node.ChildNodes;
            // node.Name keeps any namespace prefix, so a prefixed element is keyed with the prefix
            // included.
            string path = parentName + node.Name.ToLowerInvariant();
            // An element with a single child element is stored whole, and its InnerText joins that
            // child's text. Elements with no children store nothing.
            if (children.Count == 1) {
                // Siblings with the same path overwrite each other, so the last one read wins.
                _properties[path] = node;
            } else {
                // A List with exactly one child is stored under list itself by the branch above,
                // so it gets no index 0 key.
                bool isList = SPXmlUtils.nameIgnoreCaseEquals(node, "List");
                int index=0;
                foreach (XmlNode child in children) {
                    // With <List><Name>a</Name><Name>b</Name></List> the children get parent paths
                    // list0 and list1, giving keys list0name and list1name.
                    ReadNode(path + (isList ? index.ToString() : string.Empty), child);
                    index++;
                }
            }
        }               
    }
}
