/*
 * Turns SharePoint activity-feed items into sidebar display views, and lists the activity types
 * and filter groups that go with them. getActivityFeed fetches raw items for one account from
 * socialSite. createFeedItemView maps each item's ActivityType property to an SPActivityType, then
 * builds a message template and an ordered list of parameters for it. isActivityTypeInFilter
 * answers filter questions by folding several subtypes under the ProfileUpdates or Tagging filter
 * state. addStatusMessagesAsText renders status-message items back into a text property. Every
 * public entry point first checks isEnabled, and all of them share the two filter lists built once
 * in the constructor.
 */
using com.daltedor.common;
using Obvaro.SDK;
using Obvaro.SDK.Social.Internal;
using com.daltedor.social;
using com.daltedor.contentlibrary.feed;
using com.daltedor.sharepoint.social.profile.sidebar.activities.@params;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using java.lang;
using java.util;
using java.util.logging;
using System;
using Arrays = java.util.Arrays;
using Boolean = System.Boolean;
using Level = java.util.logging.Level;
using Object = java.lang.Object;
using String = System.String;
using StringBuilder = java.lang.StringBuilder;
using Boolean3 = Obvaro.SDK.Social.Internal.Boolean3;
using PageArguments = com.daltedor.social.PageArguments;
using QueryArguments = com.daltedor.social.QueryArguments;
using IStatusMessageProvider = Obvaro.SDK.Social.Internal.IStatusMessageProvider;
using PeopleUtils = Obvaro.SDK.Social.Internal.PeopleUtils;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	public class SP2010ActivitiesProvider : NewsActivitiesProviderBase, IStatusMessageProvider
	{
		private static Logger Log = Logger.getLogger(ikvm.@internal.ClassLiteral<SP2010ActivitiesProvider>.Value.getName());
		/// <summary>
		/// Names of activity types that are not offered as selectable types on their own; the
		/// ProfileUpdates filter state governs them instead. The constructor builds this as a
		/// fixed-size list.
		/// </summary>
		private List _profileUpdateFilters;
		/// <summary>
		/// Names of the two tagging subtypes; the Tagging filter state governs them.
		/// </summary>
		private List _taggingFilters;
		/// <summary>
		/// Read once in the constructor; while it is true, isEnabled reports false and every public
		/// method returns its empty result.
		/// </summary>
		private bool _newsGatorEnabled;

		/// <summary>
		/// True only when socialSite is set, _newsGatorEnabled is false and the server type is
		/// exactly "SharePoint". The literal comes first, so a null server type gives false instead
		/// of throwing.
		/// </summary>
		private bool isEnabled()
		{
			if (socialSite == null)
				return false;

			if (!_newsGatorEnabled && "SharePoint".Equals(UserProfileHelper.getSocialServerType()))
				return true;

			return false;
		}


		/// <summary>
		/// Returns null when the provider is disabled, when the type is unknown (None), or when
		/// building the parameters throws. The view gets the parameters in the order they are added
		/// to arrParams.
		/// </summary>
		public override IFeedItemView createFeedItemView(IFeedItem item)
		{
			if (!isEnabled())
				return null;

			string activityType = item.getPropertyStringValue(AtomManager.ActivityType);
			// Unknown or null strings come back as None rather than throwing.
			var spat = SPActivityType.tryGetValue(activityType);

			if (spat.Equals(SPActivityType.None))
				return null;

			// Covers every property read, integer parse and parameter build. Any exception is
			// logged with the item and turned into null, so one malformed entry does not abort the
			// caller.
			try
			{
				string statusText = item.getPropertyStringValue(AtomManager.Value);
				string title = item.getPropertyStringValue(AtomManager.LinkTitle);
				string url = item.getPropertyStringValue(AtomManager.LinkUri);

				string title1 = item.getPropertyStringValue(AtomManager.Link2Title);
				string url1 = item.getPropertyStringValue(AtomManager.Link2Uri);

				string pictureName = item.getPropertyStringValue(AtomManager.Name);
				// The count of list entries, as text. The list branches parse it with
				// Integer.parseInt, so a non-numeric value throws here and ends up in the catch
				// below.
				string listSize = item.getPropertyStringValue(AtomManager.Size);

				var arrParams = new ArrayList();

				// The default template is the type's own message; the SocialRatings and
				// ColleagueAddition branches replace it.
				string format = spat.getText();

				// Switching on the ordinal cast to __Enum only works because __Enum declares its
				// members in the same order as the ordinals given to the instances.
				switch ((SPActivityType.__Enum)spat.ordinal())
				{
					case SPActivityType.__Enum.StatusMessage:	// StatusMessage
						arrParams.add(new TextActivityParam(statusText, true));
						break;
					// SharingInterests, Tagging, NewMembership and Birthday_Today add no
					// parameters, so only the template text is shown for them.
					case SPActivityType.__Enum.SharingInterests:	// Sharing Interests
						break;
					case SPActivityType.__Enum.BlogUpdate:	// Blog Update
						arrParams.add(new LinkActivityParam(pictureName, statusText));
						break;
					case SPActivityType.__Enum.SocialTaggingByColleague:	// Tag By Colleague
						arrParams.add(new DocumentActivityParam(title, url));
						// With a list, the document is followed by one grouped parameter holding a
						// link per entry. For example, size "2" gives [document, list(link0,
						// link1)]. Without a list, the second link is added alone.
						if (item.hasList())
						{
							var list = new ListActivityParam();
							var size = Integer.parseInt(listSize);
							for (int i = 0; i < size; ++i)
							{
								string url3 = item.getListValue(i, AtomManager.LinkUri);
								string title3 = item.getListValue(i, AtomManager.LinkTitle);
								list.addActivityParam(new LinkActivityParam(title3, url3));
							}

							arrParams.add(list);
						}
						else
						{
							arrParams.add(new LinkActivityParam(title1, url1));
						}
						break;
					case SPActivityType.__Enum.SocialTaggingByAnyone:	// Tag By Anyone
						arrParams.add(new DocumentActivityParam(title, url));
						arrParams.add(new TextActivityParam(title1));
						break;
					case SPActivityType.__Enum.SocialRatings:	// Social Ratings
						arrParams.add(new DocumentActivityParam(title, url));
						arrParams.add(new TextActivityParam(statusText));
						// The same statusText is added as a parameter and also picks the template:
						// SocialRatings1 when JTextUtil.isTrue accepts it, SocialRatings
						// otherwise.
						format = SPActivityTypeMessages.toActivityStringFormat(JTextUtil.isTrue(statusText) ? SPActivityTypeMessages.SocialRatings1 : SPActivityTypeMessages.SocialRatings);
						break;
					case SPActivityType.__Enum.Tagging:	// Tagging
						break;
					case SPActivityType.__Enum.TitleChange:	// Title Change
						arrParams.add(new TextActivityParam(statusText));
						break;
					case SPActivityType.__Enum.ManagerChange:	// Manager Change
						arrParams.add(new ProfileActivityParam(title, statusText, socialSite));
						break;
					case SPActivityType.__Enum.ProfileUpdates:	// Profile Updates
						arrParams.add(new TextActivityParam(statusText));
						break;
					case SPActivityType.__Enum.ColleagueAddition:	// Colleagues Addition
						// For a list, the count itself comes first as text. For example, "3" gives
						// [Text "3", list of 3 profiles]. The template is plural here and singular
						// in the else branch; either way it switches to the following wording when
						// the site supports following people.
						if (item.hasList())
						{
							var list = new ListActivityParam();
							arrParams.add(new TextActivityParam(listSize));
							var size = Integer.parseInt(listSize);
							for (int i = 0; i < size; ++i)
							{
								string url4 = item.getListValue(i, AtomManager.LinkUri);
								// Extract user name from URL (for user profile passthrough).
								string normUrl = PeopleUtils.getUserName(url4);

								string title4 = item.getListValue(i, AtomManager.LinkTitle);
								list.addActivityParam(new ProfileActivityParam(title4, normUrl, socialSite));
							}

							arrParams.add(list);
							format = SPActivityTypeMessages.toActivityStringFormat(SiteHelper.isSocialSiteSupportFollowingPeople() ? SPActivityTypeMessages.FollowingPeople : SPActivityTypeMessages.ColleaguesAddition);
						}
						else
						{
							// A single colleague comes from the main link's URL and title, not
							// from list entries.
							string url2 = PeopleUtils.getUserName(url);
							arrParams.add(new ProfileActivityParam(title, url2, socialSite));
							format = SPActivityTypeMessages.toActivityStringFormat(SiteHelper.isSocialSiteSupportFollowingPeople() ? SPActivityTypeMessages.FollowingPerson : SPActivityTypeMessages.ColleagueAddition);
						}
						break;
					case SPActivityType.__Enum.NewMembership:	// New Membership
						break;
					case SPActivityType.__Enum.Birthday_Today:
						break;
					case SPActivityType.__Enum.Birthday_Reminder:
						arrParams.add(new TextActivityParam(pictureName));
						break;
					case SPActivityType.__Enum.WorkplaceAnniversary_Today:
						arrParams.add(new TextActivityParam(statusText));
						break;
					case SPActivityType.__Enum.WorkplaceAnniversary_Reminder:
						arrParams.add(new TextActivityParam(statusText));
						arrParams.add(new TextActivityParam(pictureName));
						break;
					case SPActivityType.__Enum.ProfilePropertyChange:
						if (item.hasList())
						{
							var list = new ListActivityParam();
							var size = Integer.parseInt(listSize);
							for (int i = 0; i < size; ++i)
							{
								string title5 = item.getListValue(i, AtomManager.LinkTitle);
								list.addActivityParam(new TextActivityParam(title5));
							}

							arrParams.add(list);
						}
						else
						{
							// With no list, the name and value are joined into one text. For
							// example, Name "Title" and Value "Lead" give "Title: Lead".
							arrParams.add(new TextActivityParam(JTextUtil.format("{0}: {1}", pictureName, statusText)));
						}
						break;
				}
				// The ArrayList is copied into a typed array in insertion order, and the icon is
				// taken from the activity type.
				var view = new SimpleFeedItemView(activityType, format, (IActivityParam[])((List)arrParams).toArray(new IActivityParam[0]), spat.getIconName());
				return view;
			}
			catch (System.Exception ex)
			{
				string message = JTextUtil.format("Failed parsing parameters for entry - {0}", item);
				Log.log(Level.SEVERE, message, ex);
				return null;
			}
		}

		/// <summary>
		/// Marks the provider properties with PROV_PERSIST, fills both filter lists, and takes a
		/// one-time snapshot of the configuration flag.
		/// </summary>
		public SP2010ActivitiesProvider()
		{
			provProps.setProperty("PROV_PERSIST", java.lang.Boolean.valueOf(true));
			// These nine subtypes are grouped under the ProfileUpdates filter state and are hidden
			// from getSupportedActivityTypes.
			_profileUpdateFilters = Arrays.asList(new String[] {
				SPActivityType.SharingInterests.name(),
				SPActivityType.TitleChange.name(),
				SPActivityType.ManagerChange.name(),
				SPActivityType.NewMembership.name(),
				SPActivityType.Birthday_Reminder.name(),
				SPActivityType.Birthday_Today.name(),
				SPActivityType.WorkplaceAnniversary_Reminder.name(),
				SPActivityType.WorkplaceAnniversary_Today.name(),
				SPActivityType.ProfilePropertyChange.name(),
			});

			_taggingFilters = Arrays.asList(new String[] {
				SPActivityType.SocialTaggingByColleague.name(),
				SPActivityType.SocialTaggingByAnyone.name()
			});

			_newsGatorEnabled = SocialConfiguration.getSocialConfiguration().getShowNewsGator();
		}

		/// <summary>
		/// getPrms and pageArgs are not used. The query is scoped only by the account's user id.
		/// The second result argument is null.
		/// </summary>
		public override ActivityProviderResult getActivityFeed(FeedGetParams getPrms, PageArguments pageArgs, String accountName)
		{
			if (!isEnabled())
				return null;

			var qa = new QueryArguments(null, null);
			qa.setUserId(accountName);
			// A new PageArguments(0, 0) is passed here instead of the caller's pageArgs.
			IFeedItem[] items = socialSite.getActivityFeed(qa, new PageArguments(0, 0));
			var list = new WrappedList();
			((IWrappedList)list).GetJavaWrappedList().addAll(Arrays.asList(items));
			return new ActivityProviderResult(list, null);
		}

		/// <summary>
		/// Returns every type except None and the names in both filter lists, in declaration order.
		/// That makes six entries: ColleagueAddition, BlogUpdate, StatusMessage, ProfileUpdates,
		/// SocialRatings and Tagging. ProfileUpdates and Tagging stand in for their grouped
		/// subtypes.
		/// </summary>
		public override IWrappedList getSupportedActivityTypes()
		{
			if (!isEnabled())
				return null;

			var list = new WrappedList();
			SPActivityType[] allSPTypes = SPActivityType.values();
			foreach (SPActivityType spType in allSPTypes)
			{
				if (spType.Equals(SPActivityType.None))
				{
					continue;
				}

				if (_profileUpdateFilters.contains(spType.name()) ||
					_taggingFilters.contains(spType.name()))
				{
					continue;
				}

				list.Add(new ActivityTypeItem(spType));
			}

			return list;
		}

		/// <summary>
		/// Three-valued answer. None is returned when the provider is disabled or the type belongs
		/// to neither group. For a grouped type, the umbrella type's state is looked up by name;
		/// the result is True only if that entry exists and its state is true. For example,
		/// TitleChange with no "ProfileUpdates" key gives False.
		/// </summary>
		public override Boolean3 isActivityTypeInFilter(IFeedItemView feedItemVeiw, IWrappedMap mapActivityStates)
		{
			if (!isEnabled())
				return Boolean3.None;

			string activityType = feedItemVeiw.getActivityType();

			if (_profileUpdateFilters.contains(activityType))
			{
				var st = (IActivityFilterState)(mapActivityStates.GetJavaWrappedMap().get(SPActivityType.ProfileUpdates.name()));
				return ((st != null) && st.getState()) ? Boolean3.True : Boolean3.False;
			}

			if (_taggingFilters.contains(activityType))
			{
				var st = (IActivityFilterState)(mapActivityStates.GetJavaWrappedMap().get(SPActivityType.Tagging.name()));
				return ((st != null) && st.getState()) ? Boolean3.True : Boolean3.False;
			}

			return Boolean3.None;
		}

		/// <summary>
		/// Changes items in place. Each StatusMessage item gets its rendered text written to
		/// "STATUS_MESSAGE"; other items are left alone. Every element is cast to IFeedItem.
		/// </summary>
		public virtual void addStatusMessagesAsText(IWrappedList feedItems)
		{
			if (!isEnabled())
				return;

			Iterator enumerator = feedItems.GetJavaWrappedList().iterator();
			while (enumerator.hasNext())
			{
				object item_ = enumerator.next();
				IFeedItem item = (IFeedItem)item_;
				string activityType = item.getPropertyStringValue(AtomManager.ActivityType);
				SPActivityType spat = SPActivityType.tryGetValue(activityType);

				// spat is never null here, because tryGetValue maps failures to None.
				if (SPActivityType.StatusMessage.equals(spat))
				{
					IFeedItemView feedItemView = createFeedItemView(item);

					// Null means the view could not be built; that item keeps no STATUS_MESSAGE.
					if (feedItemView != null)
					{
						String text = PeopleUtils.formatParamText(feedItemView.getTemplateText(), feedItemView.getActivityParams());
						item.setPropertyValue("STATUS_MESSAGE", text);
					}
				}
			}
		}

		#region Child classes

		/// <summary>
		/// Enum-style class with 18 constants, ordinals 0 to 17. Their names are the activity type
		/// strings found in feed items and used as filter-map keys.
		/// </summary>
		[Serializable]
		public sealed class SPActivityType : java.lang.Enum
		{
			public static SPActivityType ColleagueAddition = new SP2010ActivitiesProvider.SPActivityType("ColleagueAddition", 0);
			public static SPActivityType BlogUpdate = new SP2010ActivitiesProvider.SPActivityType("BlogUpdate", 1);
			public static SPActivityType StatusMessage = new SP2010ActivitiesProvider.SPActivityType("StatusMessage", 2);
			public static SPActivityType ProfileUpdates = new SP2010ActivitiesProvider.SPActivityType("ProfileUpdates", 3);
			public static SPActivityType SocialRatings = new SP2010ActivitiesProvider.SPActivityType("SocialRatings", 4);
			public static SPActivityType Tagging = new SP2010ActivitiesProvider.SPActivityType("Tagging", 5);
			public static SPActivityType SharingInterests = new SP2010ActivitiesProvider.SPActivityType("SharingInterests", 6);
			public static SPActivityType SocialTaggingByColleague = new SP2010ActivitiesProvider.SPActivityType("SocialTaggingByColleague", 7);
			public static SPActivityType SocialTaggingByAnyone = new SP2010ActivitiesProvider.SPActivityType("SocialTaggingByAnyone", 8);
			public static SPActivityType TitleChange = new SP2010ActivitiesProvider.SPActivityType("TitleChange", 9);
			public static SPActivityType ManagerChange = new SP2010ActivitiesProvider.SPActivityType("ManagerChange", 10);
			public static SPActivityType NewMembership = new SP2010ActivitiesProvider.SPActivityType("NewMembership", 11);
			public static SPActivityType Birthday_Reminder = new SP2010ActivitiesProvider.SPActivityType("Birthday_Reminder", 12);
			public static SPActivityType Birthday_Today = new SP2010ActivitiesProvider.SPActivityType("Birthday_Today", 13);
			public static SPActivityType WorkplaceAnniversary_Reminder = new SP2010ActivitiesProvider.SPActivityType("WorkplaceAnniversary_Reminder", 14);
			public static SPActivityType WorkplaceAnniversary_Today = new SP2010ActivitiesProvider.SPActivityType("WorkplaceAnniversary_Today", 15);
			public static SPActivityType ProfilePropertyChange = new SP2010ActivitiesProvider.SPActivityType("ProfilePropertyChange", 16);
			/// <summary>
			/// Sentinel for unrecognized strings. createFeedItemView rejects it, and
			/// getSupportedActivityTypes skips it.
			/// </summary>
			public static SPActivityType None = new SP2010ActivitiesProvider.SPActivityType("None", 17);
			public const string DISPLAY_NAME_PREFIX = "DisplayName_";

			/// <summary>
			/// Looks up "DisplayName_" plus the constant name, for example
			/// "DisplayName_BlogUpdate". ColleagueAddition uses "DisplayName_FollowingPeople"
			/// instead when the site supports following people.
			/// </summary>
			public string getDisplayName()
			{
				string name = this.toString();
				if ("ColleagueAddition".Equals(name) &&
					SiteHelper.isSocialSiteSupportFollowingPeople())
				{
					name = "FollowingPeople";
				}
				return SPActivityTypeMessages.getActivityField(new StringBuilder(DISPLAY_NAME_PREFIX).append(name).toString());
			}

			/// <summary>
			/// Types not listed here, including None, get the Person icon through default, the same
			/// as ProfileUpdates.
			/// </summary>
			public string getIconName()
			{
				string iconName = null;

				switch ((__Enum)ordinal())
				{
					case __Enum.ProfileUpdates:
						iconName = FabricImages.Person.toString();
						break;
					case __Enum.SocialTaggingByColleague:
					case __Enum.SocialTaggingByAnyone:
						iconName = FabricImages.Tag.toString();
						break;
					case __Enum.StatusMessage:
						iconName = FabricImages.Microblog.toString();
						break;
					case __Enum.SocialRatings:
						iconName = FabricImages.Rating.toString();
						break;
					case __Enum.BlogUpdate:
						iconName = FabricImages.My.toString();
						break;
					case __Enum.ColleagueAddition:
						iconName = FabricImages.FollowPerson.toString();
						break;
					default:
						iconName = FabricImages.Person.toString();
						break;
				}

				return iconName;
			}

			/// <summary>
			/// The message is keyed by the bare constant name. createFeedItemView uses it as the
			/// default template.
			/// </summary>
			public string getText()
			{
				return SPActivityTypeMessages.getActivityField(this.toString());
			}

			/// <summary>
			/// Any exception from valueOf, such as from an unknown or null name, becomes None.
			/// </summary>
			public static SPActivityType tryGetValue(String SPActivityTypeString)
			{
				try
				{
					return valueOf(SPActivityTypeString);
				}
				catch (System.Exception)
				{
					return None;
				}
			}

			#region Enum implementation

				/// <summary>
				/// Returns a copy, so callers cannot reorder or overwrite the shared __values
				/// array.
				/// </summary>
				public static SPActivityType[] values()
			{
				return (SPActivityType[]) __values.Clone();
			}

			/// <summary>
			/// The name and ordinal go to the java.lang.Enum base; name() and ordinal() return them
			/// later.
			/// </summary>
			private SPActivityType(string str, int i) : base(str, i)
			{
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Requires an exact, case-sensitive name match; anything else throws, which
			/// tryGetValue relies on.
			/// </summary>
			public static SPActivityType valueOf(string str)
			{
				return (SPActivityType) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<SPActivityType>.Value, str);
			}

			[Serializable]
			public enum __Enum
			{
				ColleagueAddition = 0,
				BlogUpdate,
				StatusMessage,
				ProfileUpdates,
				SocialRatings,
				Tagging,
				SharingInterests,
				SocialTaggingByColleague,
				SocialTaggingByAnyone,
				TitleChange,
				ManagerChange,
				NewMembership,
				Birthday_Reminder,
				Birthday_Today,
				WorkplaceAnniversary_Reminder,
				WorkplaceAnniversary_Today,
				ProfilePropertyChange,
				None
			};

			/// <summary>
			/// Its order must match the ordinals. It is declared after the constant fields because
			/// static initializers run in textual order; moved above them, it would be filled with
			/// nulls.
			/// </summary>
			private static SPActivityType[] __values = new SPActivityType[] {
				ColleagueAddition, BlogUpdate, StatusMessage, ProfileUpdates, 
				SocialRatings, Tagging, SharingInterests, SocialTaggingByColleague, 
				SocialTaggingByAnyone, TitleChange, ManagerChange, NewMembership, 
				Birthday_Reminder, Birthday_Today, WorkplaceAnniversary_Reminder, WorkplaceAnniversary_Today,
				ProfilePropertyChange, None};

			#endregion
		};

        /// <summary>
        /// Exposes one SPActivityType through IActivityType. The group is fixed as "SharePoint",
        /// there is no subgroup, and the type is the constant's name.
        /// </summary>
        internal class ActivityTypeItem : Object, IActivityType
		{
			private SPActivityType _activityType;

			internal ActivityTypeItem(SP2010ActivitiesProvider.SPActivityType activityType)
			{
				this._activityType = activityType;
			}

			public virtual String getDisplayName()
			{
				return this._activityType.getDisplayName();
			}

			public virtual String getGroup()
			{
				return "SharePoint";
			}

			public virtual String getIconName()
			{
				return this._activityType.getIconName();
			}

			public virtual String getSubGroup()
			{
				return null;
			}

			public virtual String getType()
			{
				return this._activityType.name();
			}
		}

        #endregion
    }
}
