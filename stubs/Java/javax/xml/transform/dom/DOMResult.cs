// Stand-in for javax.xml.transform.dom.DOMResult (the Java class library, served by IKVM in the product): holds the
// transformed tree, handed out as org.w3c.dom nodes over System.Xml.
namespace javax.xml.transform.dom
{
    public class DOMResult : java.lang.Object, Result
    {
        private System.Xml.XmlNode _node;

        public DOMResult() { }

        internal void setNode(System.Xml.XmlNode node) => _node = node;

        public virtual org.w3c.dom.Node getNode() => DomNode.of(_node);

        private sealed class DomNode : java.lang.Object, org.w3c.dom.Node, org.w3c.dom.NodeList, org.w3c.dom.NamedNodeMap
        {
            private readonly System.Xml.XmlNode _n;

            private DomNode(System.Xml.XmlNode n) { _n = n; }

            internal static DomNode of(System.Xml.XmlNode n) => n == null ? null : new DomNode(n);

            public short getNodeType()
            {
                switch (_n.NodeType)
                {
                    case System.Xml.XmlNodeType.Element: return org.w3c.dom.Node.__Fields.ELEMENT_NODE;
                    case System.Xml.XmlNodeType.Attribute: return org.w3c.dom.Node.__Fields.ATTRIBUTE_NODE;
                    case System.Xml.XmlNodeType.Text: return org.w3c.dom.Node.__Fields.TEXT_NODE;
                    case System.Xml.XmlNodeType.Document: return org.w3c.dom.Node.__Fields.DOCUMENT_NODE;
                    default: return 0;
                }
            }

            public string getNodeName() => _n.Name;

            public string getLocalName() => _n.NodeType == System.Xml.XmlNodeType.Element || _n.NodeType == System.Xml.XmlNodeType.Attribute ? _n.LocalName : null;

            // Null for the document, as in the W3C DOM.
            public string getTextContent() => _n.NodeType == System.Xml.XmlNodeType.Document ? null : _n.InnerText;

            public org.w3c.dom.NamedNodeMap getAttributes() => _n.Attributes == null ? null : new DomNode(_n);

            public org.w3c.dom.NodeList getChildNodes() => this;

            public org.w3c.dom.Node getFirstChild() => of(_n.FirstChild);

            // As a NodeList this node stands for its children; as a NamedNodeMap for its attributes.
            int org.w3c.dom.NodeList.getLength() => _n.ChildNodes.Count;

            org.w3c.dom.Node org.w3c.dom.NodeList.item(int index) => index >= 0 && index < _n.ChildNodes.Count ? of(_n.ChildNodes[index]) : null;

            int org.w3c.dom.NamedNodeMap.getLength() => _n.Attributes.Count;

            org.w3c.dom.Node org.w3c.dom.NamedNodeMap.item(int index) => index >= 0 && index < _n.Attributes.Count ? of(_n.Attributes[index]) : null;
        }
    }
}
