using System;
using System.Data.SqlClient;
using System.Xml;
using com.daltedor.settings;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.sharepoint.services {
    /// <summary>
    /// Defines an Activity that a Process Instance can transition to.
    /// </summary>
    public class K2ActivityInstanceDestination : K2Item 
    {
        /// <summary>
        /// Unique identifier of the destination.
        /// </summary>
        public int ID { get; private set; }
        
        /// <summary>
        /// The Name of the Activity.
        /// </summary>
        public string Name { get; private set; }
        
        /// <summary>
        /// The Start Date of the Activity.
        /// </summary>
        public DateTime StartDate { get; private set; }
        
        /// <summary>
        /// The priority assigned to the Activity.
        /// </summary>
        public int Priority { get; private set; }
        
        /// <summary>
        /// The expected duration assigned to the Activity.
        /// </summary>
        public int ExpectedDuration { get; private set; }
        
        /// <summary>
        /// The Process Instance ID of the Activity.
        /// </summary>
        public int ProcInstID { get; private set; }
        
        /// <summary>
        /// The Activity Instance ID of the Activity.
        /// </summary>
        public int ActInstID { get; private set; }
        
        /// <summary>
        /// The Activity ID of the Activity.
        /// </summary>
        public int ActID { get; private set; }
        
        /// <summary>
        /// The Description of the Activity.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Metadata of the destination.
        /// </summary>
        public string Metadata { get; private set; }

        /// <summary>
        /// Unlike K2Action, a destination needs no parent. Missing numeric attributes default to 0.
        /// A value that is present but not an Int32, such as "abc" or "3000000000", makes int.Parse
        /// throw. The whole destination is then dropped and null is returned after logging.
        /// </summary>
        public static K2Item fromXml(XmlNode node) {
            try {
                if (node != null && node.Attributes != null)
                    return new K2ActivityInstanceDestination()
                            {
                                ID = int.Parse(getNodeAttributeValue(node, "ID", 0.ToString())),
                                Name = getNodeAttributeValue(node, "Name", string.Empty),
                                StartDate = (DateTime)Utils.parseDateTime(getNodeAttributeValue(node, "StartDate", DateTime.MinValue.ToString())),
                                Priority = int.Parse(getNodeAttributeValue(node, "Priority", 0.ToString())),
                                ExpectedDuration = int.Parse(getNodeAttributeValue(node, "ExpectedDuration", 0.ToString())),
                                ProcInstID = int.Parse(getNodeAttributeValue(node, "ProcInstID", 0.ToString())),
                                ActInstID = int.Parse(getNodeAttributeValue(node, "ActInstID", 0.ToString())),
                                ActID = int.Parse(getNodeAttributeValue(node, "ActID", 0.ToString())),
                                Description = getNodeValue(node, "Description", string.Empty),
                                Metadata = getNodeValue(node, "Metadata", string.Empty)
                            };
            } catch (Exception ex) {
                // All parse failures end here, so a caller receives null without knowing which
                // field failed.
                Logger.Error(ex, "K2ActivityInstanceDestination.fromXml failed");
            }
            return null;
        }
    }
}
