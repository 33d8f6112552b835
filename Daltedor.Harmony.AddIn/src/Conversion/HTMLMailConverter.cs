/*
 * Adds links for uploaded attachments to an Outlook HTML mail body and swaps each attachment for a
 * small embedded link image. Convert walks the replacement contexts and builds one link row for
 * each successful upload. It then either inserts those rows into a link block already in the body,
 * found through the marker id, or wraps them in a new bordered block placed above the existing
 * body. Deleting and adding attachments and writing the body back happen only when the item is
 * writable. The composed HTML is returned either way.
 */
using Daltedor.Native;
using Microsoft.Office.Interop.Outlook;

using MIWF = Daltedor.Harmony.AddIn.Properties;
using System.Windows.Forms;
using Daltedor.Harmony.Utils;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System;

namespace Daltedor.Harmony.AddIn.Conversion
{
    class HTMLMailConverter : MailConverter
    {
        /// <summary>
        /// Used as the id of the wrapping div; finding it in the body is how Convert tells that a
        /// link block already exists.
        /// </summary>
        private const string ATTACHMENTS_INTERCEPTION_MARKER = "__daltedor_itercept_";
        /// <summary>
        /// Format arguments in order: the context's HtmlLink, its TextLink as the href, the shown
        /// file name, a non-breaking space, and the OWA link followed by two spaces.
        /// </summary>
        private const string ATTACHMENT_LINK_ROW_TEMPLATE = "<span style='font-size:11.0pt;'>{0}&nbsp;<a href=\"{1}\">{2}</a>{3}{4}</span>";
        private const string POWEREDBY_ROW_TEMPLATE = "<span style='font-size:10.0pt;font-weight:bold;color:#606060'><br><br>{0}&nbsp;<a href=\"{1}\">{2}</a></span>";
        public static readonly string MSOFT_LINK_MARKER = "msoftLink";

        #region Replacement Tags

        /// <summary>
        /// MAPI property paths written through PropertyAccessor; the first two go on each added
        /// link image, the third on the mail itself.
        /// </summary>
        private const string PR_ATTACH_CONTENT_ID = "http://schemas.microsoft.com/mapi/proptag/0x3712001E";
        private const string PR_ATTACH_MIME_TAG = "http://schemas.microsoft.com/mapi/proptag/0x370E001E";

        private const string PR_HIDE_ATTACH = "http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B";
        #endregion

        public HTMLMailConverter(IOutlookItem item, IAttachmentsProcessingSession session, bool replaceWithLinks, IUploadable[] uploadables, System.Windows.Forms.Control uiInvoker, bool itemIsReadOnly) : base(item, session, replaceWithLinks, uploadables, uiInvoker, itemIsReadOnly)
        {
        }

