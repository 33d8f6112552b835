using System;
using System.Xml;
using com.daltedor.utils.log;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// A process definition of the K2 server that can be started on a SharePoint item. Name is
    /// the full name used to start it; Folio and ObjectName are filled in before starting.
    /// </summary>
    public class K2Workflow : K2Item
    {
        public string Name { get; private set; }

        public string DisplayName { get; private set; }

        public string Folio { get; set; }

        public string ObjectName { get; set; }

        public static K2Item fromXml(XmlNode node)
        {
            try
            {
                if (node != null && node.Attributes != null)
                {
                    var name = getNodeAttributeValue(node, "FullName", string.Empty);
                    return new K2Workflow
                           {
                               Name = name,
                               DisplayName = getNodeAttributeValue(node, "Name", name),
                               ObjectName = getNodeAttributeValue(node, "ObjectName", string.Empty)
                           };
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "K2Workflow.fromXml failed");
            }
            return null;
        }
    }
}
