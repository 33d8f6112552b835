/*
 * Shows a banner of invite icons and a go-enterprise picture, passing icon clicks to the
 * IInviteFriendsForms given at construction. The constructor flags decide on load which parts are
 * visible, and the go-enterprise picture is shown or hidden again on each size change. The public
 * constructor chains to the parameterless one, which builds the child controls before the fields
 * are set.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Daltedor.Harmony.Viral
{
    public partial class InviteFriendsBannerControl : UserControl
    {
        #region Fields

        private readonly IInviteFriendsForms _inviteFriendsForms;
        private readonly bool _showGoEnterprise;
        private readonly bool _showInviteFriends;
        private readonly string _goEnterpriseUrl;

        #endregion

        #region Methods

        #region Constructors

        public InviteFriendsBannerControl(IInviteFriendsForms inviteFriendsForms, bool showInviteFriends, bool showGoEnterprise, string goEnterpriseUrl)
            : this()
        {
            _inviteFriendsForms = inviteFriendsForms;
            _showInviteFriends = showInviteFriends;
            _showGoEnterprise = showGoEnterprise;
            _goEnterpriseUrl = goEnterpriseUrl;
        }
        #endregion

        #region Resize
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Repaints at once after each resize rather than waiting for a later paint.
            Refresh();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            pnlInviteFriends.Visible = _showInviteFriends;

            picGoEnterprise.Anchor = AnchorStyles.Left | (_showInviteFriends ? AnchorStyles.Bottom : AnchorStyles.Top);
            // A width of 305 or more is needed, so a 304-pixel-wide control hides the picture even
            // when it is enabled; the size-change handler repeats this rule.
            picGoEnterprise.Visible = _showGoEnterprise && Size.Width >= 305;
        }
        private void InviteFriendsBannerControl_SizeChanged(object sender, EventArgs e)
        {
            picGoEnterprise.Visible = _showGoEnterprise && Size.Width >= 305;
        }
        #endregion

        #region Events

        private void picExternal_Click(object sender, EventArgs e)
        {
            // Strips the three-letter "pic" prefix and lowercases the rest, so picGoogleplus gives
            // "googleplus" and picLinkedIn gives "linkedin".
            string platform = ((Control)sender).Name.Substring(3).ToLower();
            _inviteFriendsForms.ShowInviteExternalFriends(platform);
        }
        private void picGoEnterprise_Click(object sender, EventArgs e)
        {
            // Opens the URL on a new thread, so the handler returns without waiting; any failure
            // is only written to debug output.
            new Thread(() =>
            {
                try
                {
                    Process.Start(_goEnterpriseUrl);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                }
            }).Start();
        }
        private void picOutlook_Click(object sender, EventArgs e)
        {
            _inviteFriendsForms.ShowInviteOutlookFriends();
        }
        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion
    }
}
