/*
 * A ribbon button that turns saving of a new mail message on send on and off, with a variant that
 * also opens the application page after saving. One instance serves several ribbon control ids:
 * the toplevel, split, menu and single controls. Each getter chooses its label, image, supertip or
 * state by comparing the control id. OnAction records the chosen mode in the shared fields, writes
 * it to both the user configuration and the window's current session, and then calls Invalidate so
 * the ribbon can read the new state again. GetVisible uses the OpenApplicationPage configuration
 * and the read-only prompt setting to choose which group of controls is shown.
 */
using System;
using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.SaveAttachments
{
    public class CheckSaveMessageButton : RibbonButton
    {
        #region Data members

        /// <summary>
        /// These are the ribbon control ids that the getters branch on. Changing any of them breaks
        /// the match with the control ids in the ribbon definition.
        /// </summary>
        private const string _idToplevel = "CheckSaveMessageButton_NewMail__btn";
        private const string _idSave = "CheckSaveMessageButton_NewMail_Save";
        private const string _idSaveOpen = "CheckSaveMessageButton_NewMail_SaveAndOpen";
        private const string _idSplit = "CheckSaveMessageButton_NewMailSplit";
        private const string _idSingle = "CheckSaveMessageButton_NewMailSingle";
        private const string _idSingleSaveOpen = "CheckSaveMessageButton_NewMailSingleSaveAndOpen";

        /// <summary>
        /// Holds the current mode. It chooses which label, image and supertip pair is the inherited
        /// default, and OnAction changes it.
        /// </summary>
        private bool _openAfterSave;
        private string _labelSave;
        private string _labelSaveAndOpen;
        private string _stSave;
        private string _stSaveAndOpen;
        private System.Drawing.Image _imageSave;
        private System.Drawing.Image _imageSaveAndOpen;

        #endregion //data members

        #region C'tors

        public CheckSaveMessageButton(IHarmony harmony)
            : base(harmony, "CheckSaveMessageButton")
        {
            _keyTip      = "SM";
            _stSave      = _bconf.SaveOnSendSuperTip              ?? Properties.DisplayStrings.SaveMsgToServerOnSend;
            _stSaveAndOpen = _bconf.SaveAndOpenOnSendSuperTip     ?? Properties.DisplayStrings.SaveMsgToServerOnSendAndOpen;
            _imageSave     = _bconf.SaveOnSendIcon16x16           ?? Properties.Resources.SaveMessage;
            _imageSaveAndOpen = _bconf.SaveAndOpenOnSendIcon16x16 ?? Properties.Resources.SaveMessage;
            // Save-and-open starts as the mode only when the global page setting is true and the
            // user's stored choice was save-and-open. Otherwise the plain save texts are used.
            _openAfterSave = com.daltedor.configurations.GlobalSitesConfiguration.OpenApplicationPage.isTrue() &&
                        _econf.SaveAndOpenOnSend;
            _labelSave    = _bconf.SaveOnSendLabel     ?? Properties.DisplayStrings.SaveOnSend;
            _labelSaveAndOpen = _bconf.SaveAndOpenOnSendLabel ?? Properties.DisplayStrings.SaveOnSendAndOpen;
            _label = _openAfterSave ? _labelSaveAndOpen : _labelSave;
            _image = _openAfterSave ? _imageSaveAndOpen : _imageSave;
            _superTip = _openAfterSave ? _stSaveAndOpen : _stSave;
        }

        #endregion

        #region RibbonButton members

        public override string GetLabel(Office.IRibbonControl control)
        {
            // _idSave gets the save-only text and both save-and-open ids get the combined text.
            // Every other id, such as the toplevel, split or single control, is left to the base
            // class.
            if (control.Id.Equals(_idSave))
                return _labelSave;
            else if (control.Id.Equals(_idSaveOpen) || control.Id.Equals(_idSingleSaveOpen))
                return _labelSaveAndOpen;
            else
                return base.GetLabel(control);
        }
        public override System.Drawing.Image GetImage(Office.IRibbonControl control)
        {
            if (control.Id.Equals(_idSave))
                return _imageSave;
            else if (control.Id.Equals(_idSaveOpen) || control.Id.Equals(_idSingleSaveOpen))
                return _imageSaveAndOpen;
            else
                return base.GetImage(control);
        }
        /// <summary>
        /// The image counts as branded when either icon is configured, even if only one of the two
        /// is.
        /// </summary>
        protected override bool BrandedImage()
        {
            return _bconf.SaveOnSendIcon16x16 != null || _bconf.SaveAndOpenOnSendIcon16x16 != null;
        }
        public override string GetSupertip(Office.IRibbonControl control)
        {
            if (control.Id.Equals(_idSave))
                return _stSave;
            else if (control.Id.Equals(_idSaveOpen) || control.Id.Equals(_idSingleSaveOpen))
                return _stSaveAndOpen;
            else
                return base.GetSupertip(control);
        }
        /// <summary>
        /// The screentip reuses GetLabel, so it follows the same id mapping as the label.
        /// </summary>
        public override string GetScreentip(Office.IRibbonControl control)
        {
            return GetLabel(control);
        }

        public override bool GetEnabled(Office.IRibbonControl control)
        {
            if (!Daltedor.Harmony.Config.HarmonyConfig.IsAllowedToRun)
                return false;
            // When the prompt setting is read-only, the control is enabled only if its fixed value
            // is "remember". Otherwise the base class decides.
            return base.GetEnabled(control) &&
                    (!_econf.IsPromptToSaveEmailOnSendReadOnly ||
                     _econf.PromptToSaveEmailOnSend == "remember");
        }

        public override bool GetPressed(Office.IRibbonControl control)
        {
            if (!Daltedor.Harmony.Config.HarmonyConfig.IsAllowedToRun)
                return false;

            // Only the toggle-style controls report a pressed state. The menu entries _idSave and
            // _idSaveOpen always show as unpressed.
            if (control.Id.Equals(_idToplevel) ||
                control.Id.Equals(_idSingle)||control.Id.Equals(_idSingleSaveOpen))
            {
                using (var item = GetInspectorFromControl(control))
                {
                    var ow = _harmony.GetOutlookWindow(item.Item);
                    if (ow == null || isItemRestricted(control))
                        return false;
                    var session = ow.CurrentSession;
                    // The pressed state comes from the session's SaveMessage flag, not from the
                    // stored configuration, so each open message window can differ.
                    return (session != null) && session.SaveMessage;
                }
            }
            else
                return false;
        }

        public override bool GetVisible(Office.IRibbonControl control)
        {
            var pageConfiguration = com.daltedor.configurations.GlobalSitesConfiguration.OpenApplicationPage;
            // For example, with the page setting false, isOpenForAll is true and isOpenOnlyForRO
            // is false, so only _idSingle passes the checks below. When both flags are false, the
            // toplevel, split and menu ids pass and both single ids are hidden.
            var isOpenOnlyForRO = _econf.IsPromptToSaveEmailOnSendReadOnly &&
            pageConfiguration.isTrue() && pageConfiguration.isReadOnly();

            var isOpenForAll = pageConfiguration.isFalse() || ( _econf.IsPromptToSaveEmailOnSendReadOnly && pageConfiguration.isEditable());

            if (isOpenForAll && !control.Id.Equals(_idSingle))
                return false;
            else if (!isOpenForAll && control.Id.Equals(_idSingle))
                return false;
            else if (isOpenOnlyForRO && !control.Id.Equals(_idSingleSaveOpen))
                return false;
            else if (!isOpenOnlyForRO && control.Id.Equals(_idSingleSaveOpen))
                return false;
            else
            {
                // Even a control that passes the checks is shown only for a window whose native
                // item is a MailItem.
                var ow = GetInterceptor(control);
                return (ow != null) && (ow.OutlookItem != null) && (ow.OutlookItem.NativeItem is Outlook.MailItem);
            }
        }
        public override void OnAction(Office.IRibbonControl control, bool pressed)
        {
            using (var item = GetInspectorFromControl(control))
            {
                var ow = _harmony.GetOutlookWindow(item.Item);
                // Without a window and session nothing changes, and no usage is counted.
                if (ow != null && ow.CurrentSession != null)
                {
                    if (control.Id.Equals(_idSave))
                    {
                        // Choosing plain save always switches saving on and drops the
                        // open-after-save mode.
                        _label = _labelSave;
                        _image = _imageSave;
                        _superTip = _stSave;
                        _openAfterSave = false;
                        pressed = true;
                    }
                    else if (control.Id.Equals(_idSaveOpen) || control.Id.Equals(_idSingleSaveOpen))
                    {
                        _label = _labelSaveAndOpen;
                        _image = _imageSaveAndOpen;
                        _superTip = _stSaveAndOpen;
                        _openAfterSave = true;
                        // The _idSaveOpen menu entry always switches saving on. The
                        // _idSingleSaveOpen toggle keeps its own pressed value, so it can switch
                        // saving off.
                        pressed = pressed || control.Id.Equals(_idSaveOpen);
                    }

                    var session = ow.CurrentSession;
                    bool value = pressed;
                    // The state is stored in the configuration so it is remembered, and is also
                    // applied to the session of this message.
                    _econf.SaveOnSendButtonState = value;
                    session.SaveMessage = value;

                    // Open-after-save reaches the configuration and the session only when the
                    // session implements IAttachmentsProcessingSession3. Otherwise only the local
                    // mode fields change.
                    var session3 = ow.CurrentSession as IAttachmentsProcessingSession3;
                    if (session3 != null)
                    {
                        value = _openAfterSave;
                        _econf.SaveAndOpenOnSend = value;
                        session3.OpenApplicationPageAfterSave = value;
                    }

                    _harmony.Invalidate();
                    // The usage count goes up once per handled action, after the state has been
                    // applied.
                    com.daltedor.configurations.UsageConfiguration.Increment(com.daltedor.configurations.UsageInfo.CheckSaveMessage);
                }
            }
        }

        public override com.daltedor.configurations.UsageInfo GetUsageInfoVisibility()
        {
            return com.daltedor.configurations.UsageInfo.CheckSaveMessageVisiblility;
        }

        #endregion
    }
}
