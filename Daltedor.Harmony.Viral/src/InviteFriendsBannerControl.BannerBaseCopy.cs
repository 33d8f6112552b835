/*
 * Fills a DotNetBar banner with invite-friends and go-enterprise buttons, picking one of three
 * layouts from the two flags and using HKEY_CURRENT_USER key probes to decide which buttons appear
 * and what each carries in its Tag. The constructor stores the flags and URL, runs
 * InitializeComponent and InitLabels, and calls InitBanner only outside design mode. Layout
 * methods style each ButtonItem, call CreateOutlookLink or CreateGoEnterpriseLink for image, text,
 * tooltip and Tag, and add panels to banner. Tags hold either a member of _inviteFriendsForms or
 * the enterprise URL string.
 */
using System.Drawing;
using com.daltedor.core.util;
using com.daltedor.resources;
using com.daltedor.settings;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using Microsoft.Win32;
using Daltedor.Harmony.Plugin.Core;
using log4net;

namespace Daltedor.Harmony.Viral
{
    internal partial class InviteFriendsBannerControl : BannerControl
    {
        private readonly IInviteFriendsForms _inviteFriendsForms;
        private readonly bool _showInviteFriends;
        private readonly string _goEnterpriseUrl;
        private readonly bool _showGoEnterprise;

        /// <summary>
        /// Leaves every field at its default and does not run InitializeComponent; it can be called
        /// only from inside the class.
        /// </summary>
        private InviteFriendsBannerControl()
        {
        }

        public InviteFriendsBannerControl(IInviteFriendsForms inviteFriendsForms, bool showInviteFriends, bool showGoEnterprise, string goEnterpriseUrl)
        {
            _inviteFriendsForms = inviteFriendsForms;
            _showInviteFriends = showInviteFriends;
            _showGoEnterprise = showGoEnterprise;
            _goEnterpriseUrl = goEnterpriseUrl;

            InitializeComponent();

            // Labels are built even in design mode; only InitBanner is skipped there.
            InitLabels();

            if (DesignMode)
                return;
            
            InitBanner();
        }

        /// <summary>
        /// The three conditions exclude each other, so at most one layout is built; with both flags
        /// false no panel is added here.
        /// </summary>
        private void InitLabels()
        {
            if (_showGoEnterprise && _showInviteFriends)
            {
                var visibleGoEnterpriseLink = new ButtonItem();
                var visibleInviteFriendsLink = new ButtonItem();
                
                BannerPanelForGoEnterpriseAndInviteFriends(visibleInviteFriendsLink, visibleGoEnterpriseLink);
            }

            if (_showGoEnterprise && !_showInviteFriends)
            {
                var visibleGoEnterpriseLink = new ButtonItem();
                
                visibleGoEnterpriseLink.Visible = true;
                visibleGoEnterpriseLink.Name = "visibleGoEnterpriseLink";
                visibleGoEnterpriseLink.AutoCollapseOnClick = true;
                visibleGoEnterpriseLink.ButtonStyle = eButtonStyle.ImageAndText;
                visibleGoEnterpriseLink.Shortcuts.Add(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I);
                visibleGoEnterpriseLink.Style = eDotNetBarStyle.Office2007;
                visibleGoEnterpriseLink.TextLineAlignment = StringAlignment.Near;
                CreateGoEnterpriseLink(visibleGoEnterpriseLink);

                var goEnterprisePanel = new BannerPanel();
                goEnterprisePanel.BannerPanelItems.Add(visibleGoEnterpriseLink);
                this.banner.BannerPanels.Add(goEnterprisePanel);
            }

            // Invite only: the new button is used only if the Outlook key exists.
            if (_showInviteFriends && !_showGoEnterprise)
            {
                var visibleInviteFriendsLink = new ButtonItem();
                InviteFriendsBanner(visibleInviteFriendsLink);
            }
        }

