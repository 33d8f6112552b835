using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Client of the K2 worklist REST service (K2Services/REST.svc under the configured web
    /// service URL). Calls run with the user's Windows credentials. The workflows of a SharePoint
    /// location are cached until a refresh is asked for.
    /// </summary>
    public class K2ClientAPI
    {
        private const string RestPath = "/K2Services/REST.svc";
        private const string ProcessNamespace = "http://schemas.k2.com/process/d1";

        private static readonly K2ClientAPI _instance = new K2ClientAPI();

        private readonly ConcurrentDictionary<string, K2Workflow[]> _workflows = new ConcurrentDictionary<string, K2Workflow[]>(StringComparer.OrdinalIgnoreCase);

        public static K2ClientAPI Instance
        {
            get { return _instance; }
        }

        public string getWebServiceUrl()
        {
            return (K2Configuration.K2WebServiceUrl.getValue() ?? string.Empty).TrimEnd('/');
        }

        public string getWorklistUrl()
        {
            return K2Configuration.K2WorklistUrl.getValue();
        }

        /// <summary>
        /// Returns the reply text of the address; with post, an empty body is posted. An error
        /// reply that has a body returns that body, so K2 Failure replies reach the caller.
        /// </summary>
        public static string getTxtResponce(string url, bool post)
        {
            return getTxtResponce(url, post ? string.Empty : null);
        }

        private static string getTxtResponce(string url, string postBody)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.UseDefaultCredentials = true;
            request.Accept = "application/xml";
            if (postBody != null)
            {
                request.Method = "POST";
                request.ContentType = "application/xml; charset=utf-8";
                var bytes = Encoding.UTF8.GetBytes(postBody);
                request.ContentLength = bytes.Length;
                using (var stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            try
            {
                using (var response = request.GetResponse())
                    return ReadBody(response);
            }
            catch (WebException ex)
            {
                if (ex.Response == null)
                    throw;
                using (ex.Response)
                {
                    var body = ReadBody(ex.Response);
                    if (CultureUtils.isEmpty(body))
                        throw;
                    return body;
                }
            }
        }

        private static string ReadBody(WebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Parses a reply: a Failure element gives a K2Failure; the root element named
        /// rootName goes to create; an empty or other reply gives null.
        /// </summary>
        private static K2Item Parse(string text, string rootName, Func<XmlNode, K2Item> create)
        {
            if (CultureUtils.isEmpty(text))
                return null;
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(text);
            var root = doc.DocumentElement;
            if (root == null)
                return null;
            if (root.LocalName == "Failure")
                return K2Failure.fromXml(root);
            return root.LocalName == rootName ? create(root) : null;
        }

        /// <summary>
        /// The worklist item with the serial number, a K2Failure, or null.
        /// </summary>
        public K2Item getTask(string serialNumber)
        {
            try
            {
                var url = string.Format("{0}{1}/Worklist/Items({2})", getWebServiceUrl(), RestPath, Uri.EscapeDataString(serialNumber));
                return Parse(getTxtResponce(url, false), "WorklistItem", K2Task.fromXml);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "K2ClientAPI.getTask failed for {0}", serialNumber);
                return null;
            }
        }

        public K2Workflow[] getWorkflows(string siteUrl, string libraryId)
        {
            return getWorkflows(siteUrl, libraryId, false);
        }

        /// <summary>
        /// The process definitions that can be started in the location, from the cache unless
        /// refresh is set. A failed read gives an empty list and is not cached.
        /// </summary>
        public K2Workflow[] getWorkflows(string siteUrl, string libraryId, bool refresh)
        {
            var key = siteUrl + "|" + libraryId;
            K2Workflow[] cached;
            if (!refresh && _workflows.TryGetValue(key, out cached))
                return cached;

            try
            {
                var text = getTxtResponce(getWebServiceUrl() + RestPath + "/Process/Definitions", false);
                var result = new List<K2Workflow>();
                if (CultureUtils.NotEmpty(text))
                {
                    var doc = new XmlDocument { XmlResolver = null };
                    doc.LoadXml(text);
                    foreach (XmlNode node in doc.GetElementsByTagName("ProcessDefinition", "*"))
                    {
                        var workflow = K2Workflow.fromXml(node) as K2Workflow;
                        if (workflow != null && CultureUtils.NotEmpty(workflow.Name))
                            result.Add(workflow);
                    }
                }
                return _workflows[key] = result.ToArray();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "K2ClientAPI.getWorkflows failed for {0}", key);
                return new K2Workflow[0];
            }
        }

        /// <summary>
        /// Starts the workflow on the SharePoint item. Returns the workflow on success, a
        /// K2Failure when K2 refuses, or null when no reply came. ObjectName is sent as given
        /// (callers escape it with escapeDataForK2Xml); the folio is escaped here.
        /// </summary>
        public K2Item startProcessInstance(K2Workflow workflow, int itemId)
        {
            var url = string.Format("{0}{1}/Process/Definitions({2})/StartInstance", getWebServiceUrl(), RestPath, Uri.EscapeDataString(workflow.Name));
            var body = string.Format("<ProcessInstance xmlns=\"{0}\" Folio=\"{1}\"><DataField Name=\"ObjectName\">{2}</DataField><DataField Name=\"ItemId\">{3}</DataField></ProcessInstance>",
                                     ProcessNamespace, escapeDataForK2Xml(workflow.Folio), workflow.ObjectName, itemId);
            try
            {
                var text = getTxtResponce(url, body);
                if (CultureUtils.isEmpty(text))
                    return workflow;
                return Parse(text, "ProcessInstance", node => workflow) ?? workflow;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "K2ClientAPI.startProcessInstance failed for {0}", workflow.Name);
                return null;
            }
        }

        /// <summary>
        /// Escapes the XML special characters of a value placed in a K2 XML body.
        /// </summary>
        public static string escapeDataForK2Xml(string data)
        {
            return data == null ? string.Empty : SecurityElement.Escape(data);
        }
    }
}
