/*
 * Drives one Outlook ribbon button that saves either a message or its attachments to the server,
 * the choice coming from the injected ISaveAttachmentsSupport's Type. The constructor fixes the
 * id, key tip, label and super tip, each taken from the button configuration with display strings
 * as the fallback. The ribbon callbacks then switch to draft-specific text and icons when the
 * control id is SaveMessageButton_NewMail. GetEnabled and GetVisible combine global configuration,
 * the support object's own checks and the current explorer selection or inspector item, and
 * OnAction hands the window's Outlook object to the support object's Action.
 */
using System.Drawing;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.Properties;
using com.daltedor.configurations;
using Daltedor.Native;

namespace Daltedor.Harmony.SaveAttachments
{
    public class SaveAttachmentsButton : RibbonButton
    {
        protected readonly ISaveAttachmentsSupport _saveAttachmentsSupport;
        protected string _labelDraftMessage;
        protected string _supertipDraftMessage;

        public SaveAttachmentsButton(IHarmony harmony, ISaveAttachmentsSupport saveAttachmentsSupport)
            : base(harmony, null)
        {
            bool isDeclareRecord = SidebarConfiguration.EnableDeclareRecordAction.isTrue();
            _saveAttachmentsSupport = saveAttachmentsSupport;
            // The support object must be stored before Type is read here, because the Type getter
            // dereferences _saveAttachmentsSupport.
            bool isAttach = Type==UploadableType.Attachment;
            // Yields SaveAttachmentsButton or SaveMessageButton; the draft control id tested by
            // isDraftMail begins with the message form of this id.
            Id = string.Format("Save{0}Button", isAttach ? "Attachments" : "Message");
            _keyTip = isAttach ? "SA" : "SM";
            // For a message button the declare-record flag only changes the fallback string; a
            // configured SaveMessageLabel wins either way, and the super tip below follows the
            // same pattern.
            _label = isAttach ? _bconf.SaveAttachmentLabel ?? DisplayStrings.SaveAttachments : (isDeclareRecord ? _bconf.SaveMessageLabel ?? DisplayStrings.DeclareRecord : _bconf.SaveMessageLabel ?? DisplayStrings.SaveMessage);
            _superTip = isAttach ? _bconf.SaveAttachmentSuperTip ?? DisplayStrings.SaveAttachmentsToTheServer : (isDeclareRecord ? _bconf.SaveMessageSuperTip ?? DisplayStrings.DeclareRecordToTheServer : _bconf.SaveMessageSuperTip ?? DisplayStrings.SaveMessageToTheServer);
            _labelDraftMessage = _bconf.SaveDraftMessageLabel ?? DisplayStrings.SaveDraftMessage;
            _supertipDraftMessage = _bconf.SaveDraftMessageSuperTip ?? DisplayStrings.SaveDraftToServer;
        }

        protected UploadableType Type
        {
            get { return _saveAttachmentsSupport.Type; }
        }

        private static bool isDraftMail (IRibbonControl control) { return control.Id.Equals("SaveMessageButton_NewMail"); }

        public override string GetSupertip(IRibbonControl control)
        {
            return isDraftMail(control) ? _supertipDraftMessage : base.GetSupertip(control);
        }

        public override string GetScreentip(IRibbonControl control)
        {
            return isDraftMail(control) ? _labelDraftMessage : base.GetScreentip(control);
        }

        public override string GetLabel(IRibbonControl control)
        {
            return isDraftMail(control) ? _labelDraftMessage : base.GetLabel(control);
        }

