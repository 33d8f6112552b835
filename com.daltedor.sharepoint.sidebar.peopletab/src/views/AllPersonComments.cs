/*
 * Shows the full comment list for one person's update inside the people tab. It reuses the
 * AllComments view with the shared image manager and changes two things: how the feed query is
 * keyed and how its history entry is built. startQuery fills the search term and community id from
 * the full-screen source before handing over to the base query.
 */
using com.daltedor.sharepoint.sidebar.externaltabs.fullscreen;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.tabs;
using com.daltedor.sharepoint.social.profile.sidebar;
using com.daltedor.sharepoint.social.profile.sidebar.activities;
using Obvaro.SDK.Social.Internal;
using IKVM.Attributes;
using org.eclipse.swt.widgets;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace com.daltedor.sharepoint.sidebar.peopletab.views
{
	[SourceFile("AllPersonComments.java")]
	public class AllPersonComments : com.daltedor.sharepoint.social.profile.sidebar.activities.AllComments
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(34)]
		public override string getName()
		{
			return ActivitiesMessages.UpdateDetails;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 162, 115 })]
		public AllPersonComments(PeopleToolBar toolbar, Composite parent, ViewFullScreenSource fsSource, java.lang.Boolean refresh)
			: base(com.daltedor.common.ImageManager.ImageManagerAdapter.instance(), toolbar, parent, fsSource, refresh)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 66, 124 })]
		public override IViewHistoryItem createHistoryItem(bool forCrumb)
		{
			// Compares the owning tab's name with the localized Updates tab name. The result is
			// passed to PeopleHistoryItem as its updates-tab flag.
			bool isUpdatesTab = PeopleTabMessages.UpdatesTabName.Equals(((ITab)getViewsToolBar().getViewsTab()).getTabName());
			return new PeopleHistoryItem(this, getHistoryParent().getCrumbTitle(), getName(), isUpdatesTab, _fsSource);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 162, 114, 125, 119, 106 })]
		protected internal override void startQuery(FeedGetParams getPrms)
		{
			string stringProperty = _fsSource.getStringProperty("activity.rollup.id");
			// The rollup id is preferred; only when it is null does the plain id become the search
			// term. For example, a null rollup id and an id of 42 give 42.
			getPrms.searchTerm = ((object)stringProperty == null) ? _fsSource.getStringProperty("id") : stringProperty;
			// Stored on the inherited field before delegating, so it is already set when the base
			// query runs.
			_communityId = _fsSource.getStringProperty("communityId");
			base.startQuery(getPrms);
		}
	}
}
