/*
 * Ribbon button for saving the attachments currently selected in Outlook. Each callback resolves
 * the attachment selection from the control's context, whether that is an attachment selection, an
 * explorer or an inspector, and disposes it when done. Label and visibility come from the injected
 * save-attachments support. Visibility is also withheld when the parent mail item is restricted
 * and restricted uploads are not allowed. Clicking runs the support's action on a non-empty
 * selection and then bumps a usage counter.
 */
using Microsoft.Office.Core;
using Daltedor.Harmony.Utils;
using Daltedor.Native;
using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.SaveAttachments
{
    internal class SaveAttachmentsMenuItem : RibbonButton
    {
        private readonly ISaveAttachmentsSupport _saveAttachmentsSupport;

        public SaveAttachmentsMenuItem(IHarmony harmony, ISaveAttachmentsSupport saveAttachmentsSupport) : base(harmony, "SaveAttachmentsMenuItem")
        {
            _saveAttachmentsSupport = saveAttachmentsSupport;
            // Uses the branding icon when one is configured, otherwise falls back to the bundled
            // SaveAttachments resource.
            _image = _bconf.SaveAttachmentIcon16x16 ?? Properties.Resources.SaveAttachments;
            _keyTip = _superTip = string.Empty;
            _label = string.Empty;
        }

        protected override bool isItemRestricted(IRibbonControl control)
        {
            // When restricted items may be uploaded, no check is made and the item is never
            // treated as restricted.
            if(!_econf.UploadRestrictedItems)
            {
                using (var refSel = getAttachmentSelection(control))
                {
                    if (refSel.Item != null)
                        return isMailItemRestricted(refSel.AddComObject(((_AttachmentSelection) refSel.Item).Parent) as MailItem);
                }
            }
            return false;
        }

        private Native.RefDisposer<AttachmentSelection> getAttachmentSelection(IRibbonControl control)
        {
            AttachmentSelection ret = null;
            object context = control.Context;
                
            // The context object is released at the end of this block, so an attachment selection
            // taken directly from it gets its own reference through RefAdd first.
            using (new Native.RefDisposer(context))
            {
                if (context is AttachmentSelection)
                    ret = Native.ComUtils.RefAdd(context as AttachmentSelection);

                if (context is Explorer)
                    ret = MailUtils.GetAttachmentSelection(context as Explorer);
                else if (context is Inspector)
                    ret = MailUtils.GetAttachmentSelection(context as Inspector);
            }

            return ret.RefDisposer();
        }

        public override string GetLabel(IRibbonControl control)
        {
            return _saveAttachmentsSupport.Label;
        }

        public override string GetScreentip(IRibbonControl control)
        {
            return string.Empty;
        }

        public override bool GetVisible(IRibbonControl control)
        {
            using (var refSel = getAttachmentSelection(control))
            {
                // isItemRestricted resolves the selection a second time from the same control.
                return _saveAttachmentsSupport.Visible(refSel.Item) && !isItemRestricted(control);
            }
        }
        
        public override void OnAction(IRibbonControl control, bool pressed)
        {
            using (var refSel = getAttachmentSelection(control))
            {
                // A null or empty selection makes the click a no-op, and the usage counter is left
                // unchanged.
                if (refSel.Item != null && ((_AttachmentSelection) refSel.Item).Count > 0)
                {
                    _saveAttachmentsSupport.Action(refSel.Item, false);
                    com.daltedor.configurations.UsageConfiguration.Increment(com.daltedor.configurations.UsageInfo.SaveAttachmentsContextMenu);
                }
            }
        }
        
        public override com.daltedor.configurations.UsageInfo GetUsageInfoVisibility()
        {
            return com.daltedor.configurations.UsageInfo.SaveAttachmentsContextMenuVisiblility;
        }
    }
}
