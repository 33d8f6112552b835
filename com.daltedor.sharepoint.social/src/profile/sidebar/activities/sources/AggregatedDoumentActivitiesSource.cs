using System;

using System.Runtime.CompilerServices;

using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.providers.updates;
using com.daltedor.sharepoint.sidebar.social;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	public abstract class AggregatedDoumentActivitiesSource : WSDocumentsActivitySource
	{
		/// <summary>
		/// Merges stored activities across all followed favorites, dropping the user's own actions
		/// and duplicates; returns an empty array when nothing qualifies.
		/// </summary>
		[Signature("(Ljava/util/Collection<Lcom/daltedor/sharepoint/sidebar/favorites/IFavorite;>;)[Lcom/daltedor/sharepoint/sidebar/providers/updates/PersistedDocumentActivity;")]
		[LineNumberTable(new byte[]
		{
			159, 138, 130, 103, 121,
			109, 114, 104, 105, 112,
			120, 111, 112, 112, 255,
			25, 60, 240, 58, 236,
			78
		}), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override PersistedDocumentActivity[] getPersistedActivities(Collection followed)
		{
			// Keyed by document URL + activity date + activity type, so a later activity with the
			// same key replaces an earlier one.
			HashMap hashMap = new HashMap();
			Iterator iterator = followed.iterator();
			while (iterator.hasNext())
			{
				IFavorite favorite = (IFavorite)iterator.next();
				ISiteConfiguration siteConfiguration = SiteHelper.findSiteConfiguration(favorite.getSiteUrl());
				// Favorites whose site has no configuration, or any favorite while no repository
				// is available, are skipped.
				if (siteConfiguration != null && this.getRepository() != null)
				{
					favorite.getFullUrl();
					// Assumes every followed favorite is a ProvisionedFavorite; any other type
					// throws a cast exception.
					ProvisionedFavorite provisionedFavorite = (ProvisionedFavorite)favorite;
					PersistedDocumentActivity[] favoriteActivities = this.getRepository().getFavoriteActivities(provisionedFavorite);
					for (int i = 0; i < favoriteActivities.Length; i++)
					{
						PersistedDocumentActivity persistedDocumentActivity = favoriteActivities[i];
						string strA = UserProfileHelper.getUserNameFromAccountName(persistedDocumentActivity.getUserAccountName());
						string userNameFromAccountName = UserProfileHelper.getUserNameFromAccountName(this.getUserForLocation(provisionedFavorite));
						// Activities with no resolvable user name are kept; otherwise the user's
						// own entries are dropped, matching names case-insensitively.
						if (strA == null || !java.lang.String.instancehelper_equalsIgnoreCase(strA, userNameFromAccountName))
						{
							((java.util.Map)hashMap).put(new java.lang.StringBuilder(java.lang.String.valueOf((object)persistedDocumentActivity.getDocumentURL())).append((object)persistedDocumentActivity.getActivityDate()).append(persistedDocumentActivity.getActivityType()).toString(), persistedDocumentActivity);
						}
					}
				}
			}
			// Map order is unspecified, so the returned array has no guaranteed order.
			return (PersistedDocumentActivity[])((Collection)((java.util.Map)hashMap).values()).toArray(new PersistedDocumentActivity[((java.util.Map)hashMap).size()]);
		}

		[LineNumberTable(14), MethodImpl(MethodImplOptions.NoInlining)]
		public AggregatedDoumentActivitiesSource()
		{
		}
	}
}
