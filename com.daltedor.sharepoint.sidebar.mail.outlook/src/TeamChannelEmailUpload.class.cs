/*
 * Handles emails dragged onto a Teams channel. Before upload, it checks that each such item is a
 * mail with an entry id, can move its attachments into the upload list ahead of the mail, and
 * records each message's ReplacementInfo (an attachment paired with a generated HTML file) in
 * _map. testShouldListen matches uploaded documents against the messages in _map by access URL.
 * Afterwards, getMailPropertyAfterReplaceAttachments hands the attachment names and HTML files to
 * the mail properties bridge. createPostToChannel builds the post details with attachment links
 * from _map. The single-item onBeforeUpload must fill _map before either of these later steps
 * reads it.
 */
using System;
using Obvaro.SDK;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.data;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.social;
using com.daltedor.sharepoint.sidebar.mentions;
using com.daltedor.utils;
using java.util;
using java.lang;
using com.daltedor.sharepoint.services.EWS;
using org.eclipse.jface.window;
namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
    public abstract partial class TeamChannelEmailUpload : TeamChannelUploader
    {
        private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<TeamChannelEmailUpload>.Value.getName());

        /// <summary>
        /// Keys are UploadMsgData and values are ReplacementInfo arrays, written by the single-item
        /// onBeforeUpload and read by testShouldListen and createPostToChannel.
        /// </summary>
        protected internal java.util.Map _map;

        private static IMailPropertiesBridge _propsBridge;

        /// <summary>
        /// The bridge is fetched on the first call and the same instance is returned afterwards.
        /// </summary>
        private static IMailPropertiesBridge getMailPropertiesBridge()
        {
            if(TeamChannelEmailUpload._propsBridge == null)
            {
                TeamChannelEmailUpload._propsBridge = (IMailPropertiesBridge)JUIUtil.getBridge(ikvm.@internal.ClassLiteral<IMailPropertiesBridge>.Value);
            }
            return TeamChannelEmailUpload._propsBridge;
        }

        /// <summary>
        /// The context string comes from the item's "OutlookUploadContext" property and is passed
        /// through to replaceAttachments.
        /// </summary>
        protected internal virtual string getOutlookContext(IUploadMailData msgData)
        {
            return ((IUploadItemData)msgData)["OutlookUploadContext"];
        }

        /// <summary>
        /// Only UploadMsgData dropped onto a channel qualifies; any other item or upload method
        /// returns false, so both onBeforeUpload overloads leave it alone.
        /// </summary>
        public virtual bool canUpload(IUploadItemData fileData)
        {
            if(fileData is UploadMsgData && fileData.UploadMethod == UploadMethod.DragDropToChannel)
                return true;
            return false;
        }

        /// <summary>
        /// An entry id that is null or whitespace, or an item that is not a mail, throws with the
        /// destination name, which ends the list-level onBeforeUpload loop that calls this.
        /// </summary>
        protected internal virtual void testSupportForMail(UploadMsgData msg)
        {
            if(Utils.IsNullOrWhiteSpace(msg.get_EntryId()) || !msg.isMailItem())
            {
                throw new UploadOperationFailedException(SideBarMessages.OnlyEmailDnDTeamChannelSupported, ((UploadItemData)msg).DestinationName);
            }
        }

        /// <summary>
        /// Returns true at the first key in _map whose document access URL equals doc's, ignoring
        /// case; an empty map returns false because hasNext is checked before each comparison.
        /// </summary>
        protected internal virtual bool testShouldListen(Document doc)
        {
            Iterator iterator = _map.keySet().iterator();
            do
            {
                if(!iterator.hasNext())
                {
                    return false;
                }
            }
            while(!java.lang.String.instancehelper_equalsIgnoreCase(doc.getAccessUrl(), UploadFilesAdapter.getDocument((IUploadItemData)iterator.next()).getAccessUrl()));
            return true;
        }

        /// <summary>
        /// Converts each ReplacementInfo to an AttachmentLink in the same order, using the given
        /// deep-link flag and ids.
        /// </summary>
        protected internal static AttachmentLink[] getAttchmentLinks(ReplacementInfo[] repInfo, bool createDeepLink, string channelId, string groupId)
        {
            return (AttachmentLink[])JColl.collect((object[])repInfo, (Transformer)new AttachmentLinkTransformer(createDeepLink, channelId, groupId)).toArray((object[])new AttachmentLink[0]);
        }

        /// <summary>
        /// An empty message id yields the blank page URL without a lookup; otherwise the web link
        /// is looked up in the team's mailbox, and any exception is logged and also yields the
        /// blank page, so callers always get a URL.
        /// </summary>
        private string getOWALink(IOffice365TeamChannel channel, string internetMessageId)
        {
            try
            {
                return !JTextUtil.notEmpty(internetMessageId) ? JWebUtil.AboutBlankUrl : ExchangeWebServices.getItemWebLinkByInternetMessageId(channel.getTeam().getEmailAddress(), internetMessageId);
            }
            catch (System.Exception ex)
            {
                Log.log(java.util.logging.Level.SEVERE, new java.lang.StringBuilder().append("Failed fetching OWA link for ").append(internetMessageId).toString(), ex);
                return JWebUtil.AboutBlankUrl;
            }
        }

        public TeamChannelEmailUpload()
        {
            this._map = new HashMap();
        }

        public override int getPriority()
        {
            return -1000;
        }

        /// <summary>
        /// Both lists are collected from the same array in the same order, so entry i of names and
        /// entry i of htmlFiles describe the same attachment.
        /// </summary>
        protected internal virtual MailProperty getMailPropertyAfterReplaceAttachments(IUploadMailData msgData, ReplacementInfo[] replaced, bool saveConvertedMsg)
        {
            List names = JColl.collect((object[])replaced, (Transformer)new DestinationNameTransformer());
            List htmlFiles = JColl.collect((object[])replaced, (Transformer)new HtmlFileTransformer());
            // The serialized location is derived from the mail's destination folder.
            string serializedLocation = SerializedLocations.instance().getSerializedLocation(UploadFilesAdapter.getDestinationFolder((IUploadItemData)msgData));
            return getMailPropertiesBridge().replaceAttachments(this.getOutlookContext(msgData), msgData.UniqueID, serializedLocation, (string[])names.toArray((object[])new string[names.size()]), (string[])htmlFiles.toArray((object[])new string[htmlFiles.size()]), saveConvertedMsg);
        }

        /// <summary>
        /// Example: the list [M, X], where mail M has attachments A and B, becomes [A, B, M, X];
        /// index goes 0 to 2 and then 3, so processing resumes at X and M is not handled twice.
        /// </summary>
        public override bool onBeforeUpload(IWrappedList items)
        {
            List javaWrappedList = items.GetJavaWrappedList();
            int index = 0;
            while(index < javaWrappedList.size())
            {
                IUploadItemData iuploadItemData = (IUploadItemData)javaWrappedList.get(index);
                if(this.canUpload(iuploadItemData))
                {
                    UploadMsgData uploadMsgData = (UploadMsgData)iuploadItemData;
                    this.testSupportForMail(uploadMsgData);
                    IWrappedList attachments = uploadMsgData.get_Attachments();
                    // Attachments are moved into the upload list only when the mail has
                    // attachments and the replace-with-links setting is on.
                    if(attachments != null && EmailConfiguration2.ChannelDnDReplaceWithLinks.isTrue())
                    {
                        List attachmentList = attachments.GetJavaWrappedList();
                        // Each attachment's overwrite action is set to Choose before it is added
                        // to the upload list.
                        Iterator iterator = attachmentList.iterator();
                        while(iterator.hasNext())
                        {
                            ((IUploadItemData)(IUploadAttachmentData)iterator.next()).OverwriteAction = OverwriteAction.Choose;
                        }
                        // Inserting at the mail's current index places the attachments before the
                        // mail in the list.
                        javaWrappedList.addAll(index, (Collection)attachmentList);
                        index += attachmentList.size();
                    }
                }
                ++index;
            }
            return true;
        }

        /// <summary>
        /// Builds a ReplacementInfo for each attachment that already has a document, generating its
        /// HTML in the temp directory. An attachment whose HTML creation throws an IOException is
        /// logged and left out.
        /// </summary>
        public override UploadAction onBeforeUpload(IUploadItemData single)
        {
            if(!this.canUpload(single))
            {
                return UploadAction.Continue;
            }
            UploadMsgData uploadMsgData = (UploadMsgData)single;
            ArrayList arrayList = new ArrayList();
            IWrappedList attachments = uploadMsgData.get_Attachments();
            if(attachments != null && EmailConfiguration2.ChannelDnDReplaceWithLinks.isTrue())
            {
                List attachmentList = attachments.GetJavaWrappedList();
                Iterator iterator = attachmentList.iterator();
                while(iterator.hasNext())
                {
                    IUploadAttachmentData uploadAttachmentData = (IUploadAttachmentData)iterator.next();
                    Document document = UploadFilesAdapter.getDocument((IUploadItemData)uploadAttachmentData);
                    // An attachment without a document yet is skipped, so the array can hold fewer
                    // entries than there are attachments.
                    if(document != null)
                    {
                        try
                        {
                            arrayList.add(new ReplacementInfo(this, uploadAttachmentData, MailHelper.createHtmlForAttachment(document.getAccessUrl(), document.getName(), JFileUtil.getTempDir(), null)));
                        }
                        catch (java.io.IOException ex)
                        {
                            Log.log(java.util.logging.Level.SEVERE, "", ex);
                        }
                    }
                }
            }
            // An entry is stored even when the setting is off or there are no attachments, so
            // later lookups for this message find an empty array rather than nothing.
            this._map.put(uploadMsgData, (ReplacementInfo[])arrayList.toArray((object[])new ReplacementInfo[0]));
            return UploadAction.Continue;
        }

        /// <summary>
        /// Returns false when _map is empty or docs has no elements; otherwise returns true at the
        /// first document that matches a tracked message.
        /// </summary>
        protected internal override bool testShouldListen(Document[] docs)
        {
            if(JColl.hasElements((Map)this._map))
            {
                Document[] documentArray = docs;
                int index = 0;
                int length = documentArray.Length;
                while(index < length)
                {
                    if(this.testShouldListen(documentArray[index]))
                    {
                        return true;
                    }
                    ++index;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects the message's fields into ChannelEmailDetails and opens a mention dialog for
        /// posting to the channel.
        /// </summary>
        protected internal virtual void createPostToChannel(UploadMsgData message, Document item)
        {
            string unqiueId = message.UniqueID;
            Document document = UploadFilesAdapter.getDocument((IUploadItemData)message);
            // The subject turns null into empty, recipients are split on ';' or ',', and the body
            // is converted from HTML to text, shortened to 180 characters and stripped of
            // newlines. Attachment links are built as deep links from this message's _map entry
            // and the channel and team ids.
            ChannelEmailDetails details = new ChannelEmailDetails(this, JTextUtil.nullToEmpty(message.getSubject()), TeamChannelUploader.formatDate(message.getDate()), TeamChannelUploader.formatRecipient(message.getFrom()), TeamChannelUploader.formatRecipients(JTextUtil.splitAndTrim(message.getTo(), "[;,]")), JTextUtil.omitNewlines(JTextUtil.shorten(JTextUtil.htmlToText(message.get_HtmlContent()), 180)), message.get_Attachments() != null && ((System.Collections.ICollection)message.get_Attachments()).Count > 0, null, getAttchmentLinks((ReplacementInfo[])this._map.get((object)message), true, ((IOData)_channel).getId(), ((IOData)_team).getId()), document, unqiueId);
            SimpleMentionDialog simpleMentionDialog = new SimpleMentionDialog(this.getViewPart(), this._channel, details);
            simpleMentionDialog.open();
        }

        internal class DestinationNameTransformer : Transformer
        {
            public virtual object transform(object obj)
            {
                return ((IUploadItemData)((ReplacementInfo)obj).att).DestinationName;
            }
        }

        internal class HtmlFileTransformer : Transformer
        {
            public virtual object transform(object obj)
            {
                return ((ReplacementInfo)obj).htmlFile;
            }
        }

        internal class AttachmentLinkTransformer : Transformer
        {
            private bool createDeepLink;
            private string channelId;
            private string groupId;

            internal AttachmentLinkTransformer(bool createDeepLink, string channelId, string groupId)
            {
                this.createDeepLink = createDeepLink;
                this.channelId = channelId;
                this.groupId = groupId;
            }

            public virtual object transform(object obj)
            {
                ReplacementInfo info = (ReplacementInfo)obj;
                Document document = UploadFilesAdapter.getDocument((IUploadItemData)info.att);
                // A deep link combines the document's "document.UnqiueId" property, the file
                // extension, the document and site URLs and the channel and group ids; without
                // deep links, the access URL follows the PreferDocumentIDs setting.
                string link = !createDeepLink ? document.getAccessUrl(UploadConfiguration.PreferDocumentIDs.isTrue(), true) : FavoriteTeamsAndChannelsHelper.createChannelDeeplink(((IPropertiesBase)document).getString("document.UnqiueId"), JFileUtil.getFileExtension(document.getName()), document.getAccessUrl(), ((ContentNode)document.getSite()).getAccessUrl(), channelId, groupId);
                // A document id that does not parse as an integer becomes 0.
                return new AttachmentLink(JTextUtil.invParseInt(document.getId(), 0), ((IUploadItemData)info.att).DestinationName, document.getName(), link);
            }
        }

        internal partial class ChannelEmailDetails : EmailDetails
        {
            internal TeamChannelEmailUpload owner;
            private Document document;
            private string messageId;

            /// <summary>
            /// Keeps the owner so that getWebLink can reach its channel, team and OWA lookup;
            /// messageId receives the message's UniqueID from createPostToChannel.
            /// </summary>
            internal ChannelEmailDetails(TeamChannelEmailUpload owner, string subject, string createdAt, string from, string to, string bodySnippet, bool hasAttachments, ISharingAssignment[] mentioned, AttachmentLink[] attachments, Document document, string messageId)
                : base(subject, createdAt, from, to, bodySnippet, hasAttachments, mentioned, attachments)
            {
                this.owner = owner;
                this.document = document;
                this.messageId = messageId;
            }

            public override string getWebLink()
            {
                // A MailDocument links to the message in the team mailbox through getOWALink. Any
                // other document gets a channel deep link with the fixed extension "msg".
                return !(document is MailDocument) ? FavoriteTeamsAndChannelsHelper.createChannelDeeplink(((IPropertiesBase)document).getString("document.UnqiueId"), "msg", document.getAccessUrl(), ((ContentNode)document.getSite()).getAccessUrl(), ((IOData)owner._channel).getId(), ((IOData)owner._team).getId()) : owner.getOWALink(owner._channel, messageId);
            }
        }

        /// <summary>
        /// Pairs an attachment with the path of its generated HTML file; the uploader argument is
        /// not kept.
        /// </summary>
        public class ReplacementInfo
        {
            protected internal IUploadAttachmentData att { get; private set; }

            protected internal string htmlFile { get; private set; }

            protected internal ReplacementInfo(TeamChannelEmailUpload uploader, IUploadAttachmentData att, string htmlFile)
            {
                this.att = att;
                this.htmlFile = htmlFile;
            }
        }
    }
}
