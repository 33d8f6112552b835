using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using com.daltedor.utils.log;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// A worklist item of the K2 REST service (the WorklistItem element), with its process,
    /// current activity and the actions the user can take.
    /// </summary>
    public class K2Task : K2Item
    {
        public string SerialNumber { get; private set; }

        public string Status { get; private set; }

        public string ProcessName { get; private set; }

        public string ProcessFolio { get; private set; }

        public string ActivityName { get; private set; }

        public DateTime StartDate { get; private set; }

        /// <summary>The form address of the task.</summary>
        public string Data { get; private set; }

        public string ViewFlowUrl { get; private set; }

        public K2Action[] Actions { get; private set; }

        /// <summary>
        /// The start date of the current activity in the short date format of the UI culture, or
        /// empty when the item carries none.
        /// </summary>
        public string getShortStartDate()
        {
            return StartDate == DateTime.MinValue ? string.Empty : StartDate.ToString("d", CultureInfo.CurrentUICulture);
        }

        public static K2Item fromXml(XmlNode node)
        {
            try
            {
                if (node == null || node.Attributes == null)
                    return null;

                var task = new K2Task
                           {
                               SerialNumber = getNodeAttributeValue(node, "SerialNumber", string.Empty),
                               Status = getNodeAttributeValue(node, "Status", string.Empty),
                               Data = getNodeValue(node, "Data", string.Empty),
                               ViewFlowUrl = getNodeValue(node, "ViewFlow", string.Empty)
                           };

                var process = node["ProcessInstance"];
                if (process != null)
                {
                    task.ProcessName = getNodeAttributeValue(process, "Name", string.Empty);
                    task.ProcessFolio = getNodeAttributeValue(process, "Folio", string.Empty);
                }

                var activity = K2ActivityInstanceDestination.fromXml(node["ActivityInstanceDestination"]) as K2ActivityInstanceDestination;
                if (activity != null)
                {
                    task.ActivityName = activity.Name;
                    task.StartDate = activity.StartDate;
                }

                var actions = new List<K2Action>();
                var actionsNode = node["Actions"];
                if (actionsNode != null)
                    foreach (XmlNode actionNode in actionsNode.ChildNodes)
                    {
                        var action = K2Action.fromXml(task, actionNode) as K2Action;
                        if (action != null)
                            actions.Add(action);
                    }
                task.Actions = actions.ToArray();
                return task;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "K2Task.fromXml failed");
            }
            return null;
        }
    }
}
