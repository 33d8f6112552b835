/*
 * Base class for ribbon buttons that act on mail. It resolves the Outlook explorer or inspector
 * behind a ribbon control and disables the button when the item in view is rights-protected.
 * GetEnabled combines the base class's verdict with isItemRestricted, which reads the email
 * configuration captured in the constructor and then checks either the open item or the explorer
 * selection through isMailItemRestricted. COM references are obtained through RefDisposer, RefSave
 * and AddComObject inside using blocks.
 */
using Microsoft.Office.Interop.Outlook;
using Daltedor.Harmony.Utils;
using Microsoft.Office.Core;
using Daltedor.Harmony.Preferences;
using System.Reflection;
using log4net;
using com.daltedor.configurations;
using Daltedor.Native;

namespace Daltedor.Harmony.SaveAttachments
{
    public abstract class RibbonButton : RibbonButtonBase
    {
        /// <summary>
        /// MAPI property tag for an attachment's MIME type, read through the Outlook
        /// PropertyAccessor; together with the two constants below it identifies the
        /// protected-message attachment.
        /// </summary>
        private const string PR_ATTACH_MIME_TAG = "http://schemas.microsoft.com/mapi/proptag/0x370E001E";
        private const string RestrictedAttachmentContentType = "application/x-microsoft-rpmsg-message";
        private const string RestrictedAttachmentName = "message.rpmsg";
        protected readonly Daltedor.Harmony.Preferences.EmailConfiguration _econf;

        public RibbonButton(IHarmony harmony, string id)
            : base(harmony, id)
        {
            _econf = _harmony.ConfigurationProvider.EmailConfiguration;
        }

        protected bool IsOutbox(IRibbonControl control)
        {
            // The Outbox entry ID is held in a static field shared by every button, so the session
            // is queried only on the first call; later calls just compare the current folder's ID
            // against it.
            if (_outboxId == null)
                using (var session = _harmony.Application.Session.RefDisposer())
                    _outboxId = session.Item.GetDefaultFolder(OlDefaultFolders.olFolderOutbox).RefSave(session).EntryID;

            using (var explorer = GetExplorerFromControl(control))
                return explorer.Item != null && explorer.Item.CurrentFolder.RefSave(explorer).EntryID == _outboxId;
        }

        private static string _outboxId;

        /// <summary>
        /// The check runs only when restricted items may not be uploaded; otherwise nothing counts
        /// as restricted. An open inspector decides on its own current item and returns at once.
        /// Only when there is no inspector is the explorer selection scanned, and a single
        /// restricted item there is enough.
        /// </summary>
        protected virtual bool isItemRestricted(IRibbonControl control)
        {
            if (!_econf.UploadRestrictedItems)
            {
                using (var inspector = GetInspectorFromControl(control))
                    if (inspector.Item != null)
                        return isMailItemRestricted(inspector.AddComObject(inspector.Item.CurrentItem) as MailItem);

                var explorer = GetExplorerFromControl(control);
                using (explorer)
                    if (explorer.Item != null)
                    {
                        var selection = explorer.AddComObject(explorer.Item.Selection);
                        if (selection != null)
                            foreach (var item in selection.SafeEnum())
                                if (isMailItemRestricted(item as MailItem))
                                    return true;
                    }
            }
            return false;
        }

        public static bool isMailItemRestricted(MailItem mailItem)
        {
            if (mailItem != null)
            {
                // && binds tighter than ||, so a do-not-forward message is always restricted,
                // while a permission-template message counts only when full restrictions are
                // enabled.
                if (mailItem.Permission == OlPermission.olDoNotForward
                    || mailItem.Permission == OlPermission.olPermissionTemplate
                    && EmailConfiguration2.EnableFullRestrictions.isTrue())
                    
                    return true;

                using (var attachments = mailItem.Attachments.RefDisposer())
                {
                    if (attachments.Item == null) return false;
                    foreach (Microsoft.Office.Interop.Outlook.Attachment attachment in attachments.Item.SafeEnum())
                        try
                        {
                            var filename = attachment.FileName;
                            var propertyAccessor = attachment.PropertyAccessor.RefSave(attachments);
                            var contentType = propertyAccessor.GetProperty<string>(PR_ATTACH_MIME_TAG);
                            // This returns true for the first readable attachment that reveals
                            // protected content; otherwise later attachments are examined.
                            if (filename == RestrictedAttachmentName &&
                                    contentType == RestrictedAttachmentContentType)
                                return true;
                        }
                        catch { }
                }
            }
            return false;
        }

        /// <summary>
        /// Disabled whenever the base class disables it; the restriction scan runs only after the
        /// base check passes.
        /// </summary>
        public override bool GetEnabled(IRibbonControl control)
        {
            return base.GetEnabled(control) && !isItemRestricted(control);
        }
    }
}
