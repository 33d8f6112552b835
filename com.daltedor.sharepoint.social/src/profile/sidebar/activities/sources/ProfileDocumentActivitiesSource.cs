/*
 * Supplies document activities for one user profile. At construction it takes a one-time snapshot
 * of the configured favorites that are marked as followed and whose site configuration can be
 * found. When persisted activities are requested, it queries the repository for each followed
 * location, looking up the profile by e-mail or else by account name, and merges the results
 * without duplicates. The source key carries the profile's account name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using ikvm.@internal;
using ikvm.runtime;
using com.daltedor.common;
using java.lang;
using java.util;
using java.util.logging;
using Obvaro.SDK.Social.Internal;
using Obvaro.SDK;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.providers.updates;
using com.daltedor.contentlibrary;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.social;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	public class ProfileDocumentActivitiesSource : WSDocumentsActivitySource 
	{
		static ProfileDocumentActivitiesSource()
		{
			Log = Logger.getLogger(ClassLiteral<ProfileDocumentActivitiesSource>.Value.getName(), getCallerID());
		}

		public ProfileDocumentActivitiesSource(UserProfile2 profile)
		{
			_profile = profile;
			// Computed once per instance, so favorites changed later are not seen by this source.
			_followedLocations = createFollowedLocations();
		}

		private Collection createFollowedLocations()
		{
			ArrayList followed = new ArrayList();
			ProvisionedFavoriteList favoriteList = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
			List favorites = favoriteList.getFavorites();
			Iterator c = favorites.iterator();
			while (c.hasNext())
			{
				IFavorite favorite = (IFavorite) c.next();
				// Favorites not flagged as followed are skipped, as are favorites whose site URL
				// has no site configuration.
				if (!favorite.isFollow())
				{
					continue;
				}
				ISiteConfiguration site = SiteHelper.findSiteConfiguration(favorite.getSiteUrl());
				if (site != null)
				{
					string url = favorite.getFullUrl();
					Log.fine(new StringBuilder("following ").append(url).toString());
					((List) followed).add(favorite);
				}
			}
			return followed;
		}

		public override string getSourceKey()
		{
			// Appends the account name so each profile gets its own key, e.g. base key "docs" with
			// account "acct1" gives "docs_acct1".
			return new StringBuilder(java.lang.String.valueOf((object) base.getSourceKey())).append('_').append(_profile.getAccountName()).toString();
		}

		protected internal override PersistedDocumentActivity[] getPersistedActivities(Collection followed)
		{
			UserProfileHelper.getSocialSite();
			ArrayList result = new ArrayList();
			CaseInsensitiveHashMap unique = new CaseInsensitiveHashMap();
			Iterator c = followed.iterator();
			while (c.hasNext())
			{
				IFavorite favorite = (IFavorite) c.next();
				PersistedDocumentActivity[] activities = null;
				ActivitiesRepository repository = getRepository();
				string url = favorite.getFullUrl();
				// E-mail takes precedence; the account name is used only when the e-mail is null
				// or empty.
				if (!JTextUtil.IsNullOrEmpty(_profile.getEMail()))
				{
					activities = repository.getActivitiesByEmail(_profile.getEMail(), url);
				}
				else
				{
					activities = repository.getActivitiesByAccountName(_profile.getAccountName(), url);
				}
				if (activities != null)
				{
					for (int i = 0; i < activities.Length; i++)
					{
						// Dedup key joins document URL, activity type and date. It goes into a
						// case-insensitive map, so matches from several followed locations
						// collapse into one, and the last one stored wins.
						PersistedDocumentActivity activity = activities[i];
						((Map) unique).put(new StringBuilder(java.lang.String.valueOf((object) activity.getDocumentURL())).append(activity.getActivityType()).append((object) activity.getActivityDate()).toString(), activity);
					}
				}
			}
			Collections.addAll((Collection) result, (object[]) ((Map) unique).values().toArray(new PersistedDocumentActivity[0]));
			return (PersistedDocumentActivity[]) ((List) result).toArray(new PersistedDocumentActivity[0]);
		}

		protected internal override Collection getFollowedLocations()
		{
			return _followedLocations;
		}

		public override Boolean3 isActivityTypeInFilter(IFeedItemView feedItemView, IWrappedMap _activityStates)
		{
			// Always returns None, whatever the item or states.
			return Boolean3.None;
		}

		internal static CallerID getCallerID()
		{
			// Created lazily on first call, which the static constructor triggers while setting up
			// the logger.
			if (callerID == null)
			{
				callerID = new CallerIdImpl();
			}
			return callerID;
		}

		private static Logger Log;

		private UserProfile2 _profile;

		private Collection _followedLocations;

		private static CallerID callerID;

		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
