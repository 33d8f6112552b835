/*
 * Shows at most one callout tip at a time beside the Outlook sidebar. OnInit stores the add-in in
 * the single shared instance and hooks sidebar shown events. Each event queues doSideBarInfoTip,
 * which picks the title, message, link, image and key from the window kind and mail state, then
 * works out where the pointer should aim. showTip reads the stored choice for the key, and may
 * skip the tip or run its button action directly; otherwise it builds and shows an InfoTip.
 * Closing the tip saves the choice, logs usage and clears the visible flag.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.usagelogs;
using com.daltedor.utils;
using Daltedor.Harmony.OutlookSidebar.Properties;
using Daltedor.Native;
using Daltedor.Utils;
using System.Drawing;
using Daltedor.Harmony.Properties;
using DisplayStrings = Daltedor.Harmony.OutlookSidebar.Properties.DisplayStrings;
using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.OutlookSidebar {
	public class InfoTipManager {
        /// <summary>
        /// Single shared instance; OnInit must run before any tip is shown, since showTip and the
        /// attachment check use _addin.
        /// </summary>
        static private InfoTipManager _manager = new InfoTipManager();
	    private IHarmony _addin;
        public static void OnInit(IHarmony addin) {
            _manager._addin = addin;
            addin.AddHandler(delegate(object s, ShownArgs e) {
                                    Instance().InvokeInfoTip(e.Sidebar, addin);
                                });
        }
        public static InfoTipManager Instance() {
            return _manager;
        }
        
        /// <summary>
        /// True while a tip is on screen; read and written only under lock(this), and cleared when
        /// the tip closes or its handle is destroyed.
        /// </summary>
        private bool _tipVisible = false;

        private InfoTipManager() {
		}

        public void InvokeInfoTip(Sidebar sidebar, IHarmony addin) {
            // Theme is static and taken from the Sidebar class only while it is still null; later
            // calls keep that value.
            if (null == Theme)
                Theme = Sidebar.Theme;
            // The tip is built later through the add-in's BeginInvoke, not inside the shown event
            // handler.
            addin.BeginInvoke(delegate() {
                                  doSideBarInfoTip(sidebar);
                              });
        }
        private void doSideBarInfoTip(Sidebar sidebar) {
            UIUtil.SetUICulture();
            InfoTipParams It = new InfoTipParams();
            // Tips are offered only for a collapsed sidebar; in any other mode the title and
            // message stay empty and nothing is shown.
            if (sidebar.SidebarMode == SidebarMode.Collapsed) {
                IOutlookWindow win = sidebar.WidgetHost.OutlookWindow;
                if (win != null && win.OutlookObj is InspectorClass) {
                    InspectorClass inspector = (InspectorClass) win.OutlookObj;
                    // The using block disposes the wrapper around the inspector's current item
                    // once the mail checks finish.
                    using (RefDisposer<object> rp = inspector.CurrentItem.RefDisposer()) {
                        if (rp.Item is MailItem) {
                            MailItem mt = (MailItem) rp.Item;
                            // A sent mail is being read, so the tip depends on whether it has
                            // supported attachments; an unsent mail is being composed and gets a
                            // title but no message.
                            if (mt.Sent) {
                                if (_addin.HasSupportedAttachments(win.OutlookObj, false)) {
                                    It.Title = DisplayStrings.InfoTip_ReadWithAttachmentTitle;
                                    It.Message =
                                        Sidebar.fixMSProductName(
                                            DisplayStrings.InfoTip_ReadWithAttachmentMessage);
                                    It.LinkURL = DisplayStrings.InfoTip_ReadWithAttachmentURL;
                                    It.LinkText = DisplayStrings.InfoTip_ReadWithAttachmentLinkText;
                                    It.Image = Theme.UploadCircleImage;
                                    It.Key = "ReadMessageWithAttachmentsCallout";
                                }
                                else {
                                    It.Title = DisplayStrings.InfoTip_ReadTitle;
                                    It.Message = Sidebar.fixMSProductName(DisplayStrings.InfoTip_ReadMessage);
                                    It.LinkURL = DisplayStrings.InfoTip_ReadURL;
                                    It.LinkText = DisplayStrings.InfoTip_ReadLinkText;
                                    It.Image = Theme.UploadEmailCircleImage;
                                    It.Key = "ReadMessageWithNoAttachmentsCallout";
                                }
                            }
                            else {
                                It.Title = Sidebar.fixMSProductName(DisplayStrings.InfoTip_ComposeTitle);
                                It.LinkURL = DisplayStrings.InfoTip_ComposeURL;
                                It.LinkText = DisplayStrings.InfoTip_ComposeLinkText;
                                It.Image = Theme.AttachCircleImage;
                                It.Key = "ComposeMessageCallout";
                            }
                        }
                    }
                }
                else if (win != null && win.IsExplorer) {
                    It.Message = Sidebar.fixMSProductName(DisplayStrings.InfoTip_CollapsedExplorerMessage);
                    It.Image = Theme.ObvaroLogoCircleImage;
                    It.Key = "CollapsedExplorerCallout";
                }
            }
            
            if (CultureUtils.NotEmpty(It.Message) || CultureUtils.NotEmpty(It.Title)) {
                Win32.RECT rectS = new Win32.RECT();
                Win32.RECT rectM = new Win32.RECT();
                Win32.GetWindowRect(sidebar.MainWindowHandle, ref rectM);
                Win32.GetWindowRect(sidebar.Handle, ref rectS);
                // When the sidebar is as wide as the main window, no tip is shown.
                if (rectS.Width != rectM.Width) {
                    // The pointer aims at the sidebar's left edge, or its right edge for
                    // right-to-left UI cultures, 293 scaled pixels below its top.
                    It.PointTo = new Point(CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? rectS.Right : rectS.Left, rectS.Top + UIUtil.scale(293));
                    It.PointerLocation = PointerLocation.BottomRight;
                    It.ButtonText = DisplayStrings.InfoTip_ButtonText;
                    showTip(It);
                }
            }
        }
        
        public void showTip(InfoTipParams itParams) {
            InfoTip tip;
            
            lock(this) {
                // Early exit while another tip is visible, before any setup is done.
                if (_tipVisible) return;
            }
            // The stored value for the key holds an earlier choice made in the tip, such as the
            // don't-show-again state saved on close or a prompt option.
            String val = SidebarConfiguration.CalloutManager.getProperty(itParams.Key);
            if (CultureUtils.NotEmpty(itParams.Key)) { 
                // A tip without a button is skipped when the stored value reads as true; a tip
                // with a button is skipped when the value equals Never, ignoring case. With a null
                // or empty key these checks are passed over and the tip is shown.
                if ((null == itParams.ButtonCallback && com.daltedor.utils.Utils.IsTrue(val)) || (null != itParams.ButtonCallback && !string.IsNullOrEmpty(val) && val.EqualsIgnoreCase(ActionInfoTipPromptOptions.Never.ToString())))
                {
                    return;
                }
                // With a button and a stored Always, the button action runs at once with a null
                // argument and no tip is shown, so the visible flag is never set.
                if ((null != itParams.ButtonCallback && !string.IsNullOrEmpty(val) && val.EqualsIgnoreCase(ActionInfoTipPromptOptions.Always.ToString())))
                {
                    itParams.ButtonCallback(null);
                    return;
                }
            }
            tip = new InfoTip();
            tip.Title = itParams.Title;
            tip.Message = itParams.Message;
            tip.PointTo = itParams.PointTo;
            tip.PointerLocation = itParams.PointerLocation;
            tip.LinkText = itParams.LinkText;
            tip.LinkURL = itParams.LinkURL;
            tip.ShowCloseButton = itParams.ShowCloseButton;
            tip.Image = itParams.Image;
            tip.ButtonText = itParams.ButtonText;
            tip.ButtonAction = itParams.ButtonCallback;
            // The owner window is the active widget host's main window, read through the add-in's
            // Invoke.
            _addin.Invoke(delegate() {
                               tip.ActiveWindow = ((IMainWindowAccess)_addin.ActiveWidgetHost).MainWindow;
                          });
            tip.DontShowAgainText = DisplayStrings.InfoTip_DontShowAgain;
            tip.SlickLook = itParams.SlickLook;
            if (itParams.SlickLook)
                tip.PointerSize = 1;
            // Start time, used on close to log how long the tip stayed visible.
            DateTime now = DateTime.Now;
            tip.FormClosed += delegate(object s, FormClosedEventArgs e) {
                if (CultureUtils.NotEmpty(itParams.Key))   {
                    // The choice is saved only when the tip closed for a reason other than None
                    // and the user asked not to see it again; a keyless tip saves nothing.
                    if (tip.CloseReason != TipCloseReason.None && !tip.ShouldShowAgain) {
                        SidebarConfiguration.CalloutManager.setProperty(itParams.Key, tip.DontShowAgainState);
                    }
                }
                // Usage is logged on every close; a keyless tip is named by its message.
                MixpanelGate.Track(new CalloutMessage {
                                                           CloseReason = tip.CloseReason.ToString(),
                                                           Name = itParams.Key ?? itParams.Message,
                                                           VisibleTime = DateTime.Now.Subtract(now).ToString()
                                                       });
                lock(this) {
                    _tipVisible = false;
                }
            };
            // A tip goes with the window that owns it (a message window closed) without FormClosed; the next tip
            // can be shown then too.
            tip.HandleDestroyed += delegate { lock (this) { _tipVisible = false; } };

            // The flag is checked again and set before Show: of two calls that passed the first check at once, only
            // one shows its tip. Calls made during Show see the tip as visible.
            lock (this) {
                if (_tipVisible) { tip.Dispose(); return; }
                _tipVisible = true;
            }
            tip.Show();
        }

        /// <summary>
        /// Shared by every tip that is built; it must be set before a tip is built, as the image
        /// lookups read it.
        /// </summary>
        public static ThemeSupport Theme {
            get; set;
        }
	}
}
