using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.AddIn.Conversion
{
    /// <summary>
    /// Rewrites a mail whose attachments were uploaded so that links replace them; one subclass
    /// per body format.
    /// </summary>
    internal abstract class MailConverter
    {
        protected MailConverter(IOutlookItem item, IAttachmentsProcessingSession session, bool replaceWithLinks,
                                IUploadable[] uploadables, Control uiInvoker, bool itemIsReadOnly)
        {
            Item = item;
            ActiveSession = session;
            ReplaceWithLinks = replaceWithLinks;
            Uploadables = uploadables;
            UIInvoker = uiInvoker;
            ItemIsReadOnly = itemIsReadOnly;
            FirstReplace = true;
        }

        /// <summary>
        /// HTML mails get an HTML link block, the others (rich text, plain text, events) Word
        /// hyperlinks.
        /// </summary>
        public static MailConverter CreateConverter(IOutlookItem item, IAttachmentsProcessingSession session, bool replaceWithLinks,
                                                    IUploadable[] uploadables, Control uiInvoker, bool itemIsReadOnly)
        {
            if (!item.IsEvent && item.BodyFormat == OlBodyFormat.olFormatHTML)
                return new HTMLMailConverter(item, session, replaceWithLinks, uploadables, uiInvoker, itemIsReadOnly);
            return new RichTextMailConverter(item, session, replaceWithLinks, uploadables, uiInvoker, itemIsReadOnly);
        }

        public IOutlookItem Item { get; private set; }
        public IAttachmentsProcessingSession ActiveSession { get; private set; }
        public bool ReplaceWithLinks { get; private set; }
        public IUploadable[] Uploadables { get; private set; }
        public Control UIInvoker { get; private set; }
        public bool ItemIsReadOnly { get; private set; }

        /// <summary>
        /// True until this converter has written its link block once.
        /// </summary>
        protected bool FirstReplace { get; set; }

        /// <summary>
        /// Returns the new body (HTML), or an empty string when the body is edited in place.
        /// </summary>
        public abstract string Convert(IEnumerable<AttachmentReplacementContext> replacements);

        /// <summary>
        /// Runs Convert on the thread that owns the item's window.
        /// </summary>
        public string ConvertOnUIThread(IEnumerable<AttachmentReplacementContext> replacements)
        {
            if (UIInvoker == null || !UIInvoker.InvokeRequired)
                return Convert(replacements);
            return (string)UIInvoker.Invoke(new System.Func<string>(() => Convert(replacements)));
        }
    }
}
