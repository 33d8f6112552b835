/*
 * Shows one person found by a search as a summary business card and, when that card asks to
 * display a card, opens it in the main sidebar. The constructor builds the card from the profile,
 * stretches it over this container and registers this object as the card's listener. Every later
 * card event then arrives in handleEvent.
 */
namespace com.daltedor.sharepoint.social.peoplesearch
{
	using com.daltedor.common.controls;
	using com.daltedor.contentlibrary;
	using com.daltedor.sharepoint.social.profile.sidebar;
	using com.daltedor.sharepoint.social.profile.sidebar.bizcard;
	using com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations;
	using com.daltedor.sharepoint.sidebar;
	using com.daltedor.sharepoint.sidebar.events;
	using com.daltedor.sharepoint.sidebar.events.bizcard;
	using com.daltedor.sharepoint.sidebar.extensions;

	public class SearchResultComposite : TightContainer, IBizcardListener
	{

		/// <summary>
		/// Creates new instance.
		/// </summary>
		/// <param name="parent"> widget's parent. </param>
		/// <param name="profile"> profile of the found person </param>
		public SearchResultComposite(org.eclipse.swt.widgets.Composite parent, UserProfile2 profile) : base(parent, org.eclipse.swt.SWT.NONE)
		{
			BaseBizCard summary = PeopleSelectionProfileComposite.createSummaryComposite(this, new UserSelectionInfo(profile), true, null);
			summary.setLayoutData(new org.eclipse.swt.layout.GridData(org.eclipse.swt.SWT.FILL, org.eclipse.swt.SWT.FILL, true, true));
			summary.addBizcardListener(this);
		}

	public virtual void handleEvent(BizcardEvent be)
	{
		// Only DisplayBizcard events are acted on; every other event type is ignored.
		if (be.Type == BizcardEventType.DisplayBizcard)
		{
			SideBarViewPart sidebar = com.daltedor.sharepoint.sidebar.SideBarViewPart.MainSidebarView;
			// The event's data must be card information; any other data fails the cast.
			sidebar.displayBizcard((ICardInfo) be.Data);
		}
	}

	public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
	{
		// Forwards the generic overload to the bizcard overload, so only BizcardEvent instances
		// may arrive here; any other Event type throws on the cast.
		handleEvent((BizcardEvent)e);
	}
	}

}
