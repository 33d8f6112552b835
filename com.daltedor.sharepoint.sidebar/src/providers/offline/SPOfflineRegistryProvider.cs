/*
 * Works out the local disk folder where SharePoint content is synced offline. It reads the sync
 * client's disk locations and, for each one, checks it against registry entries, a configured
 * SharePoint folder name or a personal-folder prefix. getOfflineRootFsPath tries these tests in a
 * fixed priority order and turns the first match into a root path with forward slashes. Folder
 * names come from social configuration first, then from branding or message constants.
 */
namespace com.daltedor.sharepoint.sidebar.providers.offline
{
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using SocialConfiguration = com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration;
	using BrandingConfigurationProvisioned = com.daltedor.sharepoint.sidebar.extensions.BrandingConfigurationProvisioned;
	using SPOfflineUtils = com.daltedor.contentlibrary.sharepoint.offline.SPOfflineUtils;
	using RegistrySettings = com.daltedor.common.settings.RegistrySettings;
	using ISpOfflineRegistryProvider = com.daltedor.contentlibrary.sharepoint.offline.ISpOfflineRegistryProvider;
	using OfflineSyncHelper = com.daltedor.contentlibrary.syncoffline.OfflineSyncHelper;
	using RootKey = ca.beq.util.win32.registry.RootKey;
	using String = java.lang.String;
	using StringBuilder = java.lang.StringBuilder;

	/// <summary>
	/// Implements ISpOfflineRegistryProvider without keeping any state. Every call reads
	/// configuration or the registry again, so nothing is cached between calls.
	/// </summary>
	public class SPOfflineRegistryProvider : global::java.lang.Object, ISpOfflineRegistryProvider
	{