        /// <summary>
        /// Builds the link rows, merges them into the body, and stores the body only when the item
        /// is writable. Example: two contexts, one OK and one failed, yield one row, and the mail's
        /// attachment is then not hidden.
        /// </summary>
        public override String Convert(IEnumerable<AttachmentReplacementContext> replacements)
        {
            string attachmentsHTML = String.Empty;
            // Left empty in enterprise configuration; it is only used when a new block is created,
            // so rows added to an existing block never repeat it.
            string poweredBy = Daltedor.Harmony.Config.HarmonyConfig.IsEnterprise ? String.Empty : string.Format(POWEREDBY_ROW_TEMPLATE, MIWF.DisplayStrings.PoweredBy, MIWF.Resources.PoweredByLink, "harmon.ie");
            bool hasFileAttachment = false;

            foreach (AttachmentReplacementContext attachmentReplacementContext in replacements)
            {
                // A failed upload gets no link row, and its original attachment is kept; the flag
                // stops the item's attachment from being hidden further down.
                if (attachmentReplacementContext.Status != AttachmentUploadStatus.OK)
                {
                    hasFileAttachment = true;
                    continue;
                }
                // The extension is kept only when SkipIcons is set; otherwise "report.pdf" is
                // shown as "report".
                string fileName = SkipIcons ? attachmentReplacementContext.FileName : Path.GetFileNameWithoutExtension(attachmentReplacementContext.FileName);

                if (!ItemIsReadOnly)
                {
                    attachmentReplacementContext.DeleteAttachment();
                    var linkFilePath = attachmentReplacementContext.LinkFilePath;
                    // A non-empty LinkFilePath is attached as an inline image under the context's
                    // CID. AddAttachment skips this when SkipIcons is set.
                    if (linkFilePath != string.Empty)
                    {
                        var displayName = Path.GetFileName(linkFilePath) + MSOFT_LINK_MARKER; // HTML adds "Attachment #", based on the display name.
                        AddAttachment(attachmentReplacementContext.LinkFilePath, displayName, attachmentReplacementContext.CID, "image/png");
                    }
                }
                attachmentsHTML += String.Format(ATTACHMENT_LINK_ROW_TEMPLATE, attachmentReplacementContext.HtmlLink, attachmentReplacementContext.TextLink, fileName, "&nbsp;", attachmentReplacementContext.OWALink + "&nbsp;&nbsp;");
            }

            string item_body = Item.HTMLBody;

            // IndexOf gives -1 when the marker is absent, which fails the "> 0" test further down
            // and so leads to a new block.
            int posInterceptionMarker = item_body.IndexOf(ATTACHMENTS_INTERCEPTION_MARKER);
            int posFirstTag = item_body.IndexOf("<p");
            if (posFirstTag >= 0) // 0 is not a logical value but prevents problems in case a convert was already done.
            {
                // The second "<p" is used. A block added by an earlier call starts the body with
                // its own paragraph, so only a later paragraph shows where the original content
                // begins.
                posFirstTag = item_body.IndexOf("<p", posFirstTag + 1);  
            }
            // A second paragraph after the marker, or no second paragraph at all, clears
            // FirstReplace so the existing block is reused.
            if (posFirstTag > posInterceptionMarker || posFirstTag < 0)
            {
                // this mail was not converted yet. this is the first iteration.
                FirstReplace = false;
            }

            // if an HTML body already exists of a converted mail we use it
            if ((posInterceptionMarker > 0) && !FirstReplace)
            {
                // New rows go right before the first span after the marker, which puts them ahead
                // of the rows already in the block.
                int posEmbeddedObject = item_body.IndexOf("<span", posInterceptionMarker);
                item_body = item_body.Substring(0, posEmbeddedObject) + attachmentsHTML + item_body.Substring(posEmbeddedObject);
            }
            else  //otherwise, we create it
            {
                // The new block gets the marker id, so the next call finds it and appends to it
                // instead of adding another block.
                attachmentsHTML = "<div id='" + ATTACHMENTS_INTERCEPTION_MARKER + "' style='border-top:solid #4F81BD 1.0pt;border-left:none;border-bottom:solid #4F81BD 1.0pt;border-right:none;padding:3.0pt 0in 3.0pt 0in'>" + attachmentsHTML + poweredBy + "</div>";
                // An "en" UI language picks the English template. A right-to-left culture passes
                // an align="right" attribute as the first format argument; the service's header
                // and the block follow it.
                item_body = "<p class='MsoNormal'>" +
                    String.Format(System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "en" ? MIWF.Resources.AttachmentsTemplate : MIWF.Resources.AttachmentsTemplateNonEnglish, System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? "align=\"right\"" : string.Empty, ActiveSession.ActiveService.ConversionLinksHeader, attachmentsHTML) +
                    "</p>" +
                    Item.HTMLBody;
                FirstReplace = false;
            }

            // A read-only item is left untouched; the caller still gets the composed HTML.
            if (!ItemIsReadOnly)
            {
                if (!hasFileAttachment)
                {
                    // Hide the attachment (actually hiding let us delete the attachment...) 
                    MailUtils.SetProperty(Item.PropertyAccessor, PR_HIDE_ATTACH, true);
                }
                // Written back last, after the attachments have been deleted and the link images
                // added.
                Item.HTMLBody = item_body;
            }
            return item_body;
        }

        /// <summary>
        /// True only when the active session also implements IAttachmentsProcessingSession3 and
        /// reports SkipIcons; any other session gives false.
        /// </summary>
        private bool SkipIcons 
        { 
            get 
            { 
                var activeSession3 = (ActiveSession as IAttachmentsProcessingSession3);
                return (activeSession3 != null) && activeSession3.SkipIcons;
            }
        }

        /// <summary>
        /// From: http://msdn.microsoft.com/en-us/library/cc842252.aspx#odc_oloapi_tsk_createHTMLMessageEmbedded
        /// </summary>
        private void AddAttachment(string source, string displayName, string cid, string mimeTag)
        {
            // With SkipIcons set, no link image is attached at all.
            if (SkipIcons)
                return;
            using (var attachmentDisposer = Item.CreateAttachment(source, displayName, 0, true).RefDisposer())
            {
                // Only for older versions, in new versions the replacement is made in ItemData.Replace
                if (Item.Addin.IsO2K13)
                {
                    var attachment = attachmentDisposer.Item;
                    // The property accessor is passed to RefSave together with the attachment's
                    // disposer, the same pattern used for other COM objects here.
                    var attachmentPropertyAccessDisposer = attachment.PropertyAccessor.RefSave(attachmentDisposer);
                    MailUtils.SetProperty(attachmentPropertyAccessDisposer, PR_ATTACH_CONTENT_ID, cid);
                    // The next property definition is not critical
                    MailUtils.SetProperty(attachmentPropertyAccessDisposer, PR_ATTACH_MIME_TAG, mimeTag);
                }
            }
        }
    }
}
