using System.Xml;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// The Failure element the K2 REST service answers with when a call fails.
    /// </summary>
    public class K2Failure : K2Item
    {
        public string ErrorMessage { get; private set; }

        public static K2Item fromXml(XmlNode node)
        {
            if (node == null)
                return null;
            return new K2Failure { ErrorMessage = getNodeValue(node, "Message", node.InnerText) };
        }
    }
}
