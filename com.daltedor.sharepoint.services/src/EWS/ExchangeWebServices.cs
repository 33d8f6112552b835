using System;
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;
using com.daltedor.obvaro.data;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.services.EWS
{
    /// <summary>
    /// Mail operations on Office 365 mailboxes through Exchange Web Services, signed in with the
    /// user's Microsoft Graph (single sign-on) token. Each call posts one SOAP request; an error
    /// answer throws EWSException.
    /// </summary>
    public static class ExchangeWebServices
    {
        public const string EwsUrl = "https://outlook.office365.com/EWS/Exchange.asmx";

        private const string TypesNs = "http://schemas.microsoft.com/exchange/services/2006/types";
        private const string MessagesNs = "http://schemas.microsoft.com/exchange/services/2006/messages";

        private static readonly string[] DistinguishedFolders =
        {
            "inbox", "drafts", "sentitems", "deleteditems", "outbox", "junkemail", "msgfolderroot", "archivemsgfolderroot"
        };

        /// <summary>
        /// An item id of EWS with its change key and the mailbox it lives in.
        /// </summary>
        public class EWSID
        {
            public EWSID(string id, string changeKey, string mailbox)
            {
                Id = id;
                ChangeKey = changeKey;
                Mailbox = mailbox;
            }

            public string Id { get; private set; }

            public string ChangeKey { get; private set; }

            public string Mailbox { get; private set; }

            internal string ToXml()
            {
                return ChangeKey == null
                           ? string.Format("<t:ItemId Id=\"{0}\"/>", Esc(Id))
                           : string.Format("<t:ItemId Id=\"{0}\" ChangeKey=\"{1}\"/>", Esc(Id), Esc(ChangeKey));
            }
        }

        /// <summary>
        /// The EWS id of an Outlook item given by its hex entry id in the mailbox.
        /// </summary>
        public static EWSID convertEntryIdToEWSId(string entryId, string mailbox)
        {
            var body = string.Format("<m:ConvertId DestinationFormat=\"EwsId\"><m:SourceIds><t:AlternateId Format=\"HexEntryId\" Id=\"{0}\" Mailbox=\"{1}\"/></m:SourceIds></m:ConvertId>",
                                     Esc(entryId), Esc(mailbox));
            var id = (XmlElement)Call(mailbox, body).GetElementsByTagName("AlternateId", TypesNs)[0];
            return new EWSID(id.GetAttribute("Id"), null, mailbox);
        }

        /// <summary>
        /// Copies the items into the folder (a folder id or a well-known name such as "drafts")
        /// of the mailbox and returns the ids of the copies.
        /// </summary>
        public static EWSID[] copyItem(string mailbox, string folderId, EWSID[] ids)
        {
            return CopyOrMove("CopyItem", mailbox, folderId, ids);
        }

        public static EWSID[] moveItem(string mailbox, string folderId, EWSID[] ids)
        {
            return CopyOrMove("MoveItem", mailbox, folderId, ids);
        }

        private static EWSID[] CopyOrMove(string operation, string mailbox, string folderId, EWSID[] ids)
        {
            var body = string.Format("<m:{0}><m:ToFolderId>{1}</m:ToFolderId><m:ItemIds>{2}</m:ItemIds></m:{0}>",
                                     operation, FolderXml(mailbox, folderId), ItemIdsXml(ids));
            var result = new List<EWSID>();
            foreach (XmlElement id in Call(mailbox, body).GetElementsByTagName("ItemId", TypesNs))
                result.Add(new EWSID(id.GetAttribute("Id"), id.GetAttribute("ChangeKey"), mailbox));
            return result.ToArray();
        }

        public static void deleteItems(EWSID[] ids, DeleteType deleteType)
        {
            if (ids == null || ids.Length == 0)
                return;
            var body = string.Format("<m:DeleteItem DeleteType=\"{0}\"><m:ItemIds>{1}</m:ItemIds></m:DeleteItem>", deleteType, ItemIdsXml(ids));
            Call(ids[0].Mailbox, body);
        }

        /// <summary>
        /// Sets the properties on the item: properties with a property set are written as named
        /// extended properties, the others as item fields (e.g. Subject, Body).
        /// </summary>
        public static void updateProperties(EWSID id, MailProperty[] properties)
        {
            var updates = new StringBuilder();
            foreach (var property in properties)
            {
                string field, value;
                if (property.PropertiesSetId != Guid.Empty)
                {
                    field = string.Format("<t:ExtendedFieldURI PropertySetId=\"{0}\" PropertyName=\"{1}\" PropertyType=\"{2}\"/>",
                                          property.PropertiesSetId, Esc(property.Name), Esc(property.Type ?? "String"));
                    value = string.Format("<t:ExtendedProperty>{0}<t:Value>{1}</t:Value></t:ExtendedProperty>", field, Esc(property.Value));
                }
                else
                {
                    field = string.Format("<t:FieldURI FieldURI=\"item:{0}\"/>", Esc(property.Name));
                    var attributes = new StringBuilder();
                    if (property.Attributes != null)
                        foreach (var attribute in property.Attributes)
                            attributes.AppendFormat(" {0}=\"{1}\"", attribute.Name, Esc(attribute.Value));
                    value = string.Format("<t:{0}{1}>{2}</t:{0}>", property.Name, attributes, Esc(property.Value));
                }
                updates.AppendFormat("<t:SetItemField>{0}<t:Message>{1}</t:Message></t:SetItemField>", field, value);
            }
            var body = string.Format("<m:UpdateItem ConflictResolution=\"AlwaysOverwrite\" MessageDisposition=\"SaveOnly\"><m:ItemChanges><t:ItemChange>{0}<t:Updates>{1}</t:Updates></t:ItemChange></m:ItemChanges></m:UpdateItem>",
                                     id.ToXml(), updates);
            Call(id.Mailbox, body);
        }

        /// <summary>
        /// Deletes the item's attachments whose names are given.
        /// </summary>
        public static void deleteAttachments(EWSID id, string[] names)
        {
            var body = string.Format("<m:GetItem><m:ItemShape><t:BaseShape>IdOnly</t:BaseShape><t:AdditionalProperties><t:FieldURI FieldURI=\"item:Attachments\"/></t:AdditionalProperties></m:ItemShape><m:ItemIds>{0}</m:ItemIds></m:GetItem>",
                                     id.ToXml());
            var wanted = new HashSet<string>(names, StringComparer.OrdinalIgnoreCase);
            var ids = new StringBuilder();
            foreach (XmlElement attachment in Call(id.Mailbox, body).GetElementsByTagName("FileAttachment", TypesNs))
            {
                var name = attachment.GetElementsByTagName("Name", TypesNs);
                var attachmentId = (XmlElement)attachment.GetElementsByTagName("AttachmentId", TypesNs)[0];
                if (name.Count > 0 && attachmentId != null && wanted.Contains(name[0].InnerText))
                    ids.AppendFormat("<t:AttachmentId Id=\"{0}\"/>", Esc(attachmentId.GetAttribute("Id")));
            }
            if (ids.Length > 0)
                Call(id.Mailbox, string.Format("<m:DeleteAttachment><m:AttachmentIds>{0}</m:AttachmentIds></m:DeleteAttachment>", ids));
        }

        /// <summary>
        /// The Outlook on the web address of the inbox message with the Internet message id, or
        /// null when there is none.
        /// </summary>
        public static string getItemWebLinkByInternetMessageId(string mailbox, string internetMessageId)
        {
            var body = string.Format("<m:FindItem Traversal=\"Shallow\"><m:ItemShape><t:BaseShape>IdOnly</t:BaseShape><t:AdditionalProperties><t:FieldURI FieldURI=\"item:WebClientReadFormQueryString\"/></t:AdditionalProperties></m:ItemShape>" +
                                     "<m:Restriction><t:IsEqualTo><t:FieldURI FieldURI=\"message:InternetMessageId\"/><t:FieldURIOrConstant><t:Constant Value=\"{0}\"/></t:FieldURIOrConstant></t:IsEqualTo></m:Restriction>" +
                                     "<m:ParentFolderIds>{1}</m:ParentFolderIds></m:FindItem>",
                                     Esc(internetMessageId), FolderXml(mailbox, "inbox"));
            var link = Call(mailbox, body).GetElementsByTagName("WebClientReadFormQueryString", TypesNs);
            return link.Count > 0 ? link[0].InnerText : null;
        }

        private static string ItemIdsXml(EWSID[] ids)
        {
            var sb = new StringBuilder();
            foreach (var id in ids)
                sb.Append(id.ToXml());
            return sb.ToString();
        }

        private static string FolderXml(string mailbox, string folderId)
        {
            if (Array.IndexOf(DistinguishedFolders, folderId.ToLowerInvariant()) == -1)
                return string.Format("<t:FolderId Id=\"{0}\"/>", Esc(folderId));
            return string.Format("<t:DistinguishedFolderId Id=\"{0}\"><t:Mailbox><t:EmailAddress>{1}</t:EmailAddress></t:Mailbox></t:DistinguishedFolderId>",
                                 folderId.ToLowerInvariant(), Esc(mailbox));
        }

        internal static string CreateEnvelope(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                   "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:t=\"" + TypesNs + "\" xmlns:m=\"" + MessagesNs + "\">" +
                   "<soap:Header><t:RequestServerVersion Version=\"Exchange2013\"/></soap:Header>" +
                   "<soap:Body>" + body + "</soap:Body></soap:Envelope>";
        }

        /// <summary>
        /// Throws EWSException for the first response message whose class is Error.
        /// </summary>
        internal static XmlDocument ReadResponse(string text)
        {
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(text);
            foreach (XmlNode node in doc.GetElementsByTagName("*", MessagesNs))
            {
                var element = (XmlElement)node;
                if (element.GetAttribute("ResponseClass") != "Error")
                    continue;
                var message = element.GetElementsByTagName("MessageText", MessagesNs);
                var code = element.GetElementsByTagName("ResponseCode", MessagesNs);
                throw new EWSException(message.Count > 0 ? message[0].InnerText : element.LocalName,
                                       code.Count > 0 ? code[0].InnerText : null);
            }
            return doc;
        }

        private static XmlDocument Call(string mailbox, string body)
        {
            var token = MicrosoftGraphAuthentication.getAccessToken(EwsUrl, true);
            if (CultureUtils.isEmpty(token))
                throw new EWSException("No Office 365 sign-in is available for Exchange Web Services.", "ErrorNoToken");

            var request = Connectivity.CreateRequest(EwsUrl, "POST");
            request.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
            if (CultureUtils.NotEmpty(mailbox))
                request.Headers["X-AnchorMailbox"] = mailbox;
            WebHelpers.SetBody(request, "text/xml; charset=utf-8", CreateEnvelope(body));
            string text;
            try
            {
                text = WebHelpers.GetResponseText(request);
            }
            catch (WebException ex)
            {
                var response = ex.Response as HttpWebResponse;
                if (response == null)
                    throw;
                text = WebHelpers.GetResponseText(response);
                ReadResponse(text);
                throw;
            }
            return ReadResponse(text);
        }

        private static string Esc(string value)
        {
            return SecurityElement.Escape(value ?? string.Empty);
        }
    }
}
