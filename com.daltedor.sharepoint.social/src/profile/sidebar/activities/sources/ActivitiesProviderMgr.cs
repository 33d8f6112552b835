/*
 * Fans each request out to a list of activity providers built for one type, then either merges
 * their results or takes the first answer that decides. Most public methods first call
 * initFromSocialServer, which looks up the social site through a job that writes into a
 * one-element array. It then initialises every provider with that site and the logged-in user's
 * profile. A provider that throws is logged and skipped, so it cannot stop the others. Feed paging
 * state is a map from provider key to PageArguments, passed in and returned on each call.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using java.util.logging;

#pragma warning disable 1591

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	public partial class ActivitiesProviderMgr : Object
	{
		internal partial class SocialSiteJob : com.daltedor.common.SecondJob
		{
			internal ActivitiesProviderMgr outer;

			/// <summary>
			/// Array owned by the caller; the job writes the site into slot 0 so
			/// initFromSocialServer can read it after execJob returns.
			/// </summary>
			private com.daltedor.contentlibrary.ContentSite[] socialSite;

			/// <summary>Looks up the social site into the one-element array.</summary>
			internal SocialSiteJob(ActivitiesProviderMgr outer, bool noThrow, com.daltedor.contentlibrary.ContentSite[] socialSite) : base(noThrow)
			{
				this.outer = outer;
				this.socialSite = socialSite;
			}

			/// <summary>
			/// Writes whatever getSocialSite returns, null included, into slot 0; the caller treats
			/// a null slot as having no site.
			/// </summary>
			protected internal override void run()
			{
				socialSite[0] = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialSite();
			}
		}

		private sealed class LoggerCallerId : CallerID
		{
			internal LoggerCallerId()
			{
			}
		}

		/// <summary>
		/// One logger for all instances, named after this class and created in the static
		/// constructor with the caller id from getCallerId.
		/// </summary>
		private static Logger Log;

		/// <summary>
		/// Providers in creation order; the first-match methods (createFeedItemView,
		/// isActivityTypeInFilter) depend on this order.
		/// </summary>
		internal List _providers;

		/// <summary>
		/// Set only after a pass in which the site was found; hasNextPageInFeed also checks it and
		/// reports no more pages while it is false.
		/// </summary>
		internal bool _initFromSocialServer;

		private static CallerID callerId;

		/// <summary>
		/// Runs once per instance. If the site lookup yields null it returns without setting the
		/// flag, so the next caller retries the lookup. Every provider receives the same property
		/// bag holding the site and the profile.
		/// </summary>
		private void initFromSocialServer()
		{
			if (_initFromSocialServer)
			{
				return;
			}

			com.daltedor.contentlibrary.ContentSite[] siteHolder = new com.daltedor.contentlibrary.ContentSite[1];
			com.daltedor.common.JUIUtil.execJob(new ActivitiesProviderMgr.SocialSiteJob(this, true, siteHolder));
			if (siteHolder[0] == null)
			{
				return;
			}

			com.daltedor.contentlibrary.UserProfile2 profileByUserName = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getProfileByUserName(null, false);
			com.daltedor.utils.IProperties p = new com.daltedor.utils.PropertyBag().setProperty("SOCIAL_SERVER_SITE", siteHolder[0]).setProperty("LOGGED_IN_USER_PROFILE", profileByUserName);
			Iterator enumerator = _providers.iterator();
			while (enumerator.hasNext())
			{
				Obvaro.SDK.Social.Internal.IActivitiesProvider activitiesProvider = (Obvaro.SDK.Social.Internal.IActivitiesProvider)enumerator.next();
				try
				{
					activitiesProvider.init(p);
				}
				catch (Exception t) when (t is Exception)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
					Log.log(Level.SEVERE, "ActivitiesProviderManager failed to init", ex);
				}
			}

			// Set even if some providers threw in init, so a failed provider is not initialised
			// again.
			_initFromSocialServer = true;
		}

		static ActivitiesProviderMgr()
		{
			Log = Logger.getLogger(ClassLiteral<ActivitiesProviderMgr>.Value.getName(), getCallerId());
		}

		public ActivitiesProviderMgr(string type)
		{
			_initFromSocialServer = false;
			// The providers come from ExtensionsHelper for the given type; this constructor does
			// not initialise them.
			_providers = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.createActivitiesProviders(type);
		}

		/// <summary>
		/// Does nothing with initProps; providers are initialised lazily on first use instead.
		/// </summary>
		public virtual void init(com.daltedor.utils.IProperties initProps)
		{
		}

		/// <summary>
		/// Returns the first non-null view in provider order, or null if there is none. For
		/// providers A (returns null), B (returns a view) and C, B's view is returned and C is
		/// never asked. A provider that throws is logged and the next one is tried.
		/// </summary>
		public virtual Obvaro.SDK.Social.Internal.IFeedItemView createFeedItemView(com.daltedor.contentlibrary.feed.IFeedItem item)
		{
			initFromSocialServer();
			Obvaro.SDK.Social.Internal.IFeedItemView result = null;
			Iterator enumerator = _providers.iterator();
			while (enumerator.hasNext())
			{
				Obvaro.SDK.Social.Internal.IActivitiesProvider activitiesProvider = (Obvaro.SDK.Social.Internal.IActivitiesProvider)enumerator.next();
				try
				{
					result = activitiesProvider.createFeedItemView(item);
					if (result != null)
					{
						break;
					}
				}
				catch (Exception t) when (t is Exception)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
					Log.log(Level.SEVERE, "ActivitiesProviderManager failed to createParamsForActivityType", ex);
				}
			}

			return result;
		}

		/// <summary>
		/// Queries only the providers whose PROV_PERSIST setting matches persistProviders. True
		/// selects persistent providers and false selects the rest. Items are tagged with
		/// getPrms.props and appended in provider order. The result carries the items, the UI error
		/// messages and a next-page map keyed by provider key.
		/// </summary>
		public virtual ActivitySourceResult getActivityFeed(Obvaro.SDK.Social.Internal.FeedGetParams getPrms, Map pageDescriptor, string accountName, bool persistProviders)
		{
			int persist = persistProviders ? 1 : 0;
			initFromSocialServer();
			Obvaro.SDK.WrappedList wrappedList = new Obvaro.SDK.WrappedList();
			ArrayList arrayList = new ArrayList();
			HashMap hashMap = new HashMap();
			Iterator enumerator = _providers.iterator();
			while (enumerator.hasNext())
			{
				Obvaro.SDK.Social.Internal.IActivitiesProvider activitiesProvider = (Obvaro.SDK.Social.Internal.IActivitiesProvider)enumerator.next();
				try
				{
					// Both sides are reduced to 1 or 0 so the boolean flags can be compared
					// directly.
					if ((activitiesProvider.getConfigurationProperties().isTrue("PROV_PERSIST") ? 1 : 0) != persist)
					{
						continue;
					}

					com.daltedor.common.JContentLibraryUtils.throwsContentLibraryException();
					com.daltedor.social.PageArguments pageArguments = null;
					// A provider without an entry in pageDescriptor, or any provider when the map
					// is null, receives null page arguments.
					if (pageDescriptor != null && pageDescriptor.containsKey(activitiesProvider.getProviderKey()))
					{
						pageArguments = (com.daltedor.social.PageArguments)pageDescriptor.get(activitiesProvider.getProviderKey());
					}

					Obvaro.SDK.Social.Internal.ActivityProviderResult activityProviderResult = activitiesProvider.getActivityFeed(getPrms, pageArguments, accountName);
					if (activityProviderResult != null)
					{
						Obvaro.SDK.IWrappedList items = activityProviderResult.getItems();
						if (items != null)
						{
							List javaItems = items.GetJavaWrappedList();
							Iterator enumerator2 = javaItems.iterator();
							while (enumerator2.hasNext())
							{
								com.daltedor.contentlibrary.feed.IFeedItem val = (com.daltedor.contentlibrary.feed.IFeedItem)enumerator2.next();
								val.setPropertyValue("PARAMS_FROM_FEEDGETPARAMS", getPrms.props);
							}

							((Obvaro.SDK.IWrappedList)wrappedList).GetJavaWrappedList().addAll(javaItems);
						}

						// Recorded whenever the provider returned a result, even if it had no
						// items. A provider that returned null gets no key in the next-page map.
						hashMap.put(activitiesProvider.getProviderKey(), activityProviderResult.getNextPage());
					}
				}
				catch (com.daltedor.contentlibrary.UIFormattedException t) when (t is com.daltedor.contentlibrary.UIFormattedException)
				{
					// UIFormattedException is caught before the general handler, so its message
					// goes back to the caller in the result rather than only into the log.
					com.daltedor.contentlibrary.UIFormattedException formattedError = ByteCodeHelper.MapException<com.daltedor.contentlibrary.UIFormattedException>(t, ByteCodeHelper.MapFlags.NoRemapping);
					arrayList.add(formattedError.Message);
				}
				catch (Exception t) when (t is Exception)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
					Log.log(Level.SEVERE, "ActivitiesProviderManager failed to getActivityFeed", ex);
				}
			}

			return new ActivitySourceResult(wrappedList, (string[])arrayList.toArray(new string[0]), hashMap);
		}

		/// <summary>
		/// Returns false if the map is null or init has not yet succeeded; otherwise checks each
		/// provider's entry in turn.
		/// </summary>
		public virtual bool hasNextPageInFeed(Map pageDescriptor)
		{
			if (!_initFromSocialServer)
			{
				return false;
			}

			if (pageDescriptor == null)
			{
				return false;
			}

			Iterator enumerator = _providers.iterator();
			while (enumerator.hasNext())
			{
				Obvaro.SDK.Social.Internal.IActivitiesProvider activitiesProvider = (Obvaro.SDK.Social.Internal.IActivitiesProvider)enumerator.next();
				com.daltedor.social.PageArguments pageArguments = (com.daltedor.social.PageArguments)pageDescriptor.get(activitiesProvider.getProviderKey());
				// True as soon as any provider's page arguments carry the ActivityManager.HasMoreData
				// flag.
				if (pageArguments != null && pageArguments.props.isTrue(ActivityManager.HasMoreData))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Concatenates every provider's list in order and keeps duplicates. Null lists and
		/// throwing providers add nothing.
		/// </summary>
		public virtual Obvaro.SDK.IWrappedList getSupportedActivityTypes()
		{
			initFromSocialServer();
			Obvaro.SDK.WrappedList wrappedList = new Obvaro.SDK.WrappedList();
			Iterator enumerator = _providers.iterator();
			while (enumerator.hasNext())
			{
				Obvaro.SDK.Social.Internal.IActivitiesProvider activitiesProvider = (Obvaro.SDK.Social.Internal.IActivitiesProvider)enumerator.next();
				try
				{
					Obvaro.SDK.IWrappedList supportedActivityTypes = activitiesProvider.getSupportedActivityTypes();
					if (supportedActivityTypes != null)
					{
						((Obvaro.SDK.IWrappedList)wrappedList).GetJavaWrappedList().addAll(supportedActivityTypes.GetJavaWrappedList());
					}
				}
				catch (Exception t) when (t is Exception)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
					Log.log(Level.SEVERE, "ActivitiesProviderManager failed to createParamsForActivityType", ex);
				}
			}

			return wrappedList;
		}

		/// <summary>
		/// The first provider whose answer is not None decides. If every provider answers None or
		/// throws, None is returned, because an earlier non-None answer would already have ended
		/// the loop.
		/// </summary>
		public virtual Obvaro.SDK.Social.Internal.Boolean3 isActivityTypeInFilter(Obvaro.SDK.Social.Internal.IFeedItemView feedItemView, Obvaro.SDK.IWrappedMap _activityStates)
		{
			initFromSocialServer();
			Obvaro.SDK.Social.Internal.Boolean3 boolean = Obvaro.SDK.Social.Internal.Boolean3.None;
			Iterator enumerator = _providers.iterator();
			while (enumerator.hasNext())
			{
				Obvaro.SDK.Social.Internal.IActivitiesProvider activitiesProvider = (Obvaro.SDK.Social.Internal.IActivitiesProvider)enumerator.next();
				try
				{
					boolean = activitiesProvider.isActivityTypeInFilter(feedItemView, _activityStates);
					if (boolean != Obvaro.SDK.Social.Internal.Boolean3.None)
					{
						break;
					}
				}
				catch (Exception t) when (t is Exception)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
					Log.log(Level.SEVERE, "ActivitiesProviderManager failed inside isActivityTypeInFilter", ex);
				}
			}

			return boolean;
		}

		/// <summary>
		/// Only providers that also implement IStatusMessageProvider take part, each in turn on the
		/// same feedItems list.
		/// </summary>
		public virtual void addStatusMessagesAsText(Obvaro.SDK.IWrappedList feedItems)
		{
			initFromSocialServer();
			Iterator enumerator = _providers.iterator();
			while (enumerator.hasNext())
			{
				Obvaro.SDK.Social.Internal.IActivitiesProvider activitiesProvider = (Obvaro.SDK.Social.Internal.IActivitiesProvider)enumerator.next();
				try
				{
					if (activitiesProvider is Obvaro.SDK.Social.Internal.IStatusMessageProvider)
					{
						Obvaro.SDK.Social.Internal.IStatusMessageProvider statusMessagesProvider = (Obvaro.SDK.Social.Internal.IStatusMessageProvider)activitiesProvider;
						statusMessagesProvider.addStatusMessagesAsText(feedItems);
					}
				}
				catch (Exception t) when (t is Exception)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
					Log.log(Level.SEVERE, "ActivitiesProviderManager failed to getLatestStatusMessage", ex);
				}
			}
		}

		/// <summary>
		/// Builds the result from o1's keys only, each mapped to PageArguments.max of the o1 and o2
		/// values. With o1 = {A, B} and o2 = {A, C}, the result has A and B, and C is dropped. For
		/// B, o2 supplies null to max.
		/// </summary>
		public virtual object getMaxNextPageDescriptor(object o1, object o2)
		{
			Map dictionary = (Map)o1;
			Map dictionary2 = (Map)o2;
			HashMap hashMap = new HashMap();
			Iterator enumerator = dictionary.keySet().iterator();
			while (enumerator.hasNext())
			{
				string text = (string)enumerator.next();
				hashMap.put(text, com.daltedor.social.PageArguments.max((com.daltedor.social.PageArguments)dictionary.get(text), (com.daltedor.social.PageArguments)dictionary2.get(text)));
			}

			return hashMap;
		}

		/// <summary>
		/// Creates the id on first call and reuses it afterwards. The static constructor's call to
		/// getLogger is what first triggers it.
		/// </summary>
		internal static CallerID getCallerId()
		{
			if (callerId == null)
			{
				callerId = new LoggerCallerId();
			}

			return callerId;
		}
	}
}
