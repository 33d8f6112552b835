// Stand-in for org.w3c.dom.Node (the Java class library, served by IKVM in the product).
namespace org.w3c.dom
{
    public interface Node
    {
        short getNodeType();
        string getNodeName();
        string getLocalName();
        string getTextContent();
        NamedNodeMap getAttributes();
        NodeList getChildNodes();
        Node getFirstChild();

        // IKVM keeps the interface constants in a nested class.
        public static class __Fields
        {
            public const short ELEMENT_NODE = 1;
            public const short ATTRIBUTE_NODE = 2;
            public const short TEXT_NODE = 3;
            public const short DOCUMENT_NODE = 9;
        }
    }
}