        /// <summary>
        /// Adds one invitation panel: an Outlook button first when the Outlook key exists, then
        /// _generalInviteFriendsButton in every case. It then tags
        /// _understandContactListLoadLocally with the Windows Live form if that key exists, else
        /// the Gmail form, else the Yahoo form.
        /// </summary>
        private void InviteFriendsBanner(ButtonItem inviteFriendsLink)
        {
            var inviteFriendsPanel = new BannerPanel();
            
            if (CurrentUserKeyExists(RegistryKeys.OutLook))
            {
                inviteFriendsLink.Visible = true;
                inviteFriendsLink.Name = "visibleOutlookLink";
                inviteFriendsLink.AutoCollapseOnClick = true;
                inviteFriendsLink.ButtonStyle = eButtonStyle.ImageAndText;
                inviteFriendsLink.Shortcuts.Add(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I);
                inviteFriendsLink.Style = eDotNetBarStyle.Office2007;
                inviteFriendsLink.TextLineAlignment = StringAlignment.Near;            
                CreateOutlookLink(inviteFriendsLink);

                inviteFriendsPanel.BannerPanelItems.Add(inviteFriendsLink);
            }

            inviteFriendsPanel.BannerPanelItems.Add(_generalInviteFriendsButton);
            this.banner.BannerPanels.Add(inviteFriendsPanel);

            var hasWindowsLiveSoftware = CurrentUserKeyExists(RegistryKeys.WindowsLive);
            var hasGmailSoftware = CurrentUserKeyExists(RegistryKeys.GmailRoot);

            // Debug.Assert fires only in debug builds; in a release build with both keys present,
            // the Windows Live check below wins.
            System.Diagnostics.Debug.Assert(!(hasGmailSoftware && hasWindowsLiveSoftware), "User can't have both Windows Live and Gmail software");

            if (hasWindowsLiveSoftware)
            {
                _understandContactListLoadLocally.Tag = _inviteFriendsForms.CreateWindowsLiveInviteFriendsform;
                return;
            }

            if (hasGmailSoftware)
            {
                _understandContactListLoadLocally.Tag = _inviteFriendsForms.CreateGmailInviteFriendsform;
                return;
            }
            
            _understandContactListLoadLocally.Tag = _inviteFriendsForms.CreateSendFormForYahoo;
            // Item 0 is the Outlook button when the Outlook key exists, so its Outlook tag from
            // CreateOutlookLink is replaced here; otherwise it is _generalInviteFriendsButton.
            if (inviteFriendsPanel.BannerPanelItems.Count > 0)
            {
                inviteFriendsPanel.BannerPanelItems[0].Tag = _inviteFriendsForms.CreateSendFormForYahoo;
            }
        }

        /// <summary>
        /// With the Outlook key, puts the Outlook button and the go-enterprise button side by side
        /// in one panel and returns without touching _generalInviteFriendsButton or
        /// _understandContactListLoadLocally. Without it, the banner gets only secondBannerPanel,
        /// followed by the same Windows Live, Gmail, Yahoo tagging as InviteFriendsBanner.
        /// </summary>
        private void BannerPanelForGoEnterpriseAndInviteFriends(ButtonItem inviteFriendsLink, ButtonItem goEnterpriseLink)
        {
            var bannerPanelForForInviteAndGoEnterprise = new BannerPanel();

            if (CurrentUserKeyExists(RegistryKeys.OutLook))
            {
                inviteFriendsLink.Visible = true;
                inviteFriendsLink.Name = "visibleOutlookLink";
                inviteFriendsLink.AutoCollapseOnClick = true;
                inviteFriendsLink.ButtonStyle = eButtonStyle.ImageAndText;
                inviteFriendsLink.Shortcuts.Add(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I);
                inviteFriendsLink.Style = eDotNetBarStyle.Office2007;
                inviteFriendsLink.TextLineAlignment = StringAlignment.Near;
                CreateOutlookLink(inviteFriendsLink);

                goEnterpriseLink.Visible = true;
                goEnterpriseLink.Name = "visibleGoEnterpriseLink";
                goEnterpriseLink.AutoCollapseOnClick = true;
                goEnterpriseLink.ButtonStyle = eButtonStyle.ImageAndText;
                goEnterpriseLink.Shortcuts.Add(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I);
                goEnterpriseLink.Style = eDotNetBarStyle.Office2007;
                goEnterpriseLink.TextLineAlignment = StringAlignment.Near;

                bannerPanelForForInviteAndGoEnterprise.BannerPanelItems.Add(inviteFriendsLink);
                bannerPanelForForInviteAndGoEnterprise.BannerPanelItems.Add(goEnterpriseLink);
                CreateGoEnterpriseLink(goEnterpriseLink);

                this.banner.BannerPanels.Add(bannerPanelForForInviteAndGoEnterprise);
                return;
            }

            // The general button goes into both panels, but only secondBannerPanel is added to the
            // banner; the first panel is still read at the end for its item 0.
            var secondBannerPanel = new BannerPanel();

            bannerPanelForForInviteAndGoEnterprise.BannerPanelItems.Add(_generalInviteFriendsButton);
            secondBannerPanel.BannerPanelItems.Add(_generalInviteFriendsButton);
            this.banner.BannerPanels.Add(secondBannerPanel);

            var hasWindowsLiveSoftware = CurrentUserKeyExists(RegistryKeys.WindowsLive);
            var hasGmailSoftware = CurrentUserKeyExists(RegistryKeys.GmailRoot);

            System.Diagnostics.Debug.Assert(!(hasGmailSoftware && hasWindowsLiveSoftware), "User can't have both Windows Live and Gmail software");

            if (hasWindowsLiveSoftware)
            {
                _understandContactListLoadLocally.Tag = _inviteFriendsForms.CreateWindowsLiveInviteFriendsform;
                return;
            }

            if (hasGmailSoftware)
            {
                _understandContactListLoadLocally.Tag = _inviteFriendsForms.CreateGmailInviteFriendsform;
                return;
            }

            _understandContactListLoadLocally.Tag = _inviteFriendsForms.CreateSendFormForYahoo;
            // Item 0 here is _generalInviteFriendsButton, added above, so the Yahoo tag lands on
            // the same button shown in secondBannerPanel.
            if (bannerPanelForForInviteAndGoEnterprise.BannerPanelItems.Count > 0)
            {
                bannerPanelForForInviteAndGoEnterprise.BannerPanelItems[0].Tag = _inviteFriendsForms.CreateSendFormForYahoo;
            }
        }