		[LineNumberTable(42)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string[] getLocalSyncClientDiskLocations()
		{
			// Hands the lookup straight to SPOfflineUtils. getOfflineRootFsPath reads the array
			// once and scans it up to three times.
			return SPOfflineUtils.getLocalSyncClientDiskLocations();
		}

		[LineNumberTable(91)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOneDriveTeamSitePath(string path)
		{
			// Instance entry point to the static registry scan, so callers can use it through the
			// interface.
			return isOneDriveTeamSiteLocation(path);
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 98, 109, 134, 149
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSharePointPath(string path)
		{
			// The C# literal is two backslashes, which Java's regex split reads as one literal
			// backslash. The path is therefore split on single '\' separators.
			string[] segments = String.instancehelper_split(path, "\\\\");
			// The length check keeps the second-to-last index valid. A path with no separator is
			// never a SharePoint path.
			if (segments.Length > 1)
			{
				return String.instancehelper_equalsIgnoreCase(segments[segments.Length - 2], getSkyDriveSharePointFolderName());
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 98, 107, 38
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getSkyDriveSharePointFolderName()
		{
			// Uses the configured SharePoint folder name, and valOrDefault falls back to the
			// message constant.
			return JTextUtil.valOrDefault(SocialConfiguration.getSocialConfiguration().getSyncDefaultSharePointFolderName(), SideBarMessages_DoNotTranslate.SharePointOffline_SkyDriveSpFolderName);
		}

		[LineNumberTable(new byte[]
		{
			159, 115, 66, 109, 134, 116,
			54, 194
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSkyDriveProPath(string path)
		{
			string[] segments = String.instancehelper_split(path, "\\\\");
			if (segments.Length > 0)
			{
				// The last segment is accepted if it starts with either the configurable prefix or
				// the fixed constant prefix, compared case-insensitively.
				if (!JTextUtil.startsWithIgnoreCase(segments[segments.Length - 1], getSkyDriveProFolderNamePrefix()) && !JTextUtil.startsWithIgnoreCase(segments[segments.Length - 1], SideBarMessages_DoNotTranslate.SkyDriveProFolderPrefix))
				{
					return false;
				}
				return true;
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 66, 107, 43
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getSkyDriveProFolderNamePrefix()
		{
			// The configured prefix falls back to the branding configuration's personal-site
			// value.
			return JTextUtil.valOrDefault(SocialConfiguration.getSocialConfiguration().getSyncDefaultSkyDriveProFolderNamePrefix(), BrandingConfigurationProvisioned.getBrandingConfiguration().getPersonalSite());
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 162, 118, 104, 156,
			127, 9, 142, 158, 159, 12, 149, 124, 227,
			61, 237, 60, 240, 59, 236, 81
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isOneDriveTeamSiteLocation(string path)
		{
			// Opens the OneDrive accounts root under HKEY_CURRENT_USER, with setWow64 enabled
			// before any read.
			RegistrySettings registrySettings = new RegistrySettings(RootKey.HKEY_CURRENT_USER, SideBarMessages_DoNotTranslate.SharePointOffline_OneDriveAccountsRootPath);
			registrySettings.setWow64(true);
			string[] accounts = registrySettings.getSubItems("");
			int accountCount = accounts.Length;
			int accountIndex = 0;
			while (accountIndex < accountCount)
			{
				string account = accounts[accountIndex];
				// Each account is checked only if its tenants subkey exists, so accounts without
				// tenants are skipped.
				string tenantsPath = new StringBuilder(String.valueOf(account)).append("\\\\").append(SideBarMessages_DoNotTranslate.SharePointOffline_OneDriveTenants).toString();
				if (registrySettings.exists(tenantsPath))
				{
					string[] tenants = registrySettings.getSubItems(tenantsPath);
					int tenantCount = tenants.Length;
					for (int i = 0; i < tenantCount; i++)
					{
						string tenant = tenants[i];
						string[] valueNames = registrySettings.getValueNames(new StringBuilder(String.valueOf(tenantsPath)).append("\\\\").append(tenant).toString());
						string[] names = valueNames;
						int nameCount = names.Length;
						for (int j = 0; j < nameCount; j++)
						{
							string valueName = names[j];
							// The match is case-sensitive and needs ':' right after the path. So
							// "C:\A" matches the value name "C:\A:x" but not "C:\AB:x".
							if (String.instancehelper_startsWith(valueName, path) && String.instancehelper_length(valueName) > String.instancehelper_length(path) && String.instancehelper_charAt(valueName, String.instancehelper_length(path)) == ':')
							{
								return true;
							}
						}
					}
				}
				accountIndex++;
			}
			// Returns false when there are no accounts, no tenants or no matching value name.
			return false;
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SPOfflineRegistryProvider()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 162, 136, 139, 114,
			110, 111, 109, 127, 29, 228, 59, 236, 75,
			119, 110, 122, 127, 8, 127, 29, 228, 59,
			240, 75, 151, 110, 122, 102, 153, 109, 127,
			29, 228, 55, 240, 77
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getOfflineRootFsPath()
		{
			// Checks in priority order: OneDrive team-site locations, then SharePoint folder
			// paths, then personal-folder paths. The first matching location wins.
			string[] localSyncClientDiskLocations = getLocalSyncClientDiskLocations();
			// Team-site matching runs only when the OneDrive client is used for team sites.
			if (OfflineSyncHelper.isOneDriveClientUsedForTeamSites())
			{
				string[] teamSiteLocations = localSyncClientDiskLocations;
				int teamSiteCount = teamSiteLocations.Length;
				for (int i = 0; i < teamSiteCount; i++)
				{
					string location = teamSiteLocations[i];
					if (isOneDriveTeamSitePath(location))
					{
						int separatorIndex = String.instancehelper_lastIndexOf(location, "\\");
						string rootPath = String.instancehelper_substring(location, 0, separatorIndex);
						// Drops the last segment, so "C:\X\Site" becomes "C:\X" and then "C:/X".
						return String.instancehelper_replace(rootPath, '\\', '/');
					}
				}
			}
			string[] sharePointLocations = localSyncClientDiskLocations;
			int sharePointCount = sharePointLocations.Length;
			for (int i = 0; i < sharePointCount; i++)
			{
				string location = sharePointLocations[i];
				if (isSharePointPath(location))
				{
					int folderIndex = String.instancehelper_lastIndexOf(JTextUtil.toLower(location), JTextUtil.toLower(getSkyDriveSharePointFolderName()));
					string rootPath = new StringBuilder(String.valueOf(String.instancehelper_substring(location, 0, folderIndex))).append(getSkyDriveSharePointFolderName()).toString();
					return String.instancehelper_replace(rootPath, '\\', '/');
				}
			}
			string[] skyDriveProLocations = localSyncClientDiskLocations;
			int skyDriveProCount = skyDriveProLocations.Length;
			for (int i = 0; i < skyDriveProCount; i++)
			{
				string location = skyDriveProLocations[i];
				if (isSkyDriveProPath(location))
				{
					int prefixIndex = String.instancehelper_lastIndexOf(JTextUtil.toLower(location), JTextUtil.toLower(getSkyDriveProFolderNamePrefix()));
					// isSkyDriveProPath also accepts the constant prefix, so that prefix is
					// searched when the configured one is not found.
					if (prefixIndex < 0)
					{
						prefixIndex = String.instancehelper_lastIndexOf(JTextUtil.toLower(location), JTextUtil.toLower(SideBarMessages_DoNotTranslate.SkyDriveProFolderPrefix));
					}
					string rootPath = String.instancehelper_substring(location, 0, prefixIndex);
					return String.instancehelper_replace(rootPath, '\\', '/');
				}
			}
			// An empty string means no location matched any of the three tests.
			return "";
		}
	}
}
