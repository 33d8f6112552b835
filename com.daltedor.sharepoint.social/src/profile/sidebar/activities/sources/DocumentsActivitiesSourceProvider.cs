/*
 * Keeps a map from per-favorite activity sources to the site configuration each was resolved
 * against, and publishes those sources plus one trailing placeholder. The constructor seeds the
 * map from followed favorites, then subscribes to favorite-list changes and registered-site
 * changes. Favorite events add, replace or drop single sources by favorite name. Site changes run
 * validateSources, which drops stale sources and adds missing ones. Every removal and every
 * non-empty addition is reported through the inherited fireSourceRemoved/fireSourceAdded dispatch.
 */
using System;

using Obvaro.SDK.Social.Internal;

using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.providers.updates;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	public class DocumentsActivitiesSourceProvider : SourceProviderEventsDispatcher, IFavoritesEventListener, IActivitiesSourceProvider
	{
		private static java.util.logging.Logger Log;

		/// <summary>
		/// Keys are SingleFavoriteActivitiesSource instances and values are the ISiteConfiguration
		/// found when each source was added; validateSources compares against these stored values.
		/// </summary>
		private java.util.Map _sourcesConfigsMap;

		public DocumentsActivitiesSourceProvider()
		{
			DocumentsActivitiesSourceProvider documentsActivitiesSourceProvider;
			documentsActivitiesSourceProvider = this;
			_sourcesConfigsMap = new java.util.HashMap();
			java.util.Iterator it;
			// If gathering or adding the initial sources throws, the exception is logged and
			// neither the favorites listener nor the sites listener is registered.
			try
			{
				it=getFollowedLocations().iterator();
				while(it.hasNext())
				{
					IFavorite followedLocation;
					followedLocation=((IFavorite)it.next());
					addSource(followedLocation);
				}
				ExtensionsHelper.getConfigurationProvider().getFavoriteList().addListener(this);
				// The returned disposable is handed to forDisposal, tying the sites subscription
				// to this provider's disposal.
				forDisposal((com.daltedor.common.Disposable)RegisteredSitesTracker.addRegisteredSitesListener(new DocumentsActivitiesSourceProvider.SitesChangedListener(documentsActivitiesSourceProvider)));
			}
			catch(System.Exception e)
			{
				DocumentsActivitiesSourceProvider.Log.log(java.util.logging.Level.SEVERE, "Failed getting followed locations", e);
			}
		}

		public virtual IActivitySource[] getSources()
		{
			IActivitySource[] sources;
			// The array has one slot more than the map; toArray fills the first size() slots with
			// the keys, leaving the last slot free for the placeholder. With three sources the
			// array has length four and index 3 receives the placeholder.
			sources = (IActivitySource[])_sourcesConfigsMap.keySet().toArray(new IActivitySource[_sourcesConfigsMap.size() + 1]);
			sources[_sourcesConfigsMap.size()] = new DocumentsActivitiesSourceProvider.PlaceholderActivitiesSource(null);
			return sources;
		}

		/// <summary>
		/// Collects favorites that are marked as followed and whose site URL resolves to a site
		/// configuration; favorites without a matching configuration are skipped silently.
		/// </summary>
		private java.util.Collection getFollowedLocations()
		{
			java.util.List followedFavoriteLocations;
			followedFavoriteLocations = new java.util.ArrayList();
			java.util.List rootFavoritesList;
			java.util.Iterator it;
			rootFavoritesList=ExtensionsHelper.getConfigurationProvider().getFavoriteList().getFavorites();
			it=rootFavoritesList.iterator();
			while(it.hasNext())
			{
				IFavorite item;
				item=((IFavorite)it.next());
				if(item.isFollow())
				{
					ISiteConfiguration siteConfig;
					siteConfig=SiteHelper.findSiteConfiguration(item.getSiteUrl());
					if(siteConfig!=null)
					{
						followedFavoriteLocations.add(item);
					}
				}
			}
			return(java.util.Collection)followedFavoriteLocations;
		}

		private SingleFavoriteActivitiesSource addSource(IFavorite fav)
		{
			string siteUrl;
			ISiteConfiguration siteConfiguration;
			// Any exception, including a failed cast to ProvisionedFavorite, is swallowed and the
			// method returns null, so callers must treat null as "not added".
			try
			{
				// An empty site URL falls back to the favorite's full URL for the configuration
				// lookup.
				if(!JTextUtil.IsNullOrEmpty(fav.getSiteUrl()))
				{
					siteUrl=fav.getSiteUrl();
				}
				else
				{
					siteUrl=fav.getFullUrl();
				}
				siteConfiguration=SiteHelper.findSiteConfiguration(siteUrl);
				if(siteConfiguration!=null)
				{
					SingleFavoriteActivitiesSource source;
					source=new SingleFavoriteActivitiesSource((ProvisionedFavorite)fav);
					_sourcesConfigsMap.put(source, siteConfiguration);
					return source;
				}
			}
			catch(System.Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// Map removal happens before the event so listeners reading getSources already see the
		/// reduced set; persistent state is reset only after listeners have been notified. With
		/// fireEvent false the sources are dropped without notification.
		/// </summary>
		private void removeSource(bool fireEvent, params SingleFavoriteActivitiesSource[] source)
		{
			foreach(SingleFavoriteActivitiesSource s in source)
			{
				_sourcesConfigsMap.remove(s);
			}
			if(fireEvent)
			{
				fireSourceRemoved(source);
			}
			foreach(SingleFavoriteActivitiesSource s in source)
			{
				s.resetPersistentState();
			}
		}

		/// <summary>
		/// Matches by ProvisionedItem name rather than by object identity, so a new favorite object
		/// with the same name finds the existing source; the first match in key-set order wins.
		/// </summary>
		private SingleFavoriteActivitiesSource findSource(ProvisionedFavorite fav)
		{
			string favName;
			java.util.Iterator it;
			favName=((com.daltedor.settings.ProvisionedItem)fav).getName();
			it=_sourcesConfigsMap.keySet().iterator();
			while(it.hasNext())
			{
				SingleFavoriteActivitiesSource sourceFav;
				sourceFav=((SingleFavoriteActivitiesSource)it.next());
				ProvisionedFavorite sourceProvFav;
				sourceProvFav=sourceFav.getFavorite();
				string sourceFavName;
				sourceFavName=((com.daltedor.settings.ProvisionedItem)sourceProvFav).getName();
				if(sourceFavName.Equals(favName))
				{
					return sourceFav;
				}
			}
			return null;
		}

		/// <summary>
		/// Sources that cannot be resolved are left out; the added event fires once for the whole
		/// batch and not at all when nothing was added.
		/// </summary>
		private void onFavoriteAdded(params IFavorite[] fav)
		{
			java.util.List toAdd;
			toAdd=new java.util.ArrayList();
			foreach(IFavorite f in fav)
			{
				SingleFavoriteActivitiesSource source;
				source=this.addSource(f);
				if(source!=null)
				{
					toAdd.add(source);
				}
			}
			if(toAdd.size()>0)
			{
				this.fireSourceAdded((IActivitySource[])toAdd.toArray(new IActivitySource[toAdd.size()]));
			}
		}

		/// <summary>
		/// Runs in two passes: first it removes sources whose site no longer resolves or whose
		/// authentication differs from the stored configuration, then it adds followed favorites
		/// that have no source by name. For example, a source whose site changed authentication is
		/// removed in the first pass, and because it is still followed and resolvable, the second
		/// pass re-adds it with the new configuration.
		/// </summary>
		private void validateSources()
		{
			try
			{
				java.util.List toRemove;
				toRemove=new java.util.ArrayList();
				SingleFavoriteActivitiesSource[] currentSources;
				// Iterates over a snapshot of the keys, since removeSource changes the map
				// afterwards.
				currentSources=(SingleFavoriteActivitiesSource[])_sourcesConfigsMap.keySet().toArray(new SingleFavoriteActivitiesSource[0]);
				foreach(SingleFavoriteActivitiesSource source in currentSources)
				{
					ProvisionedFavorite fav;
					fav=source.getFavorite();
					ISiteConfiguration siteConfiguration;
					// Uses the same site-URL-then-full-URL fallback as addSource.
					siteConfiguration=SiteHelper.findSiteConfiguration(!JTextUtil.IsNullOrEmpty(fav.getSiteUrl()) ? fav.getSiteUrl() : ((IFavorite)fav).getFullUrl());
					if(siteConfiguration==null)
					{
						toRemove.add(source);
					}
					else
					{
						ISiteConfiguration oldSiteConfig;
						oldSiteConfig=((ISiteConfiguration)_sourcesConfigsMap.get(source));
						if(!this.hasSameAuthentication(siteConfiguration, oldSiteConfig))
						{
							toRemove.add(source);
						}
					}
				}
				if(toRemove.size()>0)
				{
					this.removeSource(true, (SingleFavoriteActivitiesSource[])toRemove.toArray(new SingleFavoriteActivitiesSource[0]));
				}
				java.util.List toAdd;
				toAdd=new java.util.ArrayList();
				java.util.Iterator it;
				it=this.getFollowedLocations().iterator();
				while(it.hasNext())
				{
					IFavorite followedLocation;
					followedLocation=(IFavorite)it.next();
					ProvisionedFavorite fav0;
					fav0=(ProvisionedFavorite)followedLocation;
					SingleFavoriteActivitiesSource source;
					source=this.findSource(fav0);
					if(source==null)
					{
						toAdd.add(fav0);
					}
				}
				if(toAdd.size()>0)
				{
					this.onFavoriteAdded((IFavorite[])toAdd.toArray(new IFavorite[toAdd.size()]));
				}
			}
			catch(System.Exception e)
			{
				DocumentsActivitiesSourceProvider.Log.log(java.util.logging.Level.SEVERE, "validateSources failed", e);
			}
		}

		static DocumentsActivitiesSourceProvider()
		{
			// The logger is named after this class's fully qualified name.
			DocumentsActivitiesSourceProvider.Log=java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<DocumentsActivitiesSourceProvider>.Value.getName());
		}

		public virtual void added(ProvisionedFavoriteFolder parent, IFavorite favorite)
		{
			// Only favorites marked as followed produce a source; others are logged and ignored.
			DocumentsActivitiesSourceProvider.Log.fine(JTextUtil.format("Favorite '{0}' follow='{1}' added.", new object[] {favorite.getTitle(), java.lang.Boolean.valueOf(favorite.isFollow())}));
			if(favorite.isFollow())
			{
				this.onFavoriteAdded(new IFavorite[] {favorite});
			}
		}

		public virtual void added(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child)
		{
		}

		public virtual void modified(ProvisionedFavoriteFolder parent, IFavorite favorite, string changeType)
		{
			DocumentsActivitiesSourceProvider.Log.fine(JTextUtil.format("Favorite '{0}' follow='{1}' modified vy change type {2}.", new object[] {favorite.getTitle(), java.lang.Boolean.valueOf(favorite.isFollow()), changeType}));
			// Every change type except "FollowedModified" is ignored.
			if(!"FollowedModified".Equals(changeType))
			{
				return;
			}
			SingleFavoriteActivitiesSource source;
			source=this.findSource((ProvisionedFavorite)favorite);
			if(source!=null)
			{
				// An existing source is always dropped first; when the favorite is still followed
				// a fresh source is created, which also refreshes its stored site configuration.
				this.removeSource(true, new SingleFavoriteActivitiesSource[] {source});
				if(favorite.isFollow())
				{
					this.onFavoriteAdded(new IFavorite[] {favorite});
					return;
				}
			}
			else if(favorite.isFollow())
			{
				this.onFavoriteAdded(new IFavorite[] {favorite});
				return;
			}
		}

		public virtual void modified(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child, string changeType)
		{
		}

		/// <summary>
		/// Removal does not depend on the follow flag; any source found by name is dropped and
		/// announced.
		/// </summary>
		public virtual void removed(ProvisionedFavoriteFolder parent, IFavorite favorite, bool isLast)
		{
			DocumentsActivitiesSourceProvider.Log.fine(JTextUtil.format("Favorite '{0}' follow='{1}' removed.", new object[] {favorite.getTitle(), java.lang.Boolean.valueOf(favorite.isFollow())}));
			SingleFavoriteActivitiesSource source;
			source=this.findSource((ProvisionedFavorite)favorite);
			if(source!=null)
			{
				this.removeSource(true, new SingleFavoriteActivitiesSource[] {source});
			}
		}

		public virtual void removed(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child, bool isLast)
		{
		}

		public virtual void orderChanged(ProvisionedFavoriteFolder folder)
		{
		}

		public virtual void addListener(SourceProviderEventListener spel)
		{
			// Delegates to the inherited listener registration, casting to the event-listener type
			// the base expects.
			base.addListener((com.daltedor.sharepoint.sidebar.events.IEventListener)spel);
		}

		internal class SitesChangedListener : java.lang.Object, RegisteredSitesListener
		{
			internal DocumentsActivitiesSourceProvider provider;

			internal SitesChangedListener(DocumentsActivitiesSourceProvider dasp)
			{
				provider = dasp;
			}

			/// <summary>
			/// The allowSync flag is not used; every notification triggers a full validateSources
			/// pass on the owning provider.
			/// </summary>
			public virtual void onSitesChnage(bool allowSync)
			{
				provider.validateSources();
			}
		}

		/// <summary>
		/// The last entry returned by getSources; it wraps no favorite, reports no followed
		/// locations, returns null for persisted and fetched activities, and always reports itself
		/// as updated.
		/// </summary>
		internal class PlaceholderActivitiesSource : SingleFavoriteActivitiesSource
		{
			internal PlaceholderActivitiesSource(ProvisionedFavorite favorite)
				: base(favorite)
			{
			}

			protected internal override java.util.Collection getFollowedLocations()
			{
				return new java.util.ArrayList(0);
			}

			protected internal override PersistedDocumentActivity[] getPersistedActivities(java.util.Collection followed)
			{
				return null;
			}

			public override bool isUpdated(RefreshType refreshType)
			{
				return true;
			}

			public override ActivitySourceResult getActivities(FeedGetParams getPrms)
			{
				return null;
			}
		}
	}
}