        /// <summary>
        /// Styles a button as the Outlook address-book entry: the embedded InviteFriendsIcon.png
        /// above the text, a localized tooltip, a fixed 107 by 74 size, and the Outlook form from
        /// _inviteFriendsForms as Tag.
        /// </summary>
        private void CreateOutlookLink(ButtonItem inviteFriendsLink)
        {
            var inviteFriendsLinkImage = new System.Drawing.Bitmap(com.daltedor.resources.Resource.GetStream("InviteFriendsIcon.png"));
            inviteFriendsLink.Tag = _inviteFriendsForms.CreateOutLookInviteFriendsform;
            inviteFriendsLink.Image = inviteFriendsLinkImage;
            inviteFriendsLink.ImagePosition = eImagePosition.Top;
            inviteFriendsLink.ImageFixedSize = inviteFriendsLink.ImageFixedSize;
            inviteFriendsLink.ImagePaddingHorizontal = 2;
            inviteFriendsLink.ImagePaddingVertical = 0;
            inviteFriendsLink.Text = "Outlook Address Book";
            inviteFriendsLink.Tooltip = ResourcesManager.GetString("InviteOutlookLink");
            inviteFriendsLink.Size = new Size(107, 74);
        }

        /// <summary>
        /// Same layout as CreateOutlookLink, but with the goEnterprise.png image, the
        /// ViralGoEnterprise tooltip and the enterprise URL as Tag.
        /// </summary>
        private void CreateGoEnterpriseLink(ButtonItem goEnterpriseLink)
        {
            var goEnterpriseLinkImage = new System.Drawing.Bitmap(com.daltedor.resources.Resource.GetStream("goEnterprise.png"));

            goEnterpriseLink.Tag = _goEnterpriseUrl;
            goEnterpriseLink.Image = goEnterpriseLinkImage;
            goEnterpriseLink.ImagePosition = eImagePosition.Top;
            goEnterpriseLink.ImageFixedSize = goEnterpriseLink.ImageFixedSize;
            goEnterpriseLink.ImagePaddingHorizontal = 2;
            goEnterpriseLink.ImagePaddingVertical = 0;
            goEnterpriseLink.Text = "Get Harmony Enterprise - Free";
            goEnterpriseLink.Tooltip = Harmony.Properties.DisplayStrings.ViralGoEnterprise;
            goEnterpriseLink.Size = new Size(107, 74);
        }

        /// <summary>
        /// Opens the key read-only; OpenSubKey returns null for a missing key and a using block
        /// skips Dispose on null, so a missing key yields false without throwing.
        /// </summary>
        private static bool CurrentUserKeyExists(string keyPath)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(keyPath, false))
            {
                return key != null;
            }
        }
    }
}
