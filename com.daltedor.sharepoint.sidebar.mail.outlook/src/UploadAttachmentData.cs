/*
 * Upload data for a mail attachment. The constructor passes the result of attachment.save() and
 * the attachment name to the base upload data with the CreateNew overwrite action. It also keeps
 * the attachment's hidden flag and name for the two accessors.
 */
using com.daltedor.common.win32.mapi;
using com.daltedor.sharepoint.sidebar.plugins;
using Obvaro.SDK;
using java.lang;
using java.util.logging;
using IKVM.Runtime;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
    public class UploadAttachmentData : UploadFileData, IUploadAttachmentData
    {
        private static readonly java.util.logging.Logger Log =
            java.util.logging.Logger.getLogger(ClassLiteral<UploadAttachmentData>.Value.getName());

        /// <summary>
        /// Captured once in the constructor; later changes to the attachment are not reflected here
        /// or in the stored name.
        /// </summary>
        private bool _isHidden;

        private string _attachmentName;

        public UploadAttachmentData(Attachment attachment, UploadMethod uploadMethod)
            : base(attachment.save(), attachment.getName(), true, OverwriteAction.CreateNew, uploadMethod)
        {
            _isHidden = attachment.isHidden();
            _attachmentName = attachment.getName();
        }

        public virtual bool get_IsHidden()
        {
            return _isHidden;
        }

        public virtual string getAttachmentName()
        {
            return _attachmentName;
        }
    }
}
