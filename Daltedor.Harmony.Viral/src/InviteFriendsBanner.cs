/*
 * Adapts the invite-friends banner to IBanner: the constructor stores the display flags and
 * enterprise URL, and Control builds an InviteFriendsBannerControl from them, placed at the
 * Station position.
 */
using System.Windows.Forms;
using Daltedor.Utils;
using log4net;

namespace Daltedor.Harmony.Viral
{
    internal class InviteFriendsBanner : DisposableBase, IBanner
    {
        private readonly IInviteFriendsForms _inviteFriendsForms;
        private readonly bool _showInviteFriends;
        private readonly string _goEnterpriseUrl;
        private readonly bool _showGoEnterprise;
        private Control _control;

        public InviteFriendsBanner(IInviteFriendsForms inviteFriendsForms, bool showInviteFriends, bool showGoEnterprise, string goEnterpriseUrl)
        {
            _inviteFriendsForms = inviteFriendsForms;
            _showInviteFriends = showInviteFriends;
            _showGoEnterprise = showGoEnterprise;
            _goEnterpriseUrl = goEnterpriseUrl;
        }

        public Control Control
        {
            get
                {
                    // The ?? caches one control per banner: the first read creates it and later
                    // reads return the same instance.
                    return _control ?? (_control = new InviteFriendsBannerControl(_inviteFriendsForms, _showInviteFriends, _showGoEnterprise, _goEnterpriseUrl));
                }
        }

        public BannerPosition Position
        {
            get { return BannerPosition.Station; }
        }
    }
}
