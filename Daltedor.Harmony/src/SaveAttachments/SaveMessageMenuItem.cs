/*
 * Context-menu button that saves, or declares as a record, the selected message. It is shown for a
 * non-Outbox selection whose first item is an uploadable mail, when save support accepts the
 * explorer item and the window is not in inline edit mode. Its action gets an invoker for the
 * explorer item and its attachment selection, prompts and converts, then counts the use. Label and
 * icon come from branding configuration when set; otherwise they follow the declare-record
 * setting.
 */
using log4net;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using System.Reflection;
using Daltedor.Native;
using Daltedor.Harmony.Utils;
using Configurations = com.daltedor.configurations;

namespace Daltedor.Harmony.SaveAttachments
{
    class SaveMessageMenuItem : RibbonButton
    {
        private Application _app = null;
        private ISaveAttachmentsSupport _saveAttachmentsesSupport = null;

        public SaveMessageMenuItem(IHarmony harmony, string id, Application application)
            : base(harmony, id)
        {
            _app = application;
            // Support is created for the Msg upload type only.
            _saveAttachmentsesSupport = new SaveAttachmentsSupport(_harmony, UploadableType.Msg);
        }

        public override void OnAction(IRibbonControl control, bool pressed)
        {
            using (var expl = GetExplorerFromControl(control))
            {
                var attachSelection = expl.AddComObject<AttachmentSelection>(Utils.MailUtils.GetAttachmentSelection(expl.Item));
                ISaveAttachmentsInvoker saveAttachmentsInvoker = _harmony.GetSaveAttachmentsInvoker(expl.Item, attachSelection);

                // Without an invoker the action stops after a warning, and no usage is counted.
                if (saveAttachmentsInvoker == null)
                {
                    Log.Warn("Invoker was null, aborting SaveMessage");
                    return;
                }
                saveAttachmentsInvoker.PromptAndConvert(true, true);
                Configurations.UsageConfiguration.Increment(Configurations.UsageInfo.SaveMessageContextMenu);
            }
        }

        public override Configurations.UsageInfo GetUsageInfoVisibility()
        {
            return Configurations.UsageInfo.SaveMessageContextMenuVisiblility;
        }

        public override string GetLabel(IRibbonControl control)
        {
            // A branded label comes first; otherwise the declare-record setting picks one of the
            // two context-menu wordings.
            return _bconf.SaveMessageLabel ?? (Configurations.SidebarConfiguration.EnableDeclareRecordAction.isTrue()
                       ? Properties.DisplayStrings.DeclareRecordContexMenuAction
                       : Properties.DisplayStrings.SaveMessageContextMenuAction);
        }

        public override bool GetVisible(IRibbonControl control)
        {
            // hide the button for Outbox messages
            if (IsOutbox(control))
                return false;
            if (!isSelectedItemUploadable(control))
                return false;

            using (var expl = GetExplorerFromControl(control))
            {
                IOutlookWindow window = GetInterceptor(control);
                // The support check runs before the window check, and a null window still makes
                // the result false.
                return _saveAttachmentsesSupport.Enable(expl.Item) && window != null && !window.IsInlineEditMode;
            }
        }

        public override System.Drawing.Image GetImage(IRibbonControl control)
        {
            return _bconf.SaveMessageIcon16x16 ?? (Configurations.SidebarConfiguration.EnableDeclareRecordAction.isTrue() ? 
                Properties.Resources.DeclareRecordSmall : 
                Daltedor.Utils.FabricIconsManager.changeImageColorIfNeeded(Properties.Resources.SaveMessage));
        }

        /// <summary>
        /// True only when a custom 16x16 icon is configured, which matches the first branch of
        /// GetImage.
        /// </summary>
        protected override bool BrandedImage()
        {
            return _bconf.SaveMessageIcon16x16 != null;
        }

        #region Fields
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion


        /// <summary>
        /// Adds a reference to the context when it is a Selection and releases the context's own
        /// reference; for any other context, s stays null before being wrapped.
        /// </summary>
        private static Native.RefDisposer<Selection> getMailSelection(IRibbonControl control)
        {
            Selection s = null;
            var context = control.Context;
            using (new RefDisposer(context))
            {
                if (context is Selection)
                    s = ComUtils.RefAdd(context as Selection);
            }
            return s.RefDisposer();
        }

        /// <summary>
        /// Only the first selected item decides: a mail, not restricted unless restricted items may
        /// be uploaded.
        /// </summary>
        private bool isSelectedItemUploadable(IRibbonControl control)
        {
            //check for uploadable selection
            {
                using (var selection = getMailSelection(control))
                {
                    if (selection.Item != null)
                    {
                        foreach (object o in selection.Item.SafeEnum())
                        {
                            // Returns on the first element, so only the first selected item
                            // decides: a mail followed by a meeting still qualifies. With
                            // declare-record enabled, draft mails are rejected.
                            return o is MailItem && (_econf.UploadRestrictedItems || !isMailItemRestricted(o as MailItem)) && (Configurations.SidebarConfiguration.EnableDeclareRecordAction.isFalse() || !Utils.MailUtils.isDraftMail(this._harmony, o as MailItem));
                        }
                    }
                }
            }
            // Reached when the context is not a Selection or the selection is empty.
            return false;
        }


    }

}
