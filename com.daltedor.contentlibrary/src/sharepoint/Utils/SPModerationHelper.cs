/*
 * Builds a SharePoint CAML batch that moderates one list item and sends it through the owning
 * library, turning any failure into an exception. The id, approval status and comments given to
 * the constructor are written into a single Moderate method inside that batch. Update sends the
 * batch with UpdateListItems and reads the error text from the reply. Both a reported error and a
 * thrown exception are logged and then rethrown as an ApplicationException.
 */
using System;
using System.Xml;
using System.Web;
using com.daltedor.utils.log;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Utils
{
    class SPModerationHelper
    {
        private string _id;
        private string _comments;
        private ApprovalStatus _status;
        private SPLibrary _list;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        private int IntStatus
        {
            get { return _status.getIntStatus(); }
        }

        public SPModerationHelper(string id, ApprovalStatus status, string comments, SPLibrary list)
        {
            _id = id;
            _status = status;
            _comments = comments;
            _list = list;
        }

        private XmlNode CreateCAML()
        {
            // Id and Comments are HTML-encoded so that characters such as < or & cannot break the
            // XML, while the status goes in as its integer code.
            string caml = @"<Doc><Batch OnError=""Continue"" PreCalc=""TRUE"" ListVersion=""0"">" +
            @"<Method ID=""1"" Cmd=""Moderate"">" +
            @"<Field Name=""ID"">" + HttpUtility.HtmlEncode(Id) + "</Field>" +
            @"<Field Name=""_ModerationStatus"" Type=""ModStat"">" + IntStatus.ToString() + "</Field>" +
            @"<Field Name=""_ModerationComments"">" + HttpUtility.HtmlEncode(Comments) + "</Field>" +
            "</Method></Batch></Doc>";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(caml);
            // The Batch element, not the Doc wrapper, is the node that Update passes to
            // UpdateListItems.
            return doc.SelectSingleNode("//Batch");
        }

        private string getFailureMessage()
        {
            return string.Format("Update moderation status failure for list item {0} with modaration status {1}, moderation comments {2}.",
                Id, _status, Comments);
        }

        public void Update()
        {
            // Set on both paths: from the reply's error text on success, or from the exception
            // message when the call throws.
            string error;
            try
            {
                XmlNode result = _list.UpdateListItems(CreateCAML());
                error = SPUtils.GetErrorText(result);
                if (error != null)
                {
                    Logger.Error("{0} Error : {1}", getFailureMessage(), error);
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e, getFailureMessage());
                error = e.Message;
            }
            // Both paths end here, so either kind of failure reaches the caller as an
            // ApplicationException carrying the error text.
            if (CultureUtils.NotEmpty(error))
                throw new ApplicationException(error);
        }
    }
}
