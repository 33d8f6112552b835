/*
 * Turns a profile mention inside an activity line into a clickable range. It draws in the base
 * style, adding one style bit when the parameter is marked bold. On click it builds a user profile
 * from the parameter's text, user name, email and site, and shows that profile as a business card
 * in the sidebar of the clicked shell.
 */
using System;
using com.daltedor.sharepoint.social.profile.sidebar.activities;
using com.daltedor.sharepoint.social.profile.sidebar.activities.@params;
using com.daltedor.sharepoint.social.profile.sidebar.activities.sources;
using IKVM.Runtime;
using Obvaro.SDK.Social.Internal;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.ranges{
    
    
    public class ProfileRange : ClickableRange {
        
        public ProfileRange(int start, ProfileActivityParam param) : 
                base(start, param) {
        }
        
        protected internal override void setAppearance() {
            base.setAppearance();
            if (((ProfileActivityParam)(getParam())).isBold()) {
                fontStyle = fontStyle | 1;
            }
        }
        
        public override void click(Shell shell, IActionsControl actionsControl) {
            ProfileActivityParam param = ((ProfileActivityParam)(getParam()));
            string username = param.getText();
            // Strips a single leading "@", so "@name" becomes "name"; null or unprefixed text
            // passes through unchanged.
            username = ((username != null && (username.StartsWith("@", StringComparison.Ordinal))) ? username.Substring(1) : username);
            DummyUserProperties properties = new DummyUserProperties(username, param.getUserName(), param.getEmail(), param.getSite());
            UserProfile2 profile = new UserProfile2(properties);
            UserSelectionInfo info = new UserSelectionInfo(profile);
            // The sidebar is looked up per shell, so the card opens in the window where the click
            // happened.
            SideBarViewPart sidebar = SideBarViewPart.getSidebarForShell(shell);
            sidebar.displayBizcard(info);
        }
    }
}
