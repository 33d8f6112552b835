/*
 * Keeps a live list of site configurations together with two derived entries, an offline entry and
 * a personal-site entry, and keeps them consistent as sites are added, removed, updated, synced
 * out or reordered. Most mutating methods hold the instance lock, and most of them end by calling
 * resetOffline so that the offline entry follows whether any non-removed site is left. The static
 * lookups match a URL against a list of configurations. findSiteConfiguration first looks for
 * configurations whose URL is a prefix of the given URL, then falls back to configurations below
 * the top-level site. Among matches it prefers a prioritized entry, then a resolved exact match,
 * then the shortest leftover path. Sorting follows an id-order list, and the comparator appends
 * unknown ids to that list as it meets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	[global::IKVM.Attributes.SourceFile("SitesConfiguration.java")]
	public class SitesConfiguration : global::System.Object
	{
		/// <summary>
		/// Accepts a configuration whose unique identifier equals the id given at construction;
		/// getSiteConfigurationByID hands it to JColl.find.
		/// </summary>
		private class SiteIdPredicate : global::System.Object, Predicate
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private string _uniqueId;

			[global::IKVM.Attributes.LineNumberTable(125)]
			public virtual bool evaluate(ISiteConfiguration item)
			{
				// Java string equality, so the id match is exact and case-sensitive.
				return java.lang.String.instancehelper_equals(item.getUniqueIdentifier(), (object)_uniqueId);
			}

			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 142, 98, 232, 
				160, 122
			})]
			internal SiteIdPredicate(string uniqueId)
			{
				_uniqueId = uniqueId;
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(1)]
			public virtual bool evaluate(object obj)
			{
				// The untyped overload casts and forwards so the Predicate interface can call it;
				// an item that is not an ISiteConfiguration throws InvalidCastException here.
				return evaluate((ISiteConfiguration)obj);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(123)]
		public static ISiteConfiguration getSiteConfigurationByID(string id)
		{
			// Searches the list returned by SiteHelper.getSitesConfigurationList, not any
			// instance's _sites, so no SitesConfiguration object is needed.
			return (ISiteConfiguration)com.daltedor.common.collections.JColl.find((java.lang.Iterable)SiteHelper.getSitesConfigurationList(), (Predicate)new SiteIdPredicate(id));
		}
		
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;Z)Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;")]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 110, 161, 67, 113, 131, 105, 99, 
			103, 122, 106, 107, 107, 111, 106, 132, 
			108, 115, 132, 107, 115, 105, 228, 49, 
			236, 84
		})]
		public static ISiteConfiguration findSiteConfiguration(string siteURL, java.util.List configList, bool findChild)
		{
			// A null or empty URL or list returns null before any decoding.
			if (com.daltedor.common.JTextUtil.IsNullOrEmpty(siteURL) || com.daltedor.common.collections.JColl.isNullOrEmpty((java.util.Collection)configList))
			{
				return null;
			}
			
			// The caller's URL is decoded once; stored site URLs are compared as they are stored.
			siteURL = com.daltedor.common.JFileUtil.decodeUrl(siteURL);
			ISiteConfiguration siteConfiguration = null;
			// Starting at int.MaxValue makes the first matching candidate become the provisional
			// result.
			int shortestPathLength = int.MaxValue;
			java.util.Iterator iterator = configList.iterator();
			while (iterator.hasNext())
			{
				ISiteConfiguration siteConfiguration2 = (ISiteConfiguration)iterator.next();
				string siteUrl = siteConfiguration2.getSiteUrl();
				// With findChild true, siteURL is the parent and the configuration URL must lie
				// under it; with findChild false, the configuration URL is the parent and siteURL
				// must lie under it.
				string parentSiteUrl = findChild ? siteURL : siteUrl;
				string subSiteUrl = findChild ? siteUrl : siteURL;
				if (!com.daltedor.common.JFileUtil.urlStartsWith(subSiteUrl, parentSiteUrl))
				{
					continue;
				}
				// A prioritized match ends the search at once, even if a closer match comes later,
				// so list order decides among prioritized entries.
				if (siteConfiguration2.isPrioritized())
				{
					return siteConfiguration2;
				}
				string subSitePath = com.daltedor.common.JFileUtil.getSubSitePath(parentSiteUrl, subSiteUrl);
				// An empty leftover path means both URLs name the same site; that match wins
				// outright only if the configuration, cast to IAuthentication, is resolved.
				if (com.daltedor.common.JTextUtil.IsNullOrEmpty(subSitePath) && ((IAuthentication)siteConfiguration2).isResolved())
				{
					return siteConfiguration2;
				}
				// A shorter leftover path always replaces the held candidate. At equal length, the
				// new candidate replaces it only while the held one is unresolved. Example: with
				// paths of length 4 and then 2, the second wins; a third candidate of length 2
				// replaces it only if the second is unresolved.
				if (shortestPathLength > java.lang.String.instancehelper_length(subSitePath) || (shortestPathLength == java.lang.String.instancehelper_length(subSitePath) && !((IAuthentication)siteConfiguration).isResolved()))
				{
					shortestPathLength = java.lang.String.instancehelper_length(subSitePath);
					siteConfiguration = siteConfiguration2;
				}
			}
			// Null when no configuration is in the required prefix relation with siteURL.
			return siteConfiguration;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 87, 98, 148
		})]
		public virtual void removeHiddenConfigurations()
		{
			// Filters _sites with VisibleSitePredicate, which accepts only configurations that are
			// not hidden; this call takes no lock and does not refresh the offline entry.
			com.daltedor.common.collections.JColl.filter((java.lang.Iterable)_sites, (Predicate)new VisibleSitePredicate());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 129, 161, 67, 103, 107
		})]
		public virtual void resetSpecialSites(string socialServer, bool withMySite)
		{
			// The offline entry is refreshed but kept if it already exists, while the
			// personal-site entry is always discarded and possibly recreated.
			resetOffline();
			resetMySite(socialServer, withMySite);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(226)]
		public virtual bool siteExists(ISiteConfiguration config)
		{
			// Membership uses the list's contains, so it depends on the configurations' equals.
			return _sites.contains(config);
		}
		
		[global::IKVM.Attributes.LineNumberTable(173)]
		public virtual ISiteConfiguration getMySiteConfig()
		{
			// Null until resetSpecialSites or setSocialServer creates an entry, and null again
			// after a reset with withMySite false or no social server.
			return _mySite;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[global::IKVM.Attributes.Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 95, 98, 245, 
			70
		})]
		public virtual void sortSites(java.util.List siteOrder)
		{
			// Java's Collections.sort is stable, and the comparator may append ids to siteOrder,
			// so the caller's list can grow. Example: with order ["b","a"] and sites a, b, c, id c
			// is appended at index 2 and the result is b, a, c.
			java.util.Collections.sort(_sites, (java.util.Comparator)new SiteOrderComparator(siteOrder));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 131, 129, 67, 110, 105, 46, 182, 
			105
		})]
		public virtual void setSocialServer(string socialServer, bool withMySite)
		{
			// The entries to drop for the new server are computed from the current list before the
			// lock is taken; only the removeAll runs under the instance lock.
			java.util.List list = SyncHelper.syncOut(_sites, socialServer);
			lock (this)
			{
				_sites.removeAll((java.util.Collection)list);
			}
			// Runs after the removal so the offline entry reflects the reduced list.
			resetSpecialSites(socialServer, withMySite);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(288)]
		public virtual bool isMySiteDisplayed()
		{
			// The personal-site entry counts as shown on its own only when it exists and no
			// non-removed listed site has the same decoded URL and username.
			if (getMySiteConfig() != null && !containsSiteWithSameUrlAndUser(getMySiteConfig()))
			{
				return true;
			}
			return false;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 90, 130, 127, 6, 111, 110, 103, 
			131
		})]
		public virtual bool addSiteConfiguration(ISiteConfiguration config)
		{
			Log.fine(new java.lang.StringBuilder().append("addSiteConfiguration ").append(java.lang.Object.instancehelper_toString((object)config)).toString());
			// An entry equal to one already listed is rejected with false, and the offline entry
			// is left alone.
			if (!_sites.contains(config))
			{
				bool added = _sites.add(config);
				// Adding the first non-removed site is what creates the offline entry.
				resetOffline();
				return added;
			}
			return false;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 84, 66, 105, 122, 114, 99, 105, 
			112, 105, 110, 103, 159, 0, 103, 190, 
			99, 183
		})]
		public virtual bool removeSiteConfiguration(string uniqueId)
		{
			try
			{
				// The entry is looked up by unique id; -1 means absent and yields null below.
				int siteIndex = getSiteIndex(uniqueId);
				ISiteConfiguration siteConfiguration = ((siteIndex != -1) ? ((ISiteConfiguration)_sites.get(siteIndex)) : null);
				// A missing or hidden configuration returns false; hidden entries cannot be
				// removed through this method.
				if (siteConfiguration != null && !siteConfiguration.isHidden())
				{
					int removed = 0;
					// An entry without a sync origin is deleted from the list. A synced entry
					// stays in the list, marked removed, and resetOffline and
					// containsSiteWithSameUrlAndUser then treat it as absent.
					if (siteConfiguration.getSyncOrigin() == null)
					{
						removed = (_sites.remove(siteConfiguration) ? 1 : 0);
					}
					else if (!siteConfiguration.isRemoved())
					{
						removed = (siteConfiguration.isRemoved() ? 0 : 1);
						siteConfiguration.remove();
						Log.fine(JTextUtil.format("removeSiteConfiguration for '{0}'.", new object[]
						{
							siteConfiguration
						}));
					}
					// Removing or marking the last live site clears the offline entry.
					resetOffline();
					return removed != 0;
				}
			}
			catch (global::System.Exception ex)
			{
				// Any exception is logged and turned into a false result.
				Log.log(java.util.logging.Level.SEVERE, "ERROR_UPDATING_CONFIGURATION", ex);
			}
			return false;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 78, 66, 110, 122, 109, 100, 127, 
			0, 163, 111, 104, 100, 104, 159, 0
		})]
		public virtual bool updateSiteConfiguration(ISiteConfiguration config)
		{
			// The entry to replace is found by the incoming configuration's unique id, not by
			// equality.
			int siteIndex = getSiteIndex(config.getUniqueIdentifier());
			ISiteConfiguration siteConfiguration = ((siteIndex != -1) ? ((ISiteConfiguration)_sites.get(siteIndex)) : null);
			// Nothing changes when no entry has that id or the new object equals the current one;
			// only the missing case is logged.
			if (siteConfiguration == null || java.lang.Object.instancehelper_equals((object)siteConfiguration, (object)config))
			{
				if (siteConfiguration == null)
				{
					Log.info(JTextUtil.format("updateSiteConfiguration failed to locate '{0}'.", new object[]
					{
						config
					}));
				}
				return false;
			}
			// Replaced in place, so the site keeps its position in the sort order.
			_sites.set(siteIndex, config);
			// The incoming configuration's sync origin is marked dirty; the replaced object's
			// origin is not touched, and the offline entry is not refreshed.
			SyncOrigin syncOrigin = config.getSyncOrigin();
			if (syncOrigin != null)
			{
				syncOrigin.setDirty(true);
			}
			Log.fine(JTextUtil.format("updateSiteConfiguration updated '{0}'.", new object[]
			{
				config
			}));
			return true;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[global::IKVM.Attributes.LineNumberTable(275)]
		public virtual ISiteConfiguration[] getSiteConfigurations()
		{
			// Returns a snapshot array taken under the lock; later list changes do not affect it.
			return (ISiteConfiguration[])_sites.toArray((object[])new ISiteConfiguration[_sites.size()]);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 98, 130, 103
		})]
		public virtual ISiteConfiguration getOfflineConfig()
		{
			// Refreshed first, so the result is null exactly when the list has no site not removed.
			resetOffline();
			return _offlineSite;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;)Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 114, 66, 105, 131, 106, 100, 111
		})]
		public static ISiteConfiguration findSiteConfiguration(string siteURL, java.util.List configList)
		{
			if (JTextUtil.IsNullOrEmpty(siteURL))
			{
				return null;
			}
			// Step one looks for configurations that contain siteURL.
			ISiteConfiguration iSiteConfiguration = findSiteConfiguration(siteURL, configList, false);
			if (iSiteConfiguration == null)
			{
				// Step two runs only if step one finds none: it takes siteURL's top-level site and
				// searches for configurations below it. For example, it finds a subsite
				// configuration when no configuration covers siteURL itself.
				iSiteConfiguration = findSiteConfiguration(JWebUtil.getTopLevelSiteURL(siteURL), configList, true);
			}
			return iSiteConfiguration;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 133, 162, 137, 127, 6
		})]
		public SitesConfiguration(java.util.List siteConfigurations)
		{
			// The list is kept by reference and changed by this class, so the caller sees the
			// changes; null becomes a new empty ArrayList. Both derived entries start null.
			_sites = (siteConfigurations != null) ? siteConfigurations : new java.util.ArrayList();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 124, 98, 110, 106, 105, 108
		})]
		private void resetOffline()
		{
			// The offline entry exists only while the list has a site not removed (one removed but kept
			// for the sync is no site of the user's). An existing one is kept rather than recreated.
			int sites = 0;
			// Example: three entries with two marked removed give sites = 1, so the offline entry
			// is kept or created.
			for (int i = 0; i < _sites.size(); i++) sites += ((ISiteConfiguration)_sites.get(i)).isRemoved() ? 0 : 1;
			if (sites == 0)
			{
				_offlineSite = null;
				return;
			}
			if (_offlineSite == null)
			{
				_offlineSite = SiteConfiguration.createOfflineConfiguration();
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 127, 97, 67, 104, 108, 109
		})]
		private void resetMySite(string socialServer, bool withMySite)
		{
			// Cleared first, so with withMySite false or no social server the entry stays null.
			_mySite = null;
			if (withMySite && ConfigurationProviderBase.hasSocialServer(socialServer))
			{
				_mySite = createMySite();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)68)]
		protected internal virtual ISiteConfiguration createMySite()
		{
			// Subclasses can override this to supply a different personal-site entry.
			return UserProfileHelper.createMySiteConfiguration(false);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 72, 66, 101, 127, 0, 3, 179
		})]
		private int getSiteIndex(string uid)
		{
			// Linear scan that returns the first exact id match, or -1 when there is none; callers
			// test for -1 before calling get.
			for (int i = 0; i < _sites.size(); i++)
			{
				if (java.lang.String.instancehelper_equals(((ISiteConfiguration)_sites.get(i)).getUniqueIdentifier(), (object)uid))
				{
					return i;
				}
			}
			return -1;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 122, 98, 100, 195, 159, 7, 98, 
			118, 163, 122, 170, 116, 127, 33, 163, 
			99, 247, 54, 240, 78
		})]
		private bool containsSiteWithSameUrlAndUser(ISiteConfiguration config)
		{
			// A null entry never counts as duplicated.
			if (config == null)
			{
				return false;
			}
			string configUrl;
			try
			{
				// URLs are decoded as UTF-8 on both sides, so a percent-encoded form and its plain
				// form compare equal; a failure here makes the answer false.
				configUrl = java.net.URLDecoder.decode(config.getSiteUrl(), "UTF-8");
			}
			catch (java.io.UnsupportedEncodingException ex)
			{
				Log.log(java.util.logging.Level.SEVERE, "Failed decoding the config url", ex);
				return false;
			}
			// Iterates a locked snapshot, so the scan itself runs without the lock.
			ISiteConfiguration[] array = getSiteConfigurations();
			foreach (ISiteConfiguration iSiteConfiguration in array)
			{
				try
				{
					string siteUrl = java.net.URLDecoder.decode(iSiteConfiguration.getSiteUrl(), "UTF-8");
					// Entries marked removed are ignored; the URL and the username must both match
					// exactly.
					if (!iSiteConfiguration.isRemoved() && java.lang.String.instancehelper_equals(siteUrl, (object)configUrl) && java.lang.String.instancehelper_equals(iSiteConfiguration.getUsername(), (object)config.getUsername()))
					{
						return true;
					}
				}
				catch (java.io.UnsupportedEncodingException ex2)
				{
					// A single entry that cannot be decoded is logged and skipped, and the scan
					// goes on.
					Log.log(java.util.logging.Level.SEVERE, "Failed decoding the sc url", ex2);
				}
			}
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/List<Ljava/lang/String;>;Ljava/lang/String;)I")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 93, 162, 110, 106, 105, 174
		})]
		private static int getIndexOfId(java.util.List siteOrder, string id)
		{
			// indexOf returns the first occurrence, so duplicates in siteOrder take their earliest
			// position.
			java.lang.Integer integer = java.lang.Integer.valueOf(siteOrder.indexOf(id));
			if (integer.intValue() == -1)
			{
				// An unknown id is appended, giving it the next index past all earlier ids; with
				// ["x","y"], id "z" gets 2. The caller's list is changed by this.
				siteOrder.add(id);
				integer = java.lang.Integer.valueOf(siteOrder.indexOf(id));
			}
			return integer.intValue();
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 133, 98, 250, 
			58
		})]
		static SitesConfiguration()
		{
			// The logger is named after the type's full .NET name.
			Log = global::java.util.logging.Logger.getLogger(typeof(SitesConfiguration).FullName);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;Z)Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 102, 130, 113, 131, 118, 123, 3, 
			169
		})]
		public static ISiteConfiguration findExactSiteConfiguration(string siteURL, java.util.List configList, bool findChild)
		{
			// Same null and empty guard as findSiteConfiguration; no URL decoding happens here.
			if (JTextUtil.IsNullOrEmpty(siteURL) || JColl.isNullOrEmpty((java.util.Collection)configList))
			{
				return null;
			}
			java.util.Iterator iterator = configList.iterator();
			while (iterator.hasNext())
			{
				ISiteConfiguration siteConfiguration = (ISiteConfiguration)iterator.next();
				// There is no prefix match or ranking: the first configuration whose normalized
				// URL JWebUtil treats as the same as siteURL's is returned, otherwise null.
				if (JWebUtil.isSameUrl(com.daltedor.common.JFileUtil.normalizeUrl(siteURL, false), com.daltedor.common.JFileUtil.normalizeUrl(siteConfiguration.getSiteUrl(), false)))
				{
					return siteConfiguration;
				}
			}
			return null;
		}

		public interface RemoveFilter
		{
			bool match(ISiteConfiguration isc);
		}

		/// <summary>
		/// Orders configurations by the position of their unique id in a shared id list.
		/// </summary>
		private class SiteOrderComparator : global::System.Object, java.util.Comparator
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private java.util.List _siteOrder;

			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 142, 98, 239, 
				160, 188
			})]
			internal SiteOrderComparator(java.util.List siteOrder)
			{
				_siteOrder = siteOrder;
			}
			
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 95, 162, 120, 
				120
			})]
			public virtual int compare(ISiteConfiguration site1, ISiteConfiguration site2)
			{
				// Each comparison can append unknown ids to _siteOrder, so unlisted sites sort
				// after listed ones, in the order the sort first compares them.
				java.lang.Integer integer = java.lang.Integer.valueOf(getIndexOfId(_siteOrder, site1.getUniqueIdentifier()));
				java.lang.Integer integer2 = java.lang.Integer.valueOf(getIndexOfId(_siteOrder, site2.getUniqueIdentifier()));
				// Ascending by index, so the earliest id in the order list comes first.
				return integer.compareTo(integer2);
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(1)]
			public virtual int compare(object obj1, object obj2)
			{
				return compare((ISiteConfiguration)obj1, (ISiteConfiguration)obj2);
			}

			/// <summary>
			/// The Comparator default members delegate to shared Java implementations, with this
			/// comparator as the receiver.
			/// </summary>
			[global::IKVM.Attributes.HideFromJava]
			java.util.Comparator java.util.Comparator.thenComparing(java.util.Comparator a)
			{
				return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, a);
			}

			[global::IKVM.Attributes.HideFromJava]
			java.util.Comparator java.util.Comparator.reversed()
			{
				return global::java.util.Comparator.__n0fc25931f46fc65a052dbe47(this);
			}

			[global::IKVM.Attributes.HideFromJava]
			java.util.Comparator java.util.Comparator.thenComparing(java.util.function.Function a, java.util.Comparator b)
			{
				return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, a, b);
			}

			[global::IKVM.Attributes.HideFromJava]
			java.util.Comparator java.util.Comparator.thenComparing(java.util.function.Function a)
			{
				return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, a);
			}

			[global::IKVM.Attributes.HideFromJava]
			java.util.Comparator java.util.Comparator.thenComparingInt(java.util.function.ToIntFunction a)
			{
				return global::java.util.Comparator.__nb04b953c84fde04b7646fdaf(this, a);
			}

			[global::IKVM.Attributes.HideFromJava]
			java.util.Comparator java.util.Comparator.thenComparingLong(java.util.function.ToLongFunction a)
			{
				return global::java.util.Comparator.__na9863834c1fecd6e3862a9ac(this, a);
			}

			[global::IKVM.Attributes.HideFromJava]
			java.util.Comparator java.util.Comparator.thenComparingDouble(java.util.function.ToDoubleFunction a)
			{
				return global::java.util.Comparator.__nf585929e0bbd59de4c59f838(this, a);
			}

			bool java.util.Comparator.equals(object a)
			{
				return java.lang.Object.instancehelper_equals((object)this, a);
			}
		}

		/// <summary>
		/// Accepts only configurations that are not hidden; removeHiddenConfigurations filters
		/// _sites with it.
		/// </summary>
		private class VisibleSitePredicate : global::System.Object, Predicate
		{
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 142, 98, 232, 
				160, 220
			})]
			internal VisibleSitePredicate()
			{
			}
			
			[global::IKVM.Attributes.LineNumberTable(222)]
			public virtual bool evaluate(ISiteConfiguration item)
			{
				int num;
				if (!item.isHidden())
				{
					num = 1;
				}
				else
				{
					num = 0;
				}
				return num != 0;
			}
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(1)]
			public virtual bool evaluate(object obj)
			{
				return evaluate((ISiteConfiguration)obj);
			}
		}

		/// <summary>
		/// Personal-site entry, set only by resetMySite.
		/// </summary>
		private ISiteConfiguration _mySite;

		/// <summary>
		/// Offline entry, kept in step with the list's non-removed sites by resetOffline.
		/// </summary>
		private ISiteConfiguration _offlineSite;

		/// <summary>
		/// The live configuration list, possibly shared with the constructor's caller; entries
		/// marked removed stay in it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;")]
		private java.util.List _sites;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static java.util.logging.Logger Log;
	}
}
