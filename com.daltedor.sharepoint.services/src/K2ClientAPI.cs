/*
 * Reads values from K2 XML nodes with fallback defaults, and builds worklist action requests. Each
 * action subclass sets its Name in its constructor. Its Execute then composes a REST URL from
 * three parts: the web service base of the shared K2ClientAPI instance, the parent item's
 * ParentSN, and any argument. It stores that URL in Url and calls the inherited parameterless
 * Execute, which returns a K2Item.
 */
using System.Web.Services.Protocols;
using com.daltedor.settings;
using System;
using System.Collections.Concurrent;
using System.Xml;

namespace com.daltedor.sharepoint.services
{
    public abstract class  K2Item {
        /// <summary>
        /// Any exception yields defaultValue, including the null reference thrown when node has no
        /// child element named tag.
        /// </summary>
        public static string getNodeValue(XmlNode node, String tag, string defaultValue)
        {
            String result;
            try
            {
                result = node[tag].InnerText;
            }
            catch
            {
                result = defaultValue;
            }
            return result;
        }

        /// <summary>
        /// Returns defaultValue when node has no attribute named tag, or when any other exception
        /// occurs.
        /// </summary>
        public static string getNodeAttributeValue(XmlNode node, String tag, string defaultValue)
        {
            string result;
            try
            {
                result = node.Attributes[tag].Value;
            }
            catch
            {
                result = defaultValue;
            }
            return result;
        }
    }

    public class K2ActionDelegate : K2Action {
        


        public K2ActionDelegate(K2Item parent)
            : base(parent)
        {
            base.Name = "Delegate";
            
        }

        public K2Item Execute(string userName) {        
            // For example, ParentSN 5_10 and userName u1 give the base URL followed by
            // /K2Services/REST.svc/Worklist/Items(5_10)/Actions/Delegate?destination=u1.
            this.Url = String.Format("{0}{1}",K2ClientAPI.Instance.getWebServiceUrl(), String.Format("/K2Services/REST.svc/Worklist/Items({0})/Actions/Delegate?destination={1}", this.ParentSN,userName));
            return Execute();
        }

    }

    public class K2ActionRedirect : K2Action
    {

        public K2ActionRedirect(K2Item parent)
            : base(parent)
        {
            base.Name = "Redirect";            
        }

        public K2Item Execute(string userName)
        {         
            this.Url = String.Format("{0}{1}", K2ClientAPI.Instance.getWebServiceUrl(), String.Format("/K2Services/REST.svc/Worklist/Items({0})/Actions/Redirect?destination={1}", this.ParentSN, userName));
            return Execute();
        }

    }

    public class K2ActionRelease : K2Action
    {
        public K2ActionRelease(K2Item parent)
            : base(parent)
        {
            base.Name = "Release";
            
        }

        /// <summary>
        /// This hides the base Execute rather than overriding it. A call through a K2Action-typed
        /// reference therefore runs the base method and does not set Url here.
        /// </summary>
        new public K2Item Execute()
        {          
            this.Url = String.Format("{0}{1}", K2ClientAPI.Instance.getWebServiceUrl(), String.Format("/K2Services/REST.svc/Worklist/Items({0})/Actions/Release", this.ParentSN));
            return base.Execute();
        }

    }

    public class K2ActionSleep : K2Action
    {
        public K2ActionSleep(K2Item parent)
            : base(parent)
        {
            base.Name = "Sleep";            
        }

        public K2Item Execute(string duration)
        {         
            // The duration string goes into the query exactly as given.
            this.Url = String.Format("{0}{1}", K2ClientAPI.Instance.getWebServiceUrl(), String.Format("/K2Services/REST.svc/Worklist/Items({0})/Actions/Sleep?duration={1}", this.ParentSN, duration));
            return Execute();
        }

    }

}
