/*
 * Posts non-empty status text to the social feed REST service. It falls back to the
 * profile-property update when the status is empty or when posting reports failure.
 */
namespace com.daltedor.contentlibrary.sharepoint {
    class SPUserProfileManagerOver2010 : SPUserProfileManager {
        internal SPUserProfileManagerOver2010(SPSite site) : base(site) {
        }

        public override void updateStatus(string status) {
            if(string.IsNullOrEmpty(status)) {
                base.updateStatus(status);
            } else {
                bool isSuccess = _site.getConnection(true).SocialFeedRest.PostStatus(status);
                if(!isSuccess) base.updateStatus(status);
            }
        }
    }
}
