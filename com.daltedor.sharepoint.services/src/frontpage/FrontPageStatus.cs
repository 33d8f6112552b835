/*
 * Holds the outcome of a server call. It is either parsed from an HTML response made of
 * "<li>name=value" items or built directly, from a document name and unique id on success or from
 * a status code and message on error. IsError depends only on whether a message is set. Numeric
 * fields that are missing or fail to parse stay 0, and any exception in the parsing constructor is
 * logged and leaves the fields filled so far.
 */
using System;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;

using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.sharepoint.services.frontpage {
    public class FrontPageStatus {
        private string m_Message, m_DocumentName, m_DocumentUniqueId;
        private readonly string m_OsMessage;
        private readonly long m_OsStatus;
        private readonly string m_ResponseText;
        private long m_Status;
        private readonly Encoding m_Encoding;

        public const long ServerValidationError = 9961477L;
        public const long AccessDeniedError = 917656L;

        public FrontPageStatus(string responseText, Encoding encoding) {
            try {
                m_Encoding = encoding;
                // Message, file name and unique id are parsed from the raw text, while the status
                // and OS fields are read from this HTML-decoded copy.
                m_ResponseText = HttpUtility.HtmlDecode(responseText);

                m_Message = ParseMsg(responseText);
                m_OsMessage = this.ParseValue(TagsEnum.osmsg);

                String temp = this.ParseValue(TagsEnum.status);
                if (temp.NotEmpty()) {
                    temp.InvTryParse(out m_Status);
                }

                temp = this.ParseValue(TagsEnum.osstatus);
                if (temp.NotEmpty()) {
                    temp.InvTryParse(out m_OsStatus);
                }

                m_DocumentUniqueId = ParseFileUniqueId(responseText);
                m_DocumentName = ParseFilename(responseText);
                // One trailing newline is removed, since a value runs up to the next '<' and so
                // often includes the line break.
                if (m_DocumentName != null && m_DocumentName.EndsWith("\n"))
                    m_DocumentName = m_DocumentName.Substring(0, m_DocumentName.Length - 1);
            } catch (Exception err) {
                Logger.Error(err, "FrontPageStatus constructor failure");
            }
        }

        public FrontPageStatus(string documentName, string docGuid) {
            m_DocumentName = documentName;
            m_DocumentUniqueId = docGuid;
        }

        /// <summary>
        /// A null message becomes "", so a status built this way always reports IsError, even with
        /// status 0.
        /// </summary>
        public FrontPageStatus(long status, string message) {
            m_Status = status;
            m_Message = message ?? "";
        }

        public string ResponseText {
            get { return m_ResponseText; }
        }

        public string DocumentName {
            get { return m_DocumentName; }
            set { m_DocumentName = value; }
        }

        public string DocumentUniqueID {
            get { return m_DocumentUniqueId; }
            set { m_DocumentUniqueId = value; }
        }

        public string OsMessage {
            get { return m_OsMessage; }
        }

        public string getMessage() {
            return this.m_Message;
        }

        public long OsStatus {
            get { return m_OsStatus; }
        }

        public long Status {
            get { return m_Status; }
            set { m_Status = value; }
        }

        public bool IsError {
            get { return m_Message != null; }
        }

        /// <summary>
        /// Returns the formatted message when the raw msg value contains ";&amp;#", "" when parsing
        /// throws, and otherwise the msg value from the decoded text, which is null when absent.
        /// </summary>
        private string ParseMsg(string responceStr) {
            string messageStr;
            try {
                messageStr = ParseValue(TagsEnum.msg.ToString(),
                                                      responceStr);

//  ReSharper disable ConditionIsAlwaysTrueOrFalse
                if (messageStr != null) {
// ReSharper restore ConditionIsAlwaysTrueOrFalse
                    Logger.Debug("FrontPageStatus.ParseMsg: {0}", messageStr);
                    if (messageStr.IndexOf(";&#") != -1) {
                        return Utils.FormatMessage(messageStr, m_Encoding).Replace("\\n", "\n");
                    }
                }
            } catch (Exception ex) {
                Logger.Error(ex, "FrontPageStatus.ParseMsg failed for " + responceStr);
                return string.Empty;
            }

            if (messageStr != null) messageStr = messageStr.Replace("\\n", "\n");

            messageStr = this.ParseValue(TagsEnum.msg);
            return messageStr;
        }

        private static string ParseValue(string name, string msg) {
            // Matches "<li>", optional spaces, the name, '=', then everything up to the next '<';
            // for example, "<li>status=5\n<li>" gives "5\n".
            var regex = new Regex(string.Format("<li>\\s*" + name + "\\s*=\\s*(?<word>[^<]*)"));
            Match match = regex.Match(msg);
            if (!match.Success) {
                return null;
            }

            return match.Groups["word"].Value;
        }

        private string ParseValue(TagsEnum en) {
            return ParseValue(en.ToString(), m_ResponseText);
        }

        private string ParseFilename(string responseText) {
            if (string.IsNullOrEmpty(responseText))
                return string.Empty;

            string temp = ParseValue(TagsEnum.document_name.ToString(), responseText);
            if (string.IsNullOrEmpty(temp))
                return string.Empty;

            return temp.IndexOf("&#") >= 0
                       ? Utils.FormatMessage(temp)
                       : temp;
        }

        /// <summary>
        /// Finds the first "vti_rtag", skips one character after it, and requires
        /// "&lt;li&gt;SW|rt:" next, then takes the text up to the following '@'. For example,
        /// "vti_rtag\n&lt;li&gt;SW|rt:ABC@1" gives "ABC", and any mismatch gives "".
        /// </summary>
        private string ParseFileUniqueId(string responseText) {
            var tagName = "vti_rtag";
            var startIndex = responseText.IndexOf(tagName);
            if (startIndex < 0) return string.Empty;

            var subString = "<li>SW|rt:";
            startIndex += tagName.Length + 1;
            if (!responseText.Substring(startIndex).StartsWith(subString)) return string.Empty;

            var lastIndex = responseText.IndexOf("@", startIndex);
            if (lastIndex < 0) return string.Empty;

            return responseText.Substring(startIndex + subString.Length, lastIndex - startIndex - subString.Length);
        }
                
        /// <summary>
        /// Member names are spelled exactly as the response tags because ParseValue uses their
        /// ToString text.
        /// </summary>
        private enum TagsEnum {
            status,
            osstatus,
            osmsg,
            msg,
            document_name,
        } ;
    }
}
