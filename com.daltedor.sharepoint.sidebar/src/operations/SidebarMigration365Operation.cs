/*
 * Runs a one-time, file-driven rewrite of sidebar site and favorite URLs whose host matches
 * configured wildcard patterns. The constructor loads the last saved run record and compiles the
 * host patterns. run then calls configureMigration, which indexes matching items under every URL
 * prefix and decides whether the migration file is new. Each row of that comma-separated file maps
 * a source prefix to a destination, and the resulting replacement maps are applied in place by
 * migrateSites and migrateFavorites. Static state records which items were replaced so a label
 * provider can color them, and a saved MigrationData record lets later runs skip an unchanged file
 * and throttle error banners.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.collections.multimap;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.utils;
using java.io;
using java.lang;
using java.util;
using java.util.concurrent.atomic;
using java.util.logging;
using java.util.regex;
using com.daltedor.usagelogs;
using org.eclipse.jface.viewers;
using org.eclipse.swt.graphics;
namespace com.daltedor.sharepoint.sidebar.operations
{
	/// <summary>
	/// Sidebar operation that, when its conditions hold, rewrites stored sites and favorites and
	/// reports the outcome through a status event, a banner and a persisted record.
	/// onGetNextOperation then hands control back to the parent sync operation.
	/// </summary>
	public class SidebarMigration365Operation : SidebarOperation
	{
		/// <summary>
		/// Unchecked exception raised by signal to abort configuration or migration; the
		/// two-argument constructor keeps the underlying cause.
		/// </summary>
		[System.Serializable]
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class SignalException : java.lang.RuntimeException
		{
			[LineNumberTable(387)]
			public SignalException(string msg, global::System.Exception e) : 
				base(msg, e)
			{
			}
			
			[LineNumberTable(386)]
			public SignalException(string msg) : 
				this(msg, null)
			{
			}
			
			[HideFromJava]
			protected SignalException(SerializationInfo info, StreamingContext context) : 
				base(info, context)
			{
			}
		}
		
		/// <summary>
		/// Persisted summary of a run, saved and loaded under the simple class name as key.
		/// timestamp and fileLocation identify which version of the migration file was processed,
		/// started records whether any run has migrated items, and errorDayStamp records the day of
		/// the last reported error.
		/// </summary>
		[System.Serializable]
		[Implements(new string[] { "java.io.Serializable" })]
		public class MigrationData : java.lang.Object, java.io.Serializable.__Interface, ISerializable
		{
			// Java serialization checks this value when reading saved instances, so changing it
			// makes earlier saved records unreadable.
			private const long serialVersionUID = 11L;
			
			public string timestamp;
			
			public string fileLocation;
			
			public bool started;
			
			// Date values from Utils.getDateValues with indices 3 to 5 zeroed; onUIError compares
			// them with today.
			public int[] errorDayStamp;
			
			[LineNumberTable(392)]
			public MigrationData() : 
				this(null)
			{
			}
			
			// Copy constructor used by onUIError to keep the previous run's fields while replacing
			// the error stamp; a null argument yields a record with default fields. The
			// errorDayStamp array reference is shared, not cloned.
			[LineNumberTable(new byte[]
					{
						159, 44, 98, 137, 100, 109, 109, 109, 
						141
					})]
			public MigrationData(SidebarMigration365Operation.MigrationData from)
			{
				if (from != null)
				{
					this.timestamp = from.timestamp;
					this.fileLocation = from.fileLocation;
					this.started = from.started;
					this.errorDayStamp = from.errorDayStamp;
				}
			}
			
			[HideFromJava]
			public static implicit operator java.io.Serializable(SidebarMigration365Operation.MigrationData data)
			{
				return java.io.Serializable.Cast(data);
			}

			[System.Security.SecurityCritical]
			[HideFromJava]
			protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject((object) this, info);

			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				this.GetObjectData(info, context);
			}

			[HideFromJava]
			protected MigrationData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.readObject((object) this, info);
		}
		
		/// <summary>
		/// Plugin hook whose only contribution is the label provider that highlights migrated rows.
		/// </summary>
		public class Plugin : SidebarPlugin.Adapter
		{
			[LineNumberTable(410)]
			public Plugin()
			{
			}
			
			[LineNumberTable(413)]
			public override ITableLabelProvider createLabelProvider(SidebarModel model, bool hrrView, DocumentsViewer viewer)
			{
				return new SidebarMigration365Operation.MigrationColorProvider();
			}
		}
		
		/// <summary>
		/// Label provider whose only non-empty answer is a background color; column text, images
		/// and foreground are all null.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		[IKVM.Attributes.Implements(new string[]
			{
				"org.eclipse.jface.viewers.ITableLabelProvider",
				"org.eclipse.jface.viewers.IColorProvider"
			})]
		internal class MigrationColorProvider : java.lang.Object, ITableLabelProvider, IBaseLabelProvider, IColorProvider
		{
			[LineNumberTable(416)]
			internal MigrationColorProvider()
			{
			}
			
			[LineNumberTable(418)]
			public virtual void addListener(ILabelProviderListener listener)
			{
			}
			
			[LineNumberTable(419)]
			public virtual void removeListener(ILabelProviderListener listener)
			{
			}
			
			[LineNumberTable(420)]
			public virtual Image getColumnImage(object element, int columnIndex)
			{
				return null;
			}
			
			[LineNumberTable(421)]
			public virtual string getColumnText(object element, int columnIndex)
			{
				return null;
			}
			
			[LineNumberTable(422)]
			public virtual void dispose()
			{
			}
			
			[LineNumberTable(423)]
			public virtual bool isLabelProperty(object element, string property)
			{
				return false;
			}
			
			[LineNumberTable(425)]
			public virtual Color getForeground(object element)
			{
				return null;
			}
			
			[LineNumberTable(new byte[]
					{
						159, 35, 66, 99, 99, 105, 116, 105, 
						109, 105, 141, 112, 109, 45, 182
					})]
			public virtual Color getBackground(object element)
			{
				// Derives a key for the element: a site's unique identifier, or the name of a
				// provisioned favorite. Only if that key was recorded by migrateSites or
				// migrateFavorites, and the latest run actually migrated something, does it return
				// the success color. Other element types and other favorites get null.
				bool migrated = false;
				string key = (string) null;
				if (element is SiteConfigViewItem)
					key = ((SiteConfigViewItem) element).getConfiguration().getUniqueIdentifier();
				else
				{
					if (element is FavoriteViewItem)
					{
						IFavorite iFavorite = ((FavoriteViewItem) element).getFavorite();
						if (iFavorite is ProvisionedFavorite)
							key = ((ProvisionedFavorite) iFavorite).getName();
					}
				}
				if (key != null && SidebarMigration365Operation._actuallyMigratedItems.get())
				{
					// Every access to _migratedItems in this class locks the set itself, as
					// migrateSites and migrateFavorites do when adding.
					lock (SidebarMigration365Operation._migratedItems)
					{
						migrated = SidebarMigration365Operation._migratedItems.contains(key);
					}
				}
				return migrated ? FabricColors.Success.getColor() : null;
			}
		}
		
		/// <summary>
		/// Captures the banner arguments so displayBanner can hand them to JUIUtil.syncExec. run
		/// substitutes the branding's short product name into the message as its first format
		/// argument.
		/// </summary>
		[EnclosingMethod(null, "displayBanner", "(Ljava.lang.String;ILcom.daltedor.common.FabricColors;)V")]
		internal class BannerRunnable : java.lang.Object, Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SidebarMigration365Operation smo;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private string message;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private int timeout;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private FabricColors color;
			
			[LineNumberTable(new byte[]
					{
						159, 142, 98, 254, 161, 28
					})]
			internal BannerRunnable(SidebarMigration365Operation smo, string message, int timeout, FabricColors color)
			{
				this.smo = smo;
				this.message = message;
				this.timeout = timeout;
				this.color = color;
			}
			
			[LineNumberTable(new byte[]
					{
						159, 71, 162, 108, 127, 26
					})]
			public virtual void run()
			{
				BrandingConfigurationProvisioned brandingConfiguration = ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration();
				SidebarMessageUtil.showToolbarMessage(this.smo._sidebar, JTextUtil.format(this.message, new object[] { brandingConfiguration.getShortProductName() }), this.timeout, this.color);
			}
		}
		
		/// <summary>
		/// Predicate for migrateHost. It is true only when a compiled pattern matches the whole
		/// host name, because matches() requires a full match rather than a substring.
		/// </summary>
		[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Ljava/util/regex/Pattern;>;")]
		[EnclosingMethod(null, "migrateHost", "(Ljava.lang.String;)Z")]
		internal class HostPatternPredicate : java.lang.Object, com.daltedor.common.collections.Predicate
		{
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal SidebarMigration365Operation smo;

            [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
            private string hostname;

            [LineNumberTable(133)]
            public virtual bool evaluate(Pattern item)
            {
                return item.matcher(CharSequence.Cast(this.hostname)).matches();
            }

            [LineNumberTable(new byte[]
      {
        159, 142, 98, 239, 160, 131
      })]
            internal HostPatternPredicate(SidebarMigration365Operation smo, string hostname)
            {
                this.smo = smo;
                this.hostname = hostname;
            }

            /// <summary>
            /// Untyped overload of the Predicate interface; it casts the element to Pattern and
            /// delegates.
            /// </summary>
            [LineNumberTable(1)]
            public virtual bool evaluate(object obj)
            {
                return this.evaluate((Pattern)obj);
            }
		}
		
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log = Logger.getLogger(ikvm.@internal.ClassLiteral<SidebarMigration365Operation>.Value.getName());

		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static void initData()
		{
		}
		
		/// <summary>
		/// Process-wide once flag. configureMigration sets it with compareAndSet, so at most one
		/// instance gets past that check, even if that instance then finds nothing to do.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static AtomicBoolean _didMigration = new AtomicBoolean();
		
		/// <summary>
		/// True when the latest run built at least one replacement. It is read by the label
		/// provider, by the choice of final banner and by signalSuccess.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static AtomicBoolean _actuallyMigratedItems = new AtomicBoolean();
		
		/// <summary>
		/// Identifiers of replaced sites and names of replacement favorites. The set is shared
		/// across instances with the label provider and guarded by locking it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
		private static HashSet _migratedItems = new CaseInsensitiveHashSet();
		
		/// <summary>
		/// Record loaded in the constructor; null when no record was loaded.
		/// </summary>
		private SidebarMigration365Operation.MigrationData _previousRun;
		
		/// <summary>
		/// Label of the current step, which onUIError reports as the error phase.
		/// </summary>
		private string _migrationPhase;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _migrationFile;
		
		private ISiteConfiguration _socialConf;
		
		private Document _migrationFileItem;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SyncWithSocialServerOperation _parentSync;
		
		/// <summary>
		/// Status event whose Remaining counts rise in configureMigration for each matching item
		/// and fall as items are replaced. signalSuccess derives the final status from these
		/// counts.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MigrationStatus _mEvent = new MigrationStatus();
		
		/// <summary>
		/// Host patterns compiled from the comma-separated configuration; an empty list makes
		/// configureMigration signal.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[IKVM.Attributes.Signature("Ljava/util/List<Ljava/util/regex/Pattern;>;")]
		private List _migratedHostPatterns = new ArrayList();
		
		/// <summary>
		/// Maps every URL prefix produced by splitPaths to the favorites beneath it, so one row of
		/// the migration file can match all items below a path.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[IKVM.Attributes.Signature("Lcom/daltedor/common/collections/MultiMap<Ljava/lang/String;Lcom/mains" +
			"oft/sharepoint/sidebar/favorites/IFavorite;>;")]
		private MultiMap _favoritesToMigrate = (MultiMap) new MultiHashMap();
		
		/// <summary>
		/// Same prefix index as _favoritesToMigrate, built for persistent site configurations.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[IKVM.Attributes.Signature("Lcom/daltedor/common/collections/MultiMap<Ljava/lang/String;Lcom/mains" +
			"oft/sharepoint/sidebar/extensions/ISiteConfiguration;>;")]
		private MultiMap _sitesToMigrate = (MultiMap) new MultiHashMap();
		
		/// <summary>
		/// Throws instead of returning, so callers stop at the call. Inside configureMigration's
		/// try block the throw is caught, logged and raised again with a generic message.
		/// </summary>
		[LineNumberTable(127)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void signal(string error, global::System.Exception e)
		{
			throw new SidebarMigration365Operation.SignalException(error, e);
		}
		
		[LineNumberTable(new byte[]
				{
					159, 112, 130, 107
				})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void signal(string error)
		{
			this.signal(error, null);
		}
		
		/// <summary>
		/// Takes the host part of a URL and tests it against the compiled patterns, returning true
		/// on the first full match.
		/// </summary>
		[LineNumberTable(132)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool migrateHost(string hostname)
		{
			return com.daltedor.common.collections.JColl.isAny((java.lang.Iterable) this._migratedHostPatterns, (com.daltedor.common.collections.Predicate) new SidebarMigration365Operation.HostPatternPredicate(this, hostname));
		}
		
		[LineNumberTable(new byte[]
				{
					159, 108, 130, 103, 108, 114, 99, 105, 
					18, 201
				})]
		[Signature("(Ljava/lang/String;)Ljava/util/List<Ljava/lang/String;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List splitPaths(string fullUrl)
		{
			ArrayList arrayList = new ArrayList();
			if (fullUrl.IndexOf('?') != -1)
				fullUrl = fullUrl.Substring(0, fullUrl.IndexOf('?'));
			for (; com.daltedor.common.JFileUtil.isHttpUrl(fullUrl); fullUrl = fullUrl.Substring(0, fullUrl.LastIndexOf('/')))
				((List) arrayList).add(fullUrl);
			return (List) arrayList;
		}
		
		[LineNumberTable(new byte[]
				{
					159, 105, 130, 115, 127, 1, 131, 111, 
					131, 110, 140, 127, 8, 116, 121, 127, 
					2, 47, 233, 61, 236, 71, 127, 7, 117, 121, 
					127, 6, 49, 234, 61, 237, 71, 123, 163, 116, 
					106, 144, 140, 127, 2, 127, 28, 131, 99, 
					127, 12, 174
				})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool configureMigration()
		{
			// Decides whether this run should migrate, returning false to skip quietly and
			// signalling on hard failures. The social configuration is resolved first because
			// later steps use it to read the migration file and as the source of credentials for
			// migrated sites.
			this._socialConf = SiteHelper.resolveFullUrlConfiguration(this._migrationFile, false);
			// A missing file location, or a configuration whose showConfigurationAfterPageLoad
			// property is false, ends the run before the once flag is taken.
			if (JTextUtil.IsNullOrEmpty(this._migrationFile) || ISiteConfiguration.Properties.showConfigurationAfterPageLoad.isFalse(this._socialConf))
				return false;
			// Only the first instance in the process continues; later calls return false without
			// scanning.
			if (!SidebarMigration365Operation._didMigration.compareAndSet(false, true))
				return false;
			if (JColl.isNullOrEmpty((Collection) this._migratedHostPatterns))
				this.signal("No host patterns defined");
			// Counts each favorite whose host matches as remaining and indexes it under all its
			// URL prefixes; the loop below does the same for persistent sites.
			Iterator iterator = ExtensionsHelper.getConfigurationProvider().getFavoriteList().getFavorites().iterator();
			while (iterator.hasNext())
			{
				IFavorite iFavorite = (IFavorite) iterator.next();
				if (this.migrateHost(JFileUtil.getHost(iFavorite.getFullUrl())))
				{
					this._mEvent.RemainingFavorites = this._mEvent.RemainingFavorites + 1;
					Iterator iterator2 = this.splitPaths(iFavorite.getFullUrl()).iterator();
					while (iterator2.hasNext())
					{
						string path = (string) iterator2.next();
						this._favoritesToMigrate.put(path, iFavorite);
					}
				}
			}
			Iterator siteIterator = ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.PersistentSites).iterator();
			while (siteIterator.hasNext())
			{
				ISiteConfiguration iSiteConfiguration = (ISiteConfiguration) siteIterator.next();
				if (this.migrateHost(JFileUtil.getHost(iSiteConfiguration.getSiteUrl())))
				{
					this._mEvent.RemainingSites = this._mEvent.RemainingSites + 1;
					Iterator iterator2 = this.splitPaths(iSiteConfiguration.getSiteUrl()).iterator();
					while (iterator2.hasNext())
					{
						string path = (string) iterator2.next();
						this._sitesToMigrate.put(path, iSiteConfiguration);
					}
				}
			}
			// When nothing matches, the file is never fetched, but the once flag stays consumed.
			if (this._favoritesToMigrate.size() == 0 && this._sitesToMigrate.size() == 0)
				return false;
			try
			{
				// The migration file must resolve to a document because run reads it through that
				// document's library, and its modified time serves as the version stamp.
				ContentNode contentNode = SiteHelper.createContentNodeFromUrl(this._socialConf, this._migrationFile);
				if (contentNode is Document)
					this._migrationFileItem = (Document) contentNode;
				else
					this.signal("Migration file is not a document");

                // Skips a file already processed: the same location, compared case-insensitively,
                // and the same ISO 8601 modified timestamp recorded by the last successful run. A
                // run that ends in an error keeps the older timestamp, so the file is tried again
                // next time.
                if (this._previousRun != null && this._migrationFile.Equals(this._previousRun.fileLocation, StringComparison.OrdinalIgnoreCase) && this._previousRun.timestamp.Equals(Utils.formatDateTimeInISO8601(this._migrationFileItem.getModified()), StringComparison.OrdinalIgnoreCase))
                    return false;
			}
			catch (global::System.Exception e)
			{
				Log.log(Level.SEVERE, JTextUtil.format("Failed to resolve migration url '{0}'", new object[] { this._migrationFile }), e);
				// Any failure in the try block, including the "not a document" signal, is logged
				// and raised again as a signal that carries the original cause.
				this.signal("Failed to resolve migration file url", e);
			}
			return true;
		}
		
		[LineNumberTable(new byte[]
				{
					159, 71, 66, 110, 241, 69
				})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void displayBanner(string message, int timeout, FabricColors color)
		{
			// Skips the banner once the sidebar is disposed; otherwise it hands the banner to
			// JUIUtil.syncExec.
			if (JUIUtil.notDisposed((Disposable) this._sidebar))
				JUIUtil.syncExec((Runnable) new SidebarMigration365Operation.BannerRunnable(this, message, timeout, color));
		}
		
		[LineNumberTable(new byte[]
				{
					159, 89, 66, 108, 108, 121, 127, 20, 112, 141, 
					236, 59, 236, 72
				})]
		[Signature("(Ljava/util/Map<Lcom/daltedor/sharepoint/sidebar/favorites/IFavorite;Ljava/lang/Strin" +
			"g;>;Ljava/util/Collection<Lcom/daltedor/sharepoint/sidebar/favorites/IFavorite;>;Lj" +
			"ava/lang/String;Ljava/lang/String;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void updateMigratedFavorites(Map migratedFavorites, Collection matchingFavorites, string src, string dest)
		{
			this._migrationPhase = "Migrating Favorites";
			if (JColl.hasElements(matchingFavorites))
			{
				Iterator iterator = matchingFavorites.iterator();
				while (iterator.hasNext())
				{
					IFavorite result = (IFavorite) iterator.next();
					string newUrl = result.getFullUrl().Replace(src, dest);
					if (!newUrl.Equals(result.getFullUrl()))
					{
						migratedFavorites.put(result, newUrl);
						continue;
					}
					this.signal("Something went wrong");
				}
			}
		}
		
		[LineNumberTable(new byte[]
				{
					159, 93, 130, 108, 108, 121, 127, 20, 112, 141, 
					236, 59, 236, 72
				})]
		[Signature("(Ljava/util/Map<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;Ljav" +
			"a/lang/String;>;Ljava/util/Collection<Lcom/daltedor/sharepoint/sidebar/ext" +
			"ensions/ISiteConfiguration;>;Ljava/lang/String;Ljava/lang/String;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void updateMigratedSites(Map migratedSites, Collection matchingSites, string src, string dest)
		{
			// Works like updateMigratedFavorites, but for site URLs keyed by site configuration;
			// the phase label changes to match.
			this._migrationPhase = "Migrating Sites";
			if (JColl.hasElements(matchingSites))
			{
				Iterator iterator = matchingSites.iterator();
				while (iterator.hasNext())
				{
					ISiteConfiguration result = (ISiteConfiguration) iterator.next();
					string newUrl = result.getSiteUrl().Replace(src, dest);
					if (!newUrl.Equals(result.getSiteUrl()))
					{
						migratedSites.put(result, newUrl);
						continue;
					}
					this.signal("Something went wrong");
				}
			}
		}
		
		[LineNumberTable(new byte[]
				{
					159, 86, 162, 109, 104, 126, 104, 116, 
					110, 110, 105, 136, 115, 115, 115, 115, 115, 
					115, 115, 115, 115, 147, 110, 51, 216, 106, 
					105, 248, 39, 236, 93, 109, 126
				})]
		[Signature("(Ljava/util/Map<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;Ljav" +
			"a/lang/String;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void migrateSites(Map migratedSites)
		{
			// Replaces each old site configuration with a new one at the same list position.
			// siteConfigurations is edited in place while arrayList keeps a copy of the list as it
			// was before, and both are passed to setSiteConfigurations.
			List siteConfigurations = ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.PersistentSites);
			ArrayList arrayList = new ArrayList((Collection) siteConfigurations);
			Iterator iterator = migratedSites.keySet().iterator();
			while (iterator.hasNext())
			{
				ISiteConfiguration iSiteConfiguration = (ISiteConfiguration) iterator.next();
				// Only the URL, friendly name, subsite visibility and one site-type flag come from
				// the old site. Authentication and opening settings are copied from the social
				// configuration instead.
				SiteConfiguration siteConfiguration = SiteConfiguration.NewSiteConfiguration();
				((ISiteConfiguration) siteConfiguration).setUrl((string) migratedSites.get(iSiteConfiguration));
				((ISiteConfiguration) siteConfiguration).setFriendlyName(iSiteConfiguration.getFriendlyName());
				((ISiteConfiguration) siteConfiguration).setSubSitesHidden(iSiteConfiguration.getSubSitesHidden());
				if (iSiteConfiguration.isAnyOneDriveSite())
					((ISiteConfiguration) siteConfiguration).setAnyOneDriveSite();
				((ISiteConfiguration) siteConfiguration).setAskForPassword(this._socialConf.askForPassword());
				((ISiteConfiguration) siteConfiguration).setBrowserAuthentication(this._socialConf.isBrowserAuthentication());
				((ISiteConfiguration) siteConfiguration).setPassword(this._socialConf.getPassword());
				((ISiteConfiguration) siteConfiguration).setUsername(this._socialConf.getUsername());
				((IAuthentication) siteConfiguration).setClientCertificateId(this._socialConf.getClientCertificateId());
				((ISiteConfiguration) siteConfiguration).setDefaultApplicationPage(this._socialConf.getDefaultApplicationPage());
				((ISiteConfiguration) siteConfiguration).setIntegratedSecurity(this._socialConf.isIntegratedSecurity());
				((ISiteConfiguration) siteConfiguration).setOpenInWebApps(this._socialConf.getOpenInWebApps());
				((ISiteConfiguration) siteConfiguration).setSavePassword(this._socialConf.getSavePassword());
				((ISiteConfiguration) siteConfiguration).setServerType(this._socialConf.getServerType());
				// Records the new configuration's identifier so the label provider can highlight
				// it.
				lock (SidebarMigration365Operation._migratedItems)
				{
					SidebarMigration365Operation._migratedItems.add(((ISiteConfiguration) siteConfiguration).getUniqueIdentifier());
				}
				// Keeps the original position, or appends the new site when the old one is not in
				// the list. For example, an old site at index 2 of 5 is removed and the new one is
				// inserted at index 2.
				int num = siteConfigurations.indexOf(iSiteConfiguration);
				siteConfigurations.remove(iSiteConfiguration);
				siteConfigurations.add(num == -1 ? siteConfigurations.size() : num, siteConfiguration);
			}
			ExtensionsHelper.getConfigurationProvider().setSiteConfigurations(siteConfigurations, arrayList);
			// Remaining drops by the number of replaced sites.
			this._mEvent.RemainingSites = this._mEvent.RemainingSites - migratedSites.size();
		}
		
		[LineNumberTable(new byte[]
				{
					159, 76, 66, 108, 136, 242, 75, 104, 243, 53, 
					127, 7, 123, 104, 121, 110, 51, 253, 70, 104, 
					58, 104, 226, 52, 240, 75, 104, 41, 136
				})]
		[Signature("(Ljava/util/Map<Lcom/daltedor/sharepoint/sidebar/favorites/IFavorite;Ljava/lang/Strin" +
			"g;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void migrateFavorites(Map migratedFavorites)
		{
			// List events are disabled for the whole batch and re-enabled in finally, even when a
			// replacement throws.
			ProvisionedFavoriteList favoriteList = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
			favoriteList.setEventsEnabled(false);
            try
            {
                Iterator iterator = migratedFavorites.keySet().iterator();
                while (iterator.hasNext())
                {
                    IFavorite result = (IFavorite)iterator.next();
                    // Builds a fresh favorite from the old title, type and list type with the new
                    // URL. It is inserted at the old item's index before the old item is removed,
                    // so it takes that position.
                    Favorite favorite = Favorite.createSpecialFavorite(result.getTitle(), (string)migratedFavorites.get(result), (string)null, result.getType(), result.getListType());
                    ProvisionedFavorite replacementFavorite = (ProvisionedFavorite)favoriteList.addNewFavorite((IFavorite)favorite, favoriteList.getItemIndex((ProvisionedListItem)result));
                    favoriteList.removeFavorite(result);
                    this._mEvent.RemainingFavorites = this._mEvent.RemainingFavorites - 1;
                    lock (SidebarMigration365Operation._migratedItems)
                    {
                        // Records the replacement's name, not the old one, because that is the key
                        // getBackground reads.
                        SidebarMigration365Operation._migratedItems.add(replacementFavorite.getName());
                    }
                }
            }
            finally
            {
                favoriteList.setEventsEnabled(true);
            }
		}
		
		[LineNumberTable(new byte[]
				{
					159, 58, 162, 109, 109, 123, 103, 112, 103, 123, 
					103, 109, 108, 172, 103, 122, 109, 119, 120
				})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void signalSuccess(int migratedSites, int migratedFavorites)
		{
			// Status is "Not Started" unless this run replaced items or an earlier run had. It
			// becomes "Completed" once no counted items remain. For example, after an earlier run
			// that migrated items, a file that changes nothing while two matching favorites remain
			// reports "Migrating".
			this._mEvent.MigratedFavorites = migratedFavorites;
			this._mEvent.MigratedSites = migratedSites;
			bool previouslyStarted = this._previousRun != null && this._previousRun.started;
			string status = "Not Started";
			if (SidebarMigration365Operation._actuallyMigratedItems.get() || previouslyStarted)
				status = "Migrating";
			if (this._mEvent.RemainingFavorites == 0 && this._mEvent.RemainingSites == 0)
				status = "Completed";
			this._mEvent.Status = status;
			this._mEvent.End();
			MixpanelGate.Track(this._mEvent);
			// Saves a fresh record, so errorDayStamp is cleared, and started stays true once any
			// run has migrated items. The file's modified time becomes the version stamp that
			// configureMigration checks next time.
			SidebarMigration365Operation.MigrationData migrationData = new SidebarMigration365Operation.MigrationData();
			migrationData.started = previouslyStarted || SidebarMigration365Operation._actuallyMigratedItems.get();
			migrationData.fileLocation = this._migrationFile;
			migrationData.timestamp = Utils.formatDateTimeInISO8601(this._migrationFileItem.getModified());
			ExtensionsHelper.getConfigurationProvider().saveObject(ikvm.@internal.ClassLiteral<SidebarMigration365Operation.MigrationData>.Value.getSimpleName(), (java.io.Serializable) migrationData);
		}
		
		[LineNumberTable(new byte[]
				{
					159, 116, 98, 240, 57, 108, 108, 108, 
					236, 69, 104, 127, 1, 108, 113, 127, 3, 106, 
					26, 169
				})]
		public SidebarMigration365Operation(SideBarViewPart sidebar, SyncWithSocialServerOperation parentSync) : 
			base(SideBarMessages.Migration365OperationName, sidebar, 0)
		{
			// Loads the previous run record under the same key that signalSuccess and onUIError
			// save to.
			this._parentSync = parentSync;
			this._previousRun = (SidebarMigration365Operation.MigrationData) ExtensionsHelper.getConfigurationProvider().loadObject(ikvm.@internal.ClassLiteral<SidebarMigration365Operation.MigrationData>.Value.getSimpleName());
			this._migrationPhase = "Setup";
			this._migrationFile = com.daltedor.configurations.SocialConfiguration.MigrationFileLocation.getValue();
			// Converts each non-empty comma-separated entry from wildcard form to a regular
			// expression and compiles it case-insensitively, so host casing never affects
			// matching.
			string[] array = JTextUtil.splitAndTrim(com.daltedor.configurations.SocialConfiguration.MigrationHostPatterns.getValue(), ",");
			int num = array.Length;
			for (int index = 0; index < num; index++)
			{
				string light = array[index];
				if (JTextUtil.notEmpty(light))
					this._migratedHostPatterns.add(Pattern.compile(Utils.WildcardToRegex(light), Pattern.CASE_INSENSITIVE));
			}
		}
		
		[LineNumberTable(117)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override OperationBase onGetNextOperation()
		{
			// Continues with the parent sync's next operation, or ends the chain when there is no
			// parent.
			return (this._parentSync != null) ? this._parentSync.nextOperation() : null;
		}
		
		[LineNumberTable(new byte[]
				{
					159, 69, 130, 103, 105, 130, 108, 156, 
					141, 63, 2, 167, 136, 103, 103, 109, 110, 
					103, 131, 127, 0, 255, 0, 58, 238, 73, 127, 
					0, 110, 104, 110, 136, 108, 109, 114, 16, 
					163, 147, 184, 103, 36, 131
				})]
		[Throws(new string[]
				{
					"java.lang.Throwable"
				})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void run()
		{
			// Base setup runs first. configureMigration then decides whether anything happens, and
			// its signals propagate out of run.
			base.run();
			if (!this.configureMigration())
				return;
			this._mEvent.Start();
			// Shows the progress banner with timeout -1 before the file is read, unlike the 10000
			// used for the result banner.
			this.displayBanner(com.daltedor.configurations.SocialConfiguration.MigrationMigratingMessage.getValue(SideBarMessages.Migration365Migrating), -1, FabricColors.YellowHighlight);
			this._migrationPhase = "Processing migration file";
			// Reads the migration file through the document's library; the reader is closed in
			// finally.
			BufferedReader reader = new BufferedReader((Reader) new InputStreamReader(new ContentStreamToInputStreamAdapter(this._migrationFileItem.getLibrary().getDownloadStream(this._migrationFile))));
			try
			{
				// Discards the first line, so the file must start with a header row.
				reader.readLine();
				Map hashMap = (Map) new HashMap();
				Map map = (Map) new HashMap();
				// Each row gives a source prefix and a destination. Reading stops at the first row
				// with fewer than two fields, so every row after it is ignored.
				for (string line = reader.readLine(); line != null; line = reader.readLine())
				{
					string[] array = JTextUtil.splitAndTrim(line, ",");
					if (array.Length < 2)
						break;
					// Lookups use the exact prefix text, so a row matches only when its first
					// field equals one of the prefixes produced by splitPaths.
					this.updateMigratedFavorites(map, (Collection) this._favoritesToMigrate.get(array[0]), array[0], array[1]);
					this.updateMigratedSites(hashMap, (Collection) this._sitesToMigrate.get(array[0]), array[0], array[1]);
				}
				// Set before any changes are applied, so the flag reflects this run's planned
				// replacements; sites are applied before favorites.
				SidebarMigration365Operation._actuallyMigratedItems.set(JColl.hasElements(hashMap) || JColl.hasElements(map));
				if (JColl.hasElements((Collection) hashMap.keySet()))
					this.migrateSites(hashMap);
				if (JColl.hasElements((Collection) map.keySet()))
					this.migrateFavorites(map);
				this._migrationPhase = "Completed";
				// Chooses between the success and no-change messages, each read from configuration
				// with a built-in default passed in.
				string message = SidebarMigration365Operation._actuallyMigratedItems.get() ? com.daltedor.configurations.SocialConfiguration.MigrationSuccessMessage.getValue(SideBarMessages.Migration365Success) : com.daltedor.configurations.SocialConfiguration.MigrationNoChangeMessage.getValue(SideBarMessages.Migration365NoChanges);
				this.displayBanner(message, 10000, FabricColors.Success);
				this.signalSuccess(hashMap.size(), map.size());
			}
			finally
			{
				reader.close();
			}
		}
		
		[LineNumberTable(new byte[]
				{
					159, 52, 98, 109, 121, 118, 126, 130, 
					127, 1, 104, 120, 110, 110, 136, 113, 108, 
					172, 110, 105, 121
				})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onUIError(global::System.Exception e)
		{
			// Builds today's date values with indices 3 to 5 zeroed, the form stored in
			// errorDayStamp. If an error was already reported fewer than MigrationErrorPeriod days
			// ago, the method returns without a banner, tracking or saving, so repeated failures
			// are reported at most once per period.
			int[] values = Utils.getDateValues(Utils.getNow(false));
			values[3] = values[4] = values[5] = 0;
			if (this._previousRun != null && this._previousRun.errorDayStamp != null && Utils.getElapsedDays(this._previousRun.errorDayStamp, values) < com.daltedor.configurations.SocialConfiguration.MigrationErrorPeriod.getInt())
				return;
			// Reports the failure with the message, the exception text and the phase in
			// _migrationPhase, then closes the status event as "Failed".
			this.displayBanner(com.daltedor.configurations.SocialConfiguration.MigrationErrorMessage.getValue(SideBarMessages.Migration365Error), 10000, FabricColors.SeverWarning);
			MigrationError migrationError = new MigrationError();
			((BaseSidebarError) migrationError).ErrorMessage = JTextUtil.valOrDefault(Throwable.instancehelper_getMessage(e), "Unknown Error");
			((BaseSidebarError) migrationError).Exception = Throwable.instancehelper_toString(e);
			migrationError.Phase = this._migrationPhase;
			MixpanelGate.Track(migrationError);
			this._mEvent.Status = "Failed";
			this._mEvent.End();
			MixpanelGate.Track(this._mEvent);
			// Copies the previous record so its file stamp and started flag survive, replacing
			// only the error day. With no previous record, the saved record holds just the error
			// day.
			SidebarMigration365Operation.MigrationData migrationData = new SidebarMigration365Operation.MigrationData(this._previousRun);
			migrationData.errorDayStamp = values;
			ExtensionsHelper.getConfigurationProvider().saveObject(ikvm.@internal.ClassLiteral<SidebarMigration365Operation.MigrationData>.Value.getSimpleName(), (java.io.Serializable) migrationData);
		}
	}
}
