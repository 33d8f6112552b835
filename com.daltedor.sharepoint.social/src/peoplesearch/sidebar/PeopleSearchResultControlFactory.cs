/*
 * Builds the business-card control for one person in sidebar people lists and picks the card
 * variant from the list type. Recent, suggested and search types each get their own composite, and
 * any other type falls through to the summary card. The chosen control is tagged with the profile
 * under the key "UserProfile", so the profile can later be read back from the widget.
 */
namespace com.daltedor.sharepoint.social.peoplesearch.sidebar
{
    using com.daltedor.contentlibrary;
    using com.daltedor.sharepoint.sidebar.search;
    using com.daltedor.sharepoint.social.profile.sidebar;
    using org.eclipse.swt.widgets;
    using sidebar = com.daltedor.sharepoint.sidebar;
	using com.daltedor.sharepoint.sidebar.extensions;
	using com.daltedor.sharepoint.social.profile.sidebar.bizcard;
	

	public class PeopleSearchResultControlFactory : java.lang.Object, IPeopleSearchResultControlFactory
    {
        public virtual Control createControl(Composite parent, UserProfile2 profile2, UserProfileType userProfileType)
        {
            BaseBizCard controls=null;
			// One selection info object wraps the profile for whichever variant is built.
			UserSelectionInfo userInfo=new UserSelectionInfo(profile2);
			
			if(userProfileType==UserProfileType.RECENT)
			{
				controls = PeopleSelectionProfileComposite.createRecentComposite(parent, userInfo, null);
			}
			else if(userProfileType ==UserProfileType.SUGGESTED)
			{
				controls = PeopleSelectionProfileComposite.createSuggestedComposite(parent, userInfo, null);
			}
			else if(userProfileType ==UserProfileType.SEARCH)
			{
				controls = PeopleSelectionProfileComposite.createSearchComposite(parent, userInfo,true, null);
			}
			else //is results
			{
				controls=PeopleSelectionProfileComposite.createSummaryComposite(parent, userInfo,true, null);
			}
			
		// The data key must match wherever the profile is read back from the control.
		controls.setData("UserProfile",profile2);

            return controls;
        }
    }
}
