/*
 * Builds UserProfileQuery objects that fill a QueryOperator with user profiles taken from the
 * social server cache. One shared provider is created in the static constructor and returned by
 * getInstance. Each factory method checks the cache, and the query or colleagues manager it needs,
 * when the query is created. It then wraps what it found in a nested query class that does the
 * work later, when runQuery is called. A caller passes profiles and an operator to runQuery, and
 * each query hands its results to the operator through addProfile.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social.cache;
using com.daltedor.social;
using com.daltedor.contentlibrary.search;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar.social
{
	public class SocialSiteUserQueryProvider : global::java.lang.Object
	{
		/// <summary>
		/// Set once in the static constructor and not reassigned in this class, so getInstance
		/// returns the same object on every call.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static SocialSiteUserQueryProvider _provider;

		[LineNumberTable(25)]
		public static SocialSiteUserQueryProvider getInstance()
		{
			return _provider;
		}

		[Throws(new string[] { "com.daltedor.sharepoint.sidebar.social.QueryException" })]
		[LineNumberTable(88)]
		public virtual UserProfileQuery createProfileSearchResolver()
		{
			// This is a Search-level resolve without refresh. It goes through
			// createProfileResolver, so it also yields the empty query when no cache is available.
			return createProfileResolver(UserProfilesCache.ProfileResolveLevel.Search, false);
		}

		[LineNumberTable(new byte[] { 159, 135, 66, 137 })]
		private SocialSiteUserQueryProvider()
		{
		}

		[Throws(new string[] { "com.daltedor.sharepoint.sidebar.social.QueryException" })]
		[LineNumberTable(new byte[] { 159, 119, 97, 67, 104, 113, 170, 104 })]
		public virtual UserProfileQuery createProfileResolver(UserProfilesCache.ProfileResolveLevel level, bool refresh)
		{
			// The refresh flag is used twice: it is passed to the cache lookup here and stored in
			// the query that is built below.
			UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache(refresh);
			// When there is no cache or no query manager, the caller gets a query whose runQuery
			// adds nothing, rather than an exception.
			if (socialServerCache == null || socialServerCache.getSite().getQueryManager() == null)
			{
				return new EmptyProfileQuery(this);
			}
			ContentSite site = socialServerCache.getSite();
			// The site and the cache are captured now, so later runQuery calls use these
			// references rather than fetching the cache again.
			return new ProfileResolveQuery(this, site, level, refresh, socialServerCache);
		}

		[LineNumberTable(new byte[] { 159, 137, 98, 11 })]
		static SocialSiteUserQueryProvider()
		{
			_provider = new SocialSiteUserQueryProvider();
		}

		[Throws(new string[] { "com.daltedor.sharepoint.sidebar.social.QueryException" })]
		[LineNumberTable(new byte[] { 159, 134, 129, 67, 103, 113, 140 })]
		public virtual UserProfileQuery createPeopleSearchQuery(bool refresh, ContentQuery query,
			PageArguments pageArgs)
		{
			// Unlike createProfileResolver, this lookup does not pass refresh, and a missing cache
			// or query manager is reported by throwing QueryException.
			UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
			if (socialServerCache == null || socialServerCache.getSite().getQueryManager() == null)
			{
				throw new QueryException();
			}
			return new PeopleSearchQuery(this, socialServerCache, query, pageArgs, refresh);
		}

		[Throws(new string[] { "com.daltedor.sharepoint.sidebar.social.QueryException" })]
		[LineNumberTable(new byte[] { 159, 129, 65, 67, 103, 108, 140 })]
		public virtual UserProfileQuery createGetColleaguesQuery(bool refresh, long interval)
		{
			UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
			// Only the colleagues manager must exist here; the query manager is not checked.
			if (socialServerCache == null || socialServerCache.getColleaguesManager() == null)
			{
				throw new QueryException();
			}
			return new ColleaguesQuery(this, socialServerCache, refresh, interval);
		}

		[Throws(new string[] { "com.daltedor.sharepoint.sidebar.social.QueryException" })]
		[LineNumberTable(65)]
		public virtual UserProfileQuery createProfileCacheResolver(UserProfilesCache.ProfileResolveLevel level)
		{
			// There is no cache check here because ProfileCacheQuery looks the cache up each time
			// it runs.
			return new ProfileCacheQuery(this, level);
		}

		[EnclosingMethod(null, "createPeopleSearchQuery", "(ZLcom.daltedor.contentlibrary.search.ContentQuery;Lcom.daltedor.social.PageArguments;)Lcom.daltedor.sharepoint.sidebar.social.UserProfileQuery;")]
		internal class PeopleSearchQuery : java.lang.Object, UserProfileQuery
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SocialSiteUserQueryProvider provider;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private UserProfilesCache cache;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private ContentQuery query;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private PageArguments pageArgs;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private bool refresh;

			[LineNumberTable(new byte[] { 159, 142, 97, 68, 255, 6, 101 })]
			internal PeopleSearchQuery(SocialSiteUserQueryProvider ssuqp, UserProfilesCache upc, ContentQuery cq, PageArguments pa, bool b)
			{
				this.provider = ssuqp;
				cache = upc;
				query = cq;
				pageArgs = pa;
				refresh = b;
			}
			
			[LineNumberTable(new byte[] { 159, 132, 66, 127, 15, 116, 9, 233, 69, 123, 115 })]
			public virtual void runQuery(UserProfile2[] profiles, QueryOperator @operator)
			{
				UserProfile[] array2;
				// Results come from a people search on the captured cache's site, driven by the
				// stored query and paging arguments.
				UserProfile[] array = (array2 = cache.getSite().getQueryManager().peopleSearch(query, pageArgs));
				int count = array.Length;
				for (int i = 0; i < count; i++)
				{
					UserProfile userProfile = array2[i];
					// Each hit is stored in the cache at Search level. The operator receives the
					// profile the cache returns, not the raw search result.
					UserProfile2 userProfile2 = cache.addUserProfile(userProfile, UserProfilesCache.ProfileResolveLevel.Search);
					@operator.addProfile(userProfile2);
				}
				// Colleagues are force-refreshed only if this query was created with refresh and
				// the AUTO_REFRESH_COLLEAGUES switch is on. The refresh happens after every search
				// hit has been added.
				if (refresh && BrandingProvider.AUTO_REFRESH_COLLEAGUES.isTrue())
				{
					cache.getColleaguesManager().getColleagues(true);
				}
			}
		}

		[EnclosingMethod(null, "createGetColleaguesQuery", "(ZJ)Lcom.daltedor.sharepoint.sidebar.social.UserProfileQuery;")]
		internal class ColleaguesQuery : java.lang.Object, UserProfileQuery
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SocialSiteUserQueryProvider provider;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private UserProfilesCache cache;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private bool refresh;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private long interval;

			[LineNumberTable(new byte[] { 159, 142, 97, 67, 254, 119 })]
			internal ColleaguesQuery(SocialSiteUserQueryProvider ssuqp, UserProfilesCache upc, bool b, long l)
			{
				this.provider = ssuqp;
				cache = upc;
				refresh = b;
				interval = l;
			}

			[LineNumberTable(new byte[] { 159, 128, 130, 127, 10, 40, 137 })]
			public virtual void runQuery(UserProfile2[] profiles, QueryOperator @operator)
			{
				UserProperties[] array2;
				// refresh and interval are passed unchanged to the colleagues manager, and every
				// entry it returns goes to the operator in order.
				UserProperties[] array = (array2 = cache.getColleaguesManager().getColleagues(refresh, interval));
				int count = array.Length;
				for (int i = 0; i < count; i++)
				{
					UserProperties userProperties = array2[i];
					@operator.addProfile(userProperties);
				}
			}
		}

		[EnclosingMethod(null, "createProfileCacheResolver", "(Lcom.daltedor.sharepoint.sidebar.social.cache.UserProfilesCache$ProfileResolveLevel;)Lcom.daltedor.sharepoint.sidebar.social.UserProfileQuery;")]
		internal class ProfileCacheQuery : java.lang.Object, UserProfileQuery
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SocialSiteUserQueryProvider provider;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private UserProfilesCache.ProfileResolveLevel level;

			[LineNumberTable(new byte[] { 159, 142, 98, 239, 160, 64 })]
			internal ProfileCacheQuery(SocialSiteUserQueryProvider ssuqp, UserProfilesCache.ProfileResolveLevel upcprl)
			{
				provider = ssuqp;
				level = upcprl;
			}

			[LineNumberTable(new byte[] { 159, 126, 162, 103, 100, 98, 114, 100, 144, 216, 150, 101, 233, 53, 236, 77 })]
			public virtual void runQuery(UserProfile2[] profiles, QueryOperator @operator)
			{
				// The cache is fetched when the query runs, not when it was created. If no cache
				// is available, the operator receives nothing.
				UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
				if (socialServerCache == null)
				{
					return;
				}
				UserProfile2[] array2;
				UserProfile2[] array = (array2 = profiles);
				int count = array.Length;
				for (int i = 0; i < count; i++)
				{
					UserProfile2 userProfile = array2[i];
					UserProfile2 userProfile2 = null;
					// Profiles that belong to the cache's site are looked up by account name and
					// all others by email, both at the level fixed at creation.
					if (UserProfileHelper.fromSite(socialServerCache.getSite(), userProfile))
					{
						userProfile2 = socialServerCache.getByName(userProfile.getAccountName(), level);
					}
					else
					{
						userProfile2 = socialServerCache.getByEmail(userProfile.getEMail(), level);
					}
					// Profiles the cache cannot find are skipped, so the operator may receive
					// fewer profiles than were passed in.
					if (userProfile2 != null)
					{
						@operator.addProfile(userProfile2);
					}
				}
			}
		}

		[EnclosingMethod(null, "createProfileResolver", "(Lcom.daltedor.sharepoint.sidebar.social.cache.UserProfilesCache$ProfileResolveLevel;Z)Lcom.daltedor.sharepoint.sidebar.social.UserProfileQuery;")]
		internal class EmptyProfileQuery : java.lang.Object, UserProfileQuery
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SocialSiteUserQueryProvider provider;

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 94 })]
			internal EmptyProfileQuery(SocialSiteUserQueryProvider ssuqp)
			{
				provider = ssuqp;
			}

			/// <summary>
			/// This query is returned when no usable cache exists, and running it leaves the
			/// operator untouched.
			/// </summary>
			[LineNumberTable(96)]
			public virtual void runQuery(UserProfile2[] profiles, QueryOperator @operator)
			{
			}
		}

		[EnclosingMethod(null, "createProfileResolver", "(Lcom.daltedor.sharepoint.sidebar.social.cache.UserProfilesCache$ProfileResolveLevel;Z)Lcom.daltedor.sharepoint.sidebar.social.UserProfileQuery;")]
		internal class
			ProfileResolveQuery : java.lang.Object, UserProfileQuery
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SocialSiteUserQueryProvider provider;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private ContentSite site;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private UserProfilesCache.ProfileResolveLevel level;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private bool refresh;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private UserProfilesCache cache;

			[LineNumberTable(new byte[] { 159, 142, 97, 68, 255, 6, 160, 98 })]
			internal ProfileResolveQuery(SocialSiteUserQueryProvider ssuqp, ContentSite cs, UserProfilesCache.ProfileResolveLevel upcprl, bool b, UserProfilesCache upc)
			{
				this.provider = ssuqp;
				site = cs;
				level = upcprl;
				refresh = b;
				cache = upc;
			}

			[LineNumberTable(new byte[] { 159, 117, 98, 110, 110, 113, 112, 113, 111, 239, 60, 236, 70, 116, 148, 110, 118, 159, 1, 158, 110, 122, 41, 138 })]
			public virtual void runQuery(UserProfile2[] profiles, QueryOperator @operator)
			{
				global::java.util.ArrayList accountNameList = new global::java.util.ArrayList(profiles.Length);
				global::java.util.ArrayList emailList = new global::java.util.ArrayList(profiles.Length);
				UserProfile2[] array2;
				UserProfile2[] array = (array2 = profiles);
				int count = array.Length;
				for (int i = 0; i < count; i++)
				{
					UserProfile2 userProfile = array2[i];
					// Site profiles are resolved by account name and other profiles only by a
					// non-empty email, so an outside profile with no email is dropped. For
					// example, one site profile, one outside profile with an email and one outside
					// profile without an email give one account name and one email.
					if (UserProfileHelper.fromSite(site, userProfile))
					{
						accountNameList.add(userProfile.getAccountName());
					}
					else if (!JTextUtil.IsNullOrEmpty(userProfile.getEMail()))
					{
						emailList.add(userProfile.getEMail());
					}
				}
				// Passing a zero-length typed array to toArray yields string arrays sized to the
				// lists, and they are empty when no profile qualified.
				string[] accountNames = (string[])(object)accountNameList.toArray(new string[0]);
				string[] emails = (string[])(object)emailList.toArray(new string[0]);
				global::java.util.Collection collection;
				// Full always takes the full path. Status takes it only when refreshing; every
				// other case uses the lighter search resolve. For example, Status with refresh
				// false goes to searchResolve.
				if (level == UserProfilesCache.ProfileResolveLevel.Full || (level == UserProfilesCache.ProfileResolveLevel.Status && refresh))
				{
					collection = cache.fullResolve(accountNames, emails, level, refresh);
				}
				else
				{
					collection = cache.searchResolve(accountNames, emails, level, refresh);
				}
				// Everything the cache resolves is forwarded, so the order and count follow the
				// returned collection, not the input array.
				global::java.util.Iterator iterator = collection.iterator();
				while (iterator.hasNext())
				{
					UserProfile2 @object = (UserProfile2)(object)iterator.next();
					@operator.addProfile(@object);
				}
			}
		}
	}
}
