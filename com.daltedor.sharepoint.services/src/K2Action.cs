using System;
using System.Data.SqlClient;
using System.Xml;
using com.daltedor.settings;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.sharepoint.services {
    /// <summary>
    /// A Task Action is an action that is available to an assigned user on a specific worklist item.
    /// </summary>
    public class K2Action : K2Item 
    {
        /// <summary>
        /// Title of the Action.
        /// </summary>
        public string Name { get; protected set; }
        
        /// <summary>
        /// Custom metadata that is added to the action.
        /// </summary>
        public string Metadata { get; private set; }

        /// <summary>
        /// Indicates whether the action can be batched.
        /// </summary>
        public bool Batchable { get; private set; }

        /// <summary>
        /// Order in which the action will appear on the task.
        /// </summary>
        public int Order { get; private set; }

        protected string ParentSN { get; private set; }
        protected string Url { get; set; }

        /// <summary>
        /// ParentSN is set only when the parent is a K2Task. For any other parent it stays null,
        /// and Execute then builds its URL with an empty serial number.
        /// </summary>
        public K2Action(K2Item parent) {
            if (parent is K2Task)
                ParentSN = (parent as K2Task).SerialNumber;
            else
                Logger.Error("K2Action ctor: cannot get parent serial number");
        }

        /// <summary>
        /// Returns null when the node or its attributes are missing, or when any value fails to
        /// parse. A missing Batchable defaults to true, and a missing Order defaults to 1.
        /// </summary>
        public static K2Item fromXml(K2Item parent, XmlNode node) 
        {           
            try {
                if (node != null && node.Attributes != null)
                    return new K2Action(parent)
                            {
                                Name = getNodeAttributeValue(node, "Name", string.Empty),
                                Metadata = getNodeAttributeValue(node, "Metadata", string.Empty),
                                Batchable = bool.Parse(getNodeAttributeValue(node, "Batchable", true.ToString())),
                                Order = int.Parse(getNodeAttributeValue(node, "Order", 1.ToString())),
                            };
            } catch (Exception ex) {
                Logger.Error(ex, "K2Action.fromXml failed");
            }
            return null;
        }

        /// <summary>
        /// Returns a K2Failure when the server answers with a Failure root element. Otherwise,
        /// including an empty response, it returns this action.
        /// </summary>
        public K2Item Execute() 
        {
            // The URL is built once and reused on later calls, so ParentSN and Name must be set
            // before the first call.
            if (string.IsNullOrEmpty(Url))
                Url = string.Format("{0}{1}", K2ClientAPI.Instance.getWebServiceUrl(), string.Format("/K2Services/REST.svc/WorkList/Items({0})/Actions({1})/Execute", ParentSN, Name));            
            string txtResponce = K2ClientAPI.getTxtResponce(Url, false);
            
            if (CultureUtils.NotEmpty(txtResponce)) { 
                XmlDocument xmlDoc = new XmlDocument();
                // Malformed response text throws from LoadXml, and nothing here catches it.
                xmlDoc.LoadXml(txtResponce);
                if (xmlDoc.DocumentElement != null) {
                    switch (xmlDoc.DocumentElement.Name) {
                        case "Failure":
                            return K2Failure.fromXml(xmlDoc.DocumentElement);
                    }
                }
            }
            return this;
        }
    }
}