        public override bool GetEnabled(IRibbonControl control)
        {
            if (HarmonyConfig.IsAllowedToRun == false)
                return false;
            using (var context = control.Context.RefDisposer()) {
                if (!_saveAttachmentsSupport.Enable(context.Item)) return false;
                IOutlookWindow io = GetInterceptor(control);
                if (io==null) return false;
                if (io.IsExplorer) {
                    using (var explorer = ((Explorer)io.OutlookObj).Selection.RefDisposer()) {
                        // Exactly one selected item is required; Outlook selection indices start
                        // at 1, hence Item[1].
                        if (explorer.Item == null || explorer.Item.Count != 1) return false;
                        object selectedMail = explorer.AddComObject(explorer.Item[1]);
                        if (selectedMail is MailItem) {
                            // For attachment saving on a mail item the answer is decided here and
                            // base.GetEnabled is never consulted.
                            if (Type==UploadableType.Attachment) return !isMailItemRestricted(selectedMail as MailItem);
                            // Message saving is turned off while the selected mail is in inline
                            // edit mode in the explorer.
                            if (Type==UploadableType.Msg && io.IsInlineEditMode) return false;
                        }
                        // Meeting items can only be handled by the attachment variant.
                        if (selectedMail is MeetingItem && Type!=UploadableType.Attachment) return false;
                    }
                }
                return base.GetEnabled(control);
            }
        }

        public override Image GetImage(IRibbonControl control)
        {
            var attach = Type==UploadableType.Attachment;
            if (isDraftMail(control)) {
                // A draft icon falls back first to the configured message icon, then to the
                // bundled draft resource; the choice is also kept in _image.
                _image = _bconf.SaveDraftMessageIcon16x16 ?? _bconf.SaveMessageIcon16x16 ?? Resources.SaveDraft;
            } else {
                // A configured attachment icon overrides both resources; otherwise a control id
                // ending in _Attachments gets the large resource and any other id the small one.
                bool isRibbon = control.Id.EndsWith("_Attachments");
                _image = !attach ? GetSaveMessageImage() :
                                 _bconf.SaveAttachmentIcon16x16 ??
                                 (isRibbon ? Resources.SaveAttachmentsBig : Resources.SaveAttachments);
            }
            return _image;
        }

        protected Image GetSaveMessageImage () {
            return _bconf.SaveMessageIcon16x16 ?? (SidebarConfiguration.EnableDeclareRecordAction.isTrue() ? Resources.DeclareRecordSmall : Resources.SaveMessage);
        }

        /// <summary>
        /// Reports a branded image only when a message icon is configured, even for the attachment
        /// variant.
        /// </summary>
        protected override bool BrandedImage () { return _bconf.SaveMessageIcon16x16 != null; }

        public override bool GetVisible(IRibbonControl control)
        {
            bool isDraft = isDraftMail(control);
            // Checked before the explorer shortcut, so a draft control is hidden everywhere when
            // saving drafts is not allowed.
            if (isDraft && !_econf.AllowSavingDraftMails) return false;
            if (isExplorer(control)) return true;
            // Any non-explorer context is cast to Inspector; a different context type would throw
            // here.
            using (var context = ((Inspector)control.Context).RefDisposer()) {
                // Draft controls skip the support object's visibility check.
                if (!_saveAttachmentsSupport.Visible(context.Item) && !isDraft) return false;
                // The message variant additionally requires the inspector's current item to be a
                // MailItem; the attachment variant is visible for any item.
                return Type!=UploadableType.Msg || context.Item.CurrentItem.RefSave(context) is MailItem;
            }
        }

        protected bool isExplorer (IRibbonControl control) { return control.Context is Explorer; }

        public override void OnAction(IRibbonControl control, bool pressed)
        {
            using(var context = control.Context.RefDisposer()) {
                IOutlookWindow outlookWindow = GetInterceptor(control);
                if (outlookWindow != null) {
                    // unique stays null unless this is the draft control and UniqueEmailName is
                    // on, in which case it carries UniqueDraftEmailName: for example, true and
                    // false give false, while false and anything give null.
                    bool? unique = isDraftMail(control)
                                       ? EmailConfiguration2.UniqueEmailName.isTrue()
                                             ? EmailConfiguration2.UniqueDraftEmailName.isTrue()
                                             : (bool?)null
                                       : null;
                    _saveAttachmentsSupport.Action(outlookWindow.OutlookObj, Type == UploadableType.Attachment, false, null, unique);
                }
            }
        }

        public override UsageInfo GetUsageInfoVisibility()
        {
            return UsageInfo.SaveAttachmentsRibbonVisiblility;
        }
    }
}
