/*
 * Defines the contract for one configured site connection, plus three Java-style enumerations
 * nested in it. Per-site settings flow through the Properties constants. getString first reads the
 * site's local property store under the constant's name. Only when that store has no entry does it
 * fall back to a central GlobalSitesConfiguration lookup, keyed by MySite\<name> for OneDrive
 * sites or by <site key>\<name> for provisioned accounts. A URL overload of getProvisionedString
 * walks the visible site configurations and keeps the central value of the deepest site whose URL
 * is a prefix of the given one. Each enum builds its constants in a static constructor and keeps
 * them in a private array that values() copies, and two Properties constants are subclasses that
 * replace getString.
 */
namespace com.daltedor.sharepoint.sidebar.extensions
{
	using System;
	using global::System.Reflection;
	using global::System.Runtime.CompilerServices;
	using global::IKVM.Attributes;
	using global::IKVM.Runtime;
	using global::ikvm.lang;
	using global::com.daltedor.common;

    /// <summary>
    /// One configured site connection. Per-site feature flags are not members here; they are read
    /// and written through getProperties() with the Properties constants as keys. Several settings
    /// have a matching isReadOnlyProvisioned flag that marks a centrally pushed value.
    /// </summary>
    [Implements(new string[] {
        "com.daltedor.sharepoint.sidebar.extensions.IAuthentication",
        "com.daltedor.sharepoint.sidebar.extensions.ILocalSyncedItem"
    })]
    public interface ISiteConfiguration : IAuthentication, ILocalSyncedItem, global::com.daltedor.sharepoint.sidebar.extensions.ISyncedItem
    {
        // Its read-only flag is isReadOnlyDefaultApplicationPage, without the word Provisioned
        // that the other read-only flags carry, so a search for isReadOnlyProvisioned will not
        // find it.
        global::System.String getDefaultApplicationPage();
        // Properties uses this URL in two places: the URL overload of getProvisionedString
        // compares it by prefix against a requested URL, and IsOffice365Property passes it to
        // Office365AuthHelpers.isOffice365Url to decide whether to force "true".
        global::System.String getSiteUrl();
        global::System.String getFriendlyName();
        // Selects the MySite\ prefix in central lookups, and must be true for IsSkyDrive to
        // resolve true.
        global::System.Boolean isAnyOneDriveSite();
        // Takes a Properties constant and a string and returns an ISiteConfiguration.
        // Properties.setProperty below does not call this member; it writes straight into
        // getProperties(), so the two are separate ways to store a value.
        global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration setProperty(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties iscp, global::System.String str);
        void setUrl(global::System.String str);
        void setFriendlyName(global::System.String str);
        void setBrowserAuthentication(global::System.Boolean b);
        global::System.String getServerType();
        global::System.String getUniqueIdentifier();
        global::System.String getSocialNetworkingServer();
        global::System.String getServerTypeDisplayName();
        void setIntegratedSecurity(global::System.Boolean b);
        global::System.Boolean isBrowserAuthentication();
        global::System.String getUsername();
        global::System.String getPassword();
        // Returns Object, so callers must cast the result back to ISiteConfiguration; the overload
        // clone(Boolean) further down has the same return type.
        global::System.Object clone();
        void setUsername(global::System.String str);
        void setPassword(global::System.String str);
        global::System.Boolean getIsExtendedSocialServer();
        global::System.Boolean isSettingsProvisioned();
        // Gates the second central lookup in Properties.getProvisionedString, which reads the key
        // built from getProvisionedSiteKey(), a backslash and the constant name. When this is
        // false, that lookup is not made.
        global::System.Boolean isProvisionedAccount();
        global::System.Boolean isCheckedForSocialServer();
        // Returns a SyncOrigin, not the nested Source enum declared at the end of this interface;
        // the two types are separate.
        global::com.daltedor.sharepoint.sidebar.extensions.SyncOrigin getProvisioningOrigin();
        void initPropertiesFromSite(global::com.daltedor.contentlibrary.ContentSite cs, global::System.Boolean b);
        global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration getBaseConfiguration();
        void setAskForPassword(global::System.Boolean b);
        void setSocialNetworkingServer(global::System.String str);
        void setCheckedForSocialServer(global::System.Boolean b);
        global::System.Boolean askForPassword();
        global::System.Boolean isIntegratedSecurity();
        global::System.Boolean supportsAdHocSharing();
        global::System.Boolean isSharepointOnline();
        // Has no parameter, unlike the boolean setters around it; the matching getter is
        // getPasswordClearedAfter401.
        void setPasswordClearedAfter401();
        // Each isReadOnlyProvisioned getter has a setter further down. The pairs cover
        // DefaultSocialServer, IntegratedSecurity, BrowserAuthentication, SubSitesHidden,
        // OpenInWebApps, SupportsPreview, DefaultSearchSite, ClientCertificateId and Hidden. A new
        // provisioned setting needs both halves.
        global::System.Boolean isReadOnlyProvisionedDefaultSocialServer();
        global::System.Boolean getOpenInWebApps();
        // ePreviewStatus.isTrue treats Default the same as UserEnabled.
        global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus supportsPreview();
        global::System.Boolean getSubSitesHidden();
        global::System.Boolean isReadOnlyProvisionedIntegratedSecurity();
        global::System.Boolean isReadOnlyProvisionedBrowserAuthentication();
        global::System.Boolean isReadOnlyProvisionedSubSitesHidden();
        global::System.Boolean isReadOnlyProvisionedOpenInWebApps();
        global::System.Boolean isReadOnlyProvisionedSupportsPreview();
        global::System.Boolean getSavePassword();
        void setModified(global::System.Boolean b);
        void setServerType(global::System.String str);
        void setSubSitesHidden(global::System.Boolean b);
        void setOpenInWebApps(global::System.Boolean b);
        // Takes a boolean, although supportsPreview returns one of four ePreviewStatus values, so
        // a value set here cannot by itself name every state the getter can report.
        void setSupportsPreview(global::System.Boolean b);
        global::System.Boolean isHidden();
        void setSavePassword(global::System.Boolean b);
        // Used as the first segment of central keys for provisioned accounts, e.g.
        // <key>\SupportsSSO.
        global::System.String getProvisionedSiteKey();
        // Takes Object, while isProvisionedAccount returns a boolean, so what is stored here is
        // not the same thing the getter reports.
        void setProvisionedAccount(global::System.Object obj);
        global::com.daltedor.sharepoint.sidebar.provisioning.IProvisioningSource getProvisioningSource();
        void setProvisioningSource(global::com.daltedor.sharepoint.sidebar.provisioning.IProvisioningSource ips);
        void setSettingsProvisioned(global::System.Boolean b);
        void setReadOnlyProvisionedIntegratedSecurity(global::System.Boolean b);
        void setReadOnlyProvisionedSubSitesHidden(global::System.Boolean b);
        global::System.Boolean isDefaultSocialServer();
        void setDefaultSocialServer(global::System.Boolean b);
        void setReadOnlyProvisionedDefaultSocialServer(global::System.Boolean b);
        global::System.Boolean isDefaultSearchSite();
        void setDefaultSearchSite(global::System.Boolean b);
        global::System.Boolean isReadOnlyProvisionedDefaultSearchSite();
        void setReadOnlyProvisionedDefaultSearchSite(global::System.Boolean b);
        void setReadOnlyProvisionedOpenInWebApps(global::System.Boolean b);
        void setReadOnlyProvisionedBrowserAuthentication(global::System.Boolean b);
        global::System.Boolean isReadOnlyDefaultApplicationPage();
        void setReadOnlyDefaultApplicationPage(global::System.Boolean b);
        global::System.Boolean isReadOnlyProvisionedClientCertificateId();
        void setReadOnlyProvisionedClientCertificateId(global::System.Boolean b);
        global::System.Boolean isReadOnly();
        void setReadOnly(global::System.Boolean b);
        void setDefaultApplicationPage(global::System.String str);
        void setHidden(global::System.Boolean b);
        global::System.String getActualUsername();
        global::System.Boolean isModified();
        void setProvisioningOrigin(global::com.daltedor.sharepoint.sidebar.extensions.SyncOrigin so);
        void setReadOnlyProvisionedSupportsPreview(global::System.Boolean b);
        global::System.Boolean isReadOnlyProvisionedHidden();
        void setReadOnlyProvisionedHidden(global::System.Boolean b);
        void setUniqueIdentifier(global::System.String str);
        global::System.Object clone(global::System.Boolean b);
        // Has no parameter, unlike most setters here. The getter isAnyOneDriveSite controls both
        // the MySite\ central lookup and the derived IsSkyDrive value.
        void setAnyOneDriveSite();
        global::System.Boolean isEmailHidden();
        void setEmailHidden(global::System.Boolean b);
        void remove();
        global::System.Boolean getPasswordClearedAfter401();
        // Local store behind Properties.getString and setProperty, keyed by the Properties
        // constant names.
        global::com.daltedor.utils.IProperties getProperties();
        global::System.Boolean isPrioritized();
        void setPrioritized(global::System.Boolean b);
        void resetBaseConfiguration();
        
        // Preview support state for a site, as returned by supportsPreview.
        [Serializable]
        [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        [Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration$ePreviewStatus;>;")]
        [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public sealed class ePreviewStatus : global::java.lang.Enum
        {
            /// <summary>
            /// The four constants are created once in the static constructor and exposed through
            /// the read-only properties below. isTrue compares by reference, so there must be
            /// exactly one instance of each.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus notSupported;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus userDisabled;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus userEnabled;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus defaultValue;
            /// <summary>
            /// Declaration-ordered array behind values(). values() copies it, so this shared array
            /// is never handed to callers.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus[] allValues;
            /// <summary>
            /// Calling this runs the static constructor, so the four constants exist afterwards.
            /// </summary>
            [SpecialName]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static void EnsureClassInitialized()
            {
            }
            
            [LineNumberTable(117)]
            public global::System.Boolean isTrue()
            {
                // Default counts as enabled. Only UserEnabled and Default give true; NotSupported
                // and UserDisabled give false. Each constant is a single instance, so comparing
                // identity is enough.
                if ((object)this != userEnabled && (object)this != defaultValue)
                {
                    return false;
                }
                return true;
            }
            
            /// <summary>
            /// Private, so nothing outside this class can add a fifth state. The name and ordinal
            /// go to java.lang.Enum, which name(), ordinal() and compareTo read back.
            /// </summary>
            [LineNumberTable(110)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private ePreviewStatus(global::System.String str, global::System.Int32 i) : base(str, i)
            {
                // GC.KeepAlive only keeps the reference reachable up to this call. The constant
                // outlives it because the static constructor stores it in a static field.
                global::System.GC.KeepAlive(this);
            }
            
            [LineNumberTable(new byte[] {
                159, 114, 66, 113, 113, 113, 241, 59
            })]
            static ePreviewStatus()
            {
                // Ordinals 0 to 3 follow declaration order and must match __Enum.
                notSupported = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus("NotSupported", 0);
                userDisabled = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus("UserDisabled", 1);
                userEnabled = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus("UserEnabled", 2);
                defaultValue = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus("Default", 3);
                // Same order as the ordinals, so values()[i].ordinal() equals i for i from 0 to 3.
                allValues = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus[]
                {
                    notSupported,
                    userDisabled,
                    userEnabled,
                    defaultValue
                };
            }
            
            /// <summary>
            /// Copies allValues into a new four-element array on every call. Changing the returned
            /// array affects neither the constants nor later calls.
            /// </summary>
            [LineNumberTable(1)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus[] values()
            {
                global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus[] array = allValues;
                int num = 0;
                global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus[] copy = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus[array.Length];
                global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(array, num, copy, 0, array.Length);
                return copy;
            }
            
            /// <summary>
            /// Matches the name given to the constructor, such as "UserEnabled" or "Default". It
            /// does not match the field name defaultValue, and Java's Enum.valueOf throws
            /// IllegalArgumentException for a name it does not know.
            /// </summary>
            [LineNumberTable(1)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus valueOf(global::System.String str)
            {
                return (global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus>.Value, str);
            }
            
            /// <summary>
            /// These public properties are the .NET way to reach the internal fields, and each
            /// returns the same object on every call. HideFromJava keeps the getters out of the
            /// Java view of the class, where the fields themselves are the public constants.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus NotSupported
            {
                [HideFromJava]
                get => notSupported;
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus UserDisabled
            {
                [HideFromJava]
                get => userDisabled;
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus UserEnabled
            {
                [HideFromJava]
                get => userEnabled;
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus Default
            {
                [HideFromJava]
                get => defaultValue;
            }

            /// <summary>
            /// Members follow the ordinals, so (int)__Enum.UserEnabled is 2, the same as
            /// userEnabled.ordinal().
            /// </summary>
            [HideFromJava]
            [Serializable]
            public enum __Enum
            {
                NotSupported,
				
                UserDisabled,
                UserEnabled,
                Default
            }
        }
        
        // Keys for per-site settings. Each constant's name is the key in the site's local
        // properties and the last segment of central keys. Not sealed, because IsOffice365 and
        // IsSkyDrive override getString.
        [Serializable]
        [Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Enum)]
        [Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration$Properties;>;")]
        [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
        public class Properties : global::java.lang.Enum
        {
            /// <summary>
            /// Twenty-four constants are declared as fields, and each is created in the static
            /// constructor. The further keys reached through extra() have no field of their own.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties supportsSkyDrive;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties supportsOfflineSync;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties supportsFollowedSites;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties canVerifyAccess;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties supportsFollowing;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties supportsTeamSiteSharing;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties supportsMySiteSharing;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties supportsExtendedSocialServer;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties actualUserName;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties allowSpecialCharactersInFileFolderNames;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties isMySite;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties mySiteUrl;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties hasShareWithEveryoneFolder;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties provisionedKeyName;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties supportsGettingSiteCollections;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties supportsOffice365Groups;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties supportsObvaroTopics;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties supportsSSO;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties fullVersion;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties siteSource;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties isCloudDomain;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties isTemporaryConfiguration;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties isOffice365;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties isSkyDrive;
            /// <summary>
            /// After the static constructor finishes, this holds the 24 field constants followed by
            /// one constant per extraKeys entry, 57 in all.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties[] allValues;
            /// <summary>
            /// Empty by design. Calling any static member runs the explicit static constructor, so
            /// calling this forces all constants to be created.
            /// </summary>
            [SpecialName]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static void EnsureClassInitialized()
            {
            }
            
            /// <summary>
            /// Goes through the virtual getString, so IsOffice365 and IsSkyDrive answer from their
            /// overrides, not from the stored text. For example, IsOffice365 on an Office 365 URL
            /// judges the forced "true".
            /// </summary>
            [LineNumberTable(59)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual global::System.Boolean isTrue(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
            {
                // The value may come from either local or central settings; only its text is
                // judged by JTextUtil.isTrue.
                return global::com.daltedor.common.JTextUtil.isTrue(this.getString(config));
            }
            
            /// <summary>
            /// base.toString() is java.lang.Enum's, so the key is always the name given at
            /// construction, such as "SupportsOfflineSync", even if a subclass were to override
            /// toString.
            /// </summary>
            [LineNumberTable(57)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void setProperty(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, global::System.String value)
            {
                // Writes only to the local store, under the constant's name. config must not be
                // null. The value shadows any provisioned value on the next getString. For
                // IsOffice365 and IsSkyDrive, the overridden getString may not return it.
                config.getProperties().setProperty(base.toString(), value);
            }
            
            /// <summary>
            /// Calls isTrue, so it also goes through the virtual getString and sees the values
            /// forced by the IsOffice365 and IsSkyDrive overrides.
            /// </summary>
            [LineNumberTable(61)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual global::System.Boolean isFalse(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
            {
                // Exact negation of isTrue, so there is no third "unset" answer: any value that
                // isTrue rejects makes this true.
                int result;
                if (this.isTrue(config))
                {
                    result = 0;
                }
                else
                {
                    result = 1;
                }
                return (byte)result != 0;
            }
            
            [LineNumberTable(new byte[] {
                159, 126, 66, 99, 100, 115, 100, 
                105
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual global::System.String getString(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
            {
                // Local settings win over central ones. The central lookup runs only when the
                // local store has no entry (null) for this constant's name. A local value that is
                // not null, even an empty one, is returned without falling back.
                global::System.String text = null;
                // A null config skips the local store. getProvisionedString then also returns
                // null, so getString(null) is null for every constant that uses this base method.
                if (config != null)
                {
                    // The key is the constant's name, e.g. SupportsOfflineSync. Renaming a
                    // constant orphans any values already stored under the old name.
                    text = config.getProperties().getString(base.toString());
                }
                // Example for a OneDrive site: the local store holds SupportsSSO = "false" and the
                // central MySite\SupportsSSO is "true". The result is "false", and the central
                // store is not read. With no local entry, the result is whatever the central
                // lookup returns.
                if (text == null)
                {
                    text = this.getProvisionedString(config);
                }
                return text;
            }
            
            
            /// <summary>
            /// Used for the 22 plain constants and for every extraKeys entry. The two subclasses
            /// come in through the three-argument constructor, which chains to this one.
            /// </summary>
            [LineNumberTable(21)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private Properties(global::System.String str, global::System.Int32 i) : base(str, i)
            {
                // As in the other enums, KeepAlive does not decide the lifetime; the static field
                // does.
                global::System.GC.KeepAlive(this);
            }
            
            [LineNumberTable(new byte[] {
                159, 124, 98, 99, 114, 105, 127, 7, 
                113, 159, 23
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual global::System.String getProvisionedString(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
            {
                global::System.String result = null;
                // ProvisionedKeyName is never looked up centrally, so its value can come only from
                // local settings. A null config also gives null.
                if (config != null && (object)this != provisionedKeyName)
                {
                    // When this is false, result stays null here. For a site that is not OneDrive,
                    // the provisioned-account branch below is then the only central source.
                    if (config.isAnyOneDriveSite())
                    {
                        // OneDrive sites read a shared key, e.g. MySite\SupportsSSO for the
                        // SupportsSSO constant.
                        result = global::com.daltedor.sharepoint.sidebar.GlobalSitesConfiguration.getGlobalSitesConfiguration().getValue(new global::java.lang.StringBuilder("MySite\\").append(base.toString()).toString());
                    }
                    // An empty OneDrive value counts as missing here, so a provisioned account can
                    // still supply <site key>\SupportsSSO. When that fallback does not apply, the
                    // empty string is returned as it is.
                    if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(result) && config.isProvisionedAccount())
                    {
                        // Builds the key from the site key, a backslash and the constant name,
                        // e.g. K\SupportsOfflineSync for site key K. A null site key turns into
                        // the text "null" through String.valueOf, so the key becomes
                        // null\SupportsOfflineSync.
                        result = global::com.daltedor.sharepoint.sidebar.GlobalSitesConfiguration.getGlobalSitesConfiguration().getValue(new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)config.getProvisionedSiteKey())).append("\\").append(base.toString()).toString());
                    }
                }
                // Null when config is null, when the constant is ProvisionedKeyName, or when
                // neither branch ran. Otherwise it is whatever getValue returned for the last key
                // read.
                return result;
            }
            
            /// <summary>
            /// Ordinals must stay 0 to 23 in declaration order and match __Enum. The name strings
            /// are the persisted keys, so changing one changes where values are read and written.
            /// </summary>
            [LineNumberTable(new byte[] { 159, 137, 162, 113, 113, 113, 113, 113, 113, 113, 113, 113, 114, 114, 114, 114, 114, 114, 114, 114, 114, 114, 114, 114, 114, 242, 69, 242, 35 })]
            static Properties()
            {
                supportsSkyDrive = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("SupportsSkyDrive", 0);
                supportsOfflineSync = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("SupportsOfflineSync", 1);
                supportsFollowedSites = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("SupportsFollowedSites", 2);
                canVerifyAccess = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("CanVerifyAccess", 3);
                supportsFollowing = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("SupportsFollowing", 4);
                supportsTeamSiteSharing = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("SupportsTeamSiteSharing", 5);
                supportsMySiteSharing = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("SupportsMySiteSharing", 6);
                supportsExtendedSocialServer = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("SupportsExtendedSocialServer", 7);
                actualUserName = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("ActualUserName", 8);
                allowSpecialCharactersInFileFolderNames = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("AllowSpecialCharactersInFileFolderNames", 9);
                isMySite = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("IsMySite", 10);
                mySiteUrl = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("MySiteUrl", 11);
                hasShareWithEveryoneFolder = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("HasShareWithEveryoneFolder", 12);
                // getProvisionedString compares against this field by reference, not by name.
                // Changing the name string keeps that exclusion, but it moves where the local
                // value is stored.
                provisionedKeyName = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("ProvisionedKeyName", 13);
                supportsGettingSiteCollections = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("SupportsGettingSiteCollections", 14);
                supportsOffice365Groups = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("SupportsOffice365Groups", 15);
                supportsObvaroTopics = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("SupportsObvaroTopics", 16);
                supportsSSO = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("SupportsSSO", 17);
                fullVersion = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("FullVersion", 18);
                siteSource = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("SiteSource", 19);
                isCloudDomain = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("IsCloudDomain", 20);
                isTemporaryConfiguration = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties("IsTemporaryConfiguration", 21);
                // These two constants are subclass instances with their own getString; they still
                // take the next ordinals in order.
                isOffice365 = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.IsOffice365Property("IsOffice365", 22);
                // IsSkyDriveProperty reads supportsSkyDrive, which is created earlier in this same
                // body, so this line must stay after the supportsSkyDrive line.
                isSkyDrive = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.IsSkyDriveProperty("IsSkyDrive", 23);
                // Array order must match the ordinals; values() hands out copies of it.
                allValues = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties[]
                {
                    supportsSkyDrive,
                    supportsOfflineSync,
                    supportsFollowedSites,
                    canVerifyAccess,
                    supportsFollowing,
                    supportsTeamSiteSharing,
                    supportsMySiteSharing,
                    supportsExtendedSocialServer,
                    actualUserName,
                    allowSpecialCharactersInFileFolderNames,
                    isMySite,
                    mySiteUrl,
                    hasShareWithEveryoneFolder,
                    provisionedKeyName,
                    supportsGettingSiteCollections,
                    supportsOffice365Groups,
                    supportsObvaroTopics,
                    supportsSSO,
                    fullVersion,
                    siteSource,
                    isCloudDomain,
                    isTemporaryConfiguration,
                    isOffice365,
                    isSkyDrive
                };
                // Keys added after the first 24, in the order of extraKeys.
                global::System.Collections.Generic.List<Properties> all = new global::System.Collections.Generic.List<Properties>(allValues);
                // extraKeys is already set at this point, because C# runs static field
                // initializers before the static constructor body, even when the field is declared
                // later in the class. Ordinals continue from allValues.Length, which is 24.
                // ParentUniqueID gets 24, and the last of the 33 entries gets 56.
                for (int k = 0; k < extraKeys.Length; k++)
                {
                    // Each extra entry is a plain Properties built with the private constructor.
                    // It uses the base getString and getProvisionedString: local first, then
                    // MySite\<name> or <site key>\<name>.
                    all.Add(new Properties(extraKeys[k], allValues.Length + k));
                }
                // Replaces the 24-entry array with the 57-entry one. __Enum still lists only the
                // first 24.
                allValues = all.ToArray();
            }
            
            /// <summary>
            /// Finds the centrally provisioned value for a URL by checking every configured site
            /// whose address is a prefix of it, and keeps the value from the most specific one.
            /// Local settings are not consulted. The getString overrides in IsOffice365Property and
            /// IsSkyDriveProperty do not apply here, because only the per-config
            /// getProvisionedString is called. Returns null when no matching site has a provisioned
            /// value.
            /// </summary>
            [LineNumberTable(new byte[] {
                159, 121, 66, 99, 99, 127, 1, 125, 
                99, 106, 101, 100, 232, 58, 233, 73
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual global::System.String getProvisionedString(global::System.String url)
            {
                // URL of the site whose value is currently kept; null until a matching site with a
                // value is found.
                global::System.String text = null;
                // Value from the kept site. It stays null until a matching site with a non-null
                // provisioned value is found.
                global::System.String result = null;
                // Only the sites returned for IConfigurationProvider.VisibleSites are considered.
                // A configuration that this filter leaves out never contributes, even when its URL
                // matches.
                global::java.util.Iterator iterator = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(global::com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.VisibleSites).iterator();
                while (iterator.hasNext())
                {
                    global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration = (global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)iterator.next();
                    // First test: the site's URL must be a prefix of the requested URL. For
                    // example, site A/B matches a request for A/B/C, but site A/X does not.
                    if (global::com.daltedor.common.JFileUtil.urlStartsWith(url, siteConfiguration.getSiteUrl()))
                    {
                        // Skips a site that is no deeper than the one already kept: if the kept
                        // URL starts with this site's URL, this site is the same site or an
                        // ancestor. Example for URL A/B/C, with site A holding "1" and site A/B
                        // holding "2". If A comes first, A is kept. A does not start with A/B, so
                        // A/B is read and "2" replaces "1". If A/B comes first, A is skipped here.
                        // Either order gives "2".
                        if (global::com.daltedor.common.JFileUtil.urlStartsWith(text, siteConfiguration.getSiteUrl()))
                        {
                            continue;
                        }
                        // Calls the per-config overload, so only central settings are read. For
                        // ProvisionedKeyName that overload returns null, so this method returns
                        // null for that constant whatever the sites hold.
                        global::System.String provisionedString = this.getProvisionedString(siteConfiguration);
                        // A site with no provisioned value leaves the current choice in place. So
                        // a deeper site without a value does not hide a shallower one that has a
                        // value.
                        if (provisionedString != null)
                        {
                            result = provisionedString;
                            text = siteConfiguration.getSiteUrl();
                        }
                    }
                }
                // Possible results: null when no visible site matches or none of the matching
                // sites has a value; otherwise the value of the deepest matching site that has
                // one.
                return result;
            }
            
            [LineNumberTable(98)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual global::System.Boolean isTrue(global::com.daltedor.sharepoint.view.ViewItem item)
            {
                // A null item gives false. The item's configuration is passed on to the config
                // overload without a check.
                if (item != null && this.isTrue(item.getConfiguration()))
                {
                    return true;
                }
                return false;
            }
            
            [LineNumberTable(100)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual global::System.String getString(global::com.daltedor.sharepoint.view.ViewItem item)
            {
                // A null item gives null instead of reaching the config overload.
                if (item == null)
                {
                    return null;
                }
                return this.getString(item.getConfiguration());
            }
            
            /// <summary>
            /// The copy has 57 entries, including the constants built from extraKeys, so code that
            /// assumes 24 entries or matches against __Enum must allow for the rest.
            /// </summary>
            [LineNumberTable(1)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties[] values()
            {
                global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties[] array = allValues;
                int num = 0;
                // Returns a fresh copy each call, so callers cannot reorder or replace entries in
                // the shared array.
                global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties[] copy = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties[array.Length];
                global::IKVM.Runtime.ByteCodeHelper.arraycopy(array, num, copy, 0, array.Length);
                return copy;
            }
            
            [LineNumberTable(1)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties valueOf(global::System.String str)
            {
                // Expects the exact constant name, e.g. "SupportsSSO". Java's Enum.valueOf throws
                // IllegalArgumentException for an unknown name and NullPointerException for null.
                return (global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties>.Value, str);
            }
            
            /// <summary>
            /// Constructor used by the nested subclasses. The third argument is always default and
            /// is ignored.
            /// </summary>
            [Modifiers(Modifiers.Synthetic)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(21)]
			internal Properties(global::System.String str, global::System.Int32 i, global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties iscp) : this(str, i)
			{
                global::System.GC.KeepAlive(this);
			}
			
			/// <summary>
			/// Each property returns the field created in the static constructor, the same object
			/// on every call, so comparing by reference against these works.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties SupportsSkyDrive
			{
				[HideFromJava]
				get => supportsSkyDrive;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties SupportsOfflineSync
			{
				[HideFromJava]
				get => supportsOfflineSync;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties SupportsFollowedSites
			{
				[HideFromJava]
				get => supportsFollowedSites;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties CanVerifyAccess
			{
				[HideFromJava]
				get => canVerifyAccess;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties SupportsFollowing
			{
				[HideFromJava]
				get => supportsFollowing;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties SupportsTeamSiteSharing
			{
				[HideFromJava]
				get => supportsTeamSiteSharing;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties SupportsMySiteSharing
			{
				[HideFromJava]
				get => supportsMySiteSharing;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties SupportsExtendedSocialServer
			{
				[HideFromJava]
				get => supportsExtendedSocialServer;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties ActualUserName
			{
				[HideFromJava]
				get => actualUserName;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties AllowSpecialCharactersInFileFolderNames
			{
				[HideFromJava]
				get => allowSpecialCharactersInFileFolderNames;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties IsMySite
			{
				[HideFromJava]
				get => isMySite;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties MySiteUrl
			{
				[HideFromJava]
				get => mySiteUrl;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties HasShareWithEveryoneFolder
			{
				[HideFromJava]
				get => hasShareWithEveryoneFolder;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties ProvisionedKeyName
			{
				[HideFromJava]
				get => provisionedKeyName;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties SupportsGettingSiteCollections
			{
				[HideFromJava]
				get => supportsGettingSiteCollections;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties SupportsOffice365Groups
			{
				[HideFromJava]
				get => supportsOffice365Groups;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties SupportsObvaroTopics
			{
				[HideFromJava]
				get => supportsObvaroTopics;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties SupportsSSO
			{
				[HideFromJava]
				get => supportsSSO;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties FullVersion
			{
				[HideFromJava]
				get => fullVersion;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties SiteSource
			{
				[HideFromJava]
				get => siteSource;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties IsCloudDomain
			{
				[HideFromJava]
				get => isCloudDomain;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties IsTemporaryConfiguration
			{
				[HideFromJava]
				get => isTemporaryConfiguration;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties IsOffice365
			{
				[HideFromJava]
				get => isOffice365;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties IsSkyDrive
			{
				[HideFromJava]
				get => isSkyDrive;
			}

			// Site keys beyond the first 24. Each one is a key of its own in the local and central
			// settings, like the constants above.
			private static readonly string[] extraKeys = new string[] { "ParentUniqueID", "PropIsOffice365_SSO", "IsPersonalDocumentsSite", "EscapeUrlCharacters", "XPRESS", "SHAREPOINT_PROVISIONED", "PROP_MY_SITE", "PROP_IS_SOCIAL_SERVER", "PROP_CUSTOM_BRANDING", "IS_ADD_CLOUD_SITE", "NEVER_REMEMBER", "FEDERATED_LOGIN", "ContainsMultipleSiteCollections", "showConfigurationAfterPageLoad", "UseSiteUrlInErrors", "DoNotUseProperSiteName", "OfficeOnline", "SupportsSharing", "inviteExternalUsersEnabled", "far", "fat", "faw", "faz", "fbb", "fbc", "fbh", "fbi", "fbj", "fbk", "fbn", "fbo", "fbp", "__n7d29ba537b145b07fbf5cccd" };

			/// <summary>
			/// Looks the constant up by name through Enum.valueOf on every access instead of
			/// reading a stored field. The name passed must match an extraKeys string exactly,
			/// including case.
			/// </summary>
			private static Properties extra(string name)
			{
				return (Properties)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<Properties>.Value, name);
			}

			/// <summary>
			/// Each property from here on returns the constant whose name is the same string in
			/// extraKeys. That string, not the property name, is the key used in local and central
			/// settings.
			/// </summary>
			public static Properties ParentUniqueID => extra("ParentUniqueID");

			/// <summary>
			/// Alias, not a separate key. It returns the same CanVerifyAccess instance, so reads
			/// and writes go under the name CanVerifyAccess.
			/// </summary>
			public static Properties IsValidEmailAccessServer => CanVerifyAccess;

			public static Properties PropIsOffice365_SSO => extra("PropIsOffice365_SSO");

			public static Properties IsPersonalDocumentsSite => extra("IsPersonalDocumentsSite");

			public static Properties EscapeUrlCharacters => extra("EscapeUrlCharacters");

			public static Properties XPRESS => extra("XPRESS");

			public static Properties SHAREPOINT_PROVISIONED => extra("SHAREPOINT_PROVISIONED");

			public static Properties PROP_MY_SITE => extra("PROP_MY_SITE");

			public static Properties PROP_IS_SOCIAL_SERVER => extra("PROP_IS_SOCIAL_SERVER");

			public static Properties PROP_CUSTOM_BRANDING => extra("PROP_CUSTOM_BRANDING");

			public static Properties IS_ADD_CLOUD_SITE => extra("IS_ADD_CLOUD_SITE");

			public static Properties NEVER_REMEMBER => extra("NEVER_REMEMBER");

			public static Properties FEDERATED_LOGIN => extra("FEDERATED_LOGIN");

			public static Properties ContainsMultipleSiteCollections => extra("ContainsMultipleSiteCollections");

			public static Properties showConfigurationAfterPageLoad => extra("showConfigurationAfterPageLoad");

			public static Properties UseSiteUrlInErrors => extra("UseSiteUrlInErrors");

			public static Properties DoNotUseProperSiteName => extra("DoNotUseProperSiteName");

			public static Properties OfficeOnline => extra("OfficeOnline");

			public static Properties SupportsSharing => extra("SupportsSharing");

			public static Properties inviteExternalUsersEnabled => extra("inviteExternalUsersEnabled");

			public static Properties far => extra("far");

			public static Properties fat => extra("fat");

			public static Properties faw => extra("faw");

			public static Properties faz => extra("faz");

			public static Properties fbb => extra("fbb");

			public static Properties fbc => extra("fbc");

			public static Properties fbh => extra("fbh");

			public static Properties fbi => extra("fbi");

			public static Properties fbj => extra("fbj");

			public static Properties fbk => extra("fbk");

			public static Properties fbn => extra("fbn");

			public static Properties fbo => extra("fbo");

			public static Properties fbp => extra("fbp");

			public static Properties __n7d29ba537b145b07fbf5cccd => extra("__n7d29ba537b145b07fbf5cccd");

			/// <summary>
			/// Subclass used only for the IsOffice365 constant, which the outer static constructor
			/// creates with ordinal 22.
			/// </summary>
			[Serializable]
			[SpecialName]
			[Modifiers(Modifiers.Super | Modifiers.Enum)]
			[InnerClass(null, Modifiers.Enum)]
			[EnclosingMethod(null, null, null)]
			internal class IsOffice365Property : global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties
			{
				/// <summary>
				/// Empty. Calling it triggers the static constructor below, which in turn
				/// initializes the outer class.
				/// </summary>
				[SpecialName]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public static void EnsureIsOffice365Initialized()
				{
				}
				
				[HideFromJava]
				static IsOffice365Property()
				{
                    // Runs the outer class's static constructor first, so that shared constants
                    // such as supportsSkyDrive exist before this subclass is used.
                    global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.EnsureClassInitialized();

				}
				
				/// <summary>
				/// Receives "IsOffice365" and 22 from the outer static constructor. The name and
				/// ordinal end up in java.lang.Enum through the private two-argument constructor.
				/// </summary>
				[LineNumberTable(new byte[] { 159, 131, 130, 234, 19 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal IsOffice365Property(global::System.String str, global::System.Int32 i) : base(str, i, default(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties))
				{
                    global::System.GC.KeepAlive(this);

				}
				
				[LineNumberTable(48)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public override global::System.String getString(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
				{
					// An Office 365 URL forces "true" whatever is stored, so a local "false"
					// cannot turn it off for such sites. Other URLs use the normal
					// local-then-central lookup.
					if (config != null && global::com.daltedor.utils.Office365AuthHelpers.isOffice365Url(config.getSiteUrl()))
					{
						return "true";
					}
					return base.getString(config);
				}
			}
			
			/// <summary>
			/// Subclass used only for the IsSkyDrive constant, with ordinal 23. Its value is
			/// computed from two other facts about the site rather than stored.
			/// </summary>
			[Serializable]
			[SpecialName]
			[Modifiers(Modifiers.Super | Modifiers.Enum)]
			[InnerClass(null, Modifiers.Enum)]
			[EnclosingMethod(null, null, null)]
			internal class IsSkyDriveProperty : global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties
			{
				[SpecialName]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public static void EnsureIsSkyDriveInitialized()
				{
				}
				
				[HideFromJava]
				static IsSkyDriveProperty()
				{
                    // Same reason as in IsOffice365Property: getString below reads
                    // supportsSkyDrive, which the outer static constructor creates.
                    global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.EnsureClassInitialized();

				}
				
				[LineNumberTable(new byte[] { 159, 130, 162, 234, 14 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal IsSkyDriveProperty(global::System.String str, global::System.Int32 i) : base(str, i, default(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties))
				{
                    global::System.GC.KeepAlive(this);

				}
				
				/// <summary>
				/// Example: for a OneDrive site, SupportsSkyDrive is resolved local first, then
				/// through MySite\SupportsSkyDrive, and the result follows its isTrue. A site that
				/// is not OneDrive gives "false" without reading SupportsSkyDrive at all, because
				/// &amp;&amp; stops at the first false operand.
				/// </summary>
				[LineNumberTable(53)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public override global::System.String getString(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
				{
					// Derived, not stored. Gives "true" only for a OneDrive site whose
					// SupportsSkyDrive resolves true, otherwise "false" (also for no site, as the
					// base getString allows). Anything stored under IsSkyDrive itself is never read.
					return global::java.lang.Boolean.toString(config != null && config.isAnyOneDriveSite() && global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.supportsSkyDrive.isTrue(config));
				}
			}
			
			/// <summary>
			/// Mirror of the constants for .NET callers; the member order must match the ordinals
			/// above.
			/// </summary>
			[HideFromJava]
            [Serializable]
            public enum __Enum
			{
				/// <summary>
				/// There are no members for the extraKeys constants, so ordinals 24 to 56 have no
				/// __Enum counterpart.
				/// </summary>
				SupportsSkyDrive,
				SupportsOfflineSync,
				SupportsFollowedSites,
				CanVerifyAccess,
				SupportsFollowing,
				SupportsTeamSiteSharing,
				SupportsMySiteSharing,
				SupportsExtendedSocialServer,
				ActualUserName,
				AllowSpecialCharactersInFileFolderNames,
				IsMySite,
				MySiteUrl,
				HasShareWithEveryoneFolder,
				ProvisionedKeyName,
				SupportsGettingSiteCollections,
				SupportsOffice365Groups,
				SupportsObvaroTopics,
				SupportsSSO,
				FullVersion,
				SiteSource,
				IsCloudDomain,
				IsTemporaryConfiguration,
				IsOffice365,
				IsSkyDrive
			}
        }
        
        // Where a site configuration came from. Ordinals 0 to 6 follow declaration order.
        [Serializable]
        [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        [Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration$Source;>;")]
        [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public sealed class Source : global::java.lang.Enum
        {
            /// <summary>
            /// Seven constants are created in the static constructor, with ordinals 0 to 6.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source provisioned;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source onBoarding;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source manual;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source discover;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source social;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source upgrade;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source unspecified;
            /// <summary>
            /// Holds only these seven. fbv, fbw and fby below are not added, so values() does not
            /// return them.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source[] allValues;
            /// <summary>
            /// Empty. Calling it runs the static constructor, so the seven constants exist
            /// afterwards.
            /// </summary>
            [SpecialName]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static void EnsureClassInitialized()
            {
            }
            
            /// <summary>
            /// Returns a display form built by Utils.mixedCaseToTitle, not the constant name, so
            /// this output is not valid input for valueOf. Use name() for the stable identifier.
            /// </summary>
            [LineNumberTable(107)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override global::System.String toString()
            {
                // Because toString is overridden, string concatenation and logging show the
                // converted text. base.toString() here is java.lang.Enum's, which still gives the
                // constant name.
                return global::com.daltedor.utils.Utils.mixedCaseToTitle(base.toString());
            }
            
            [LineNumberTable(103)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private Source(global::System.String str, global::System.Int32 i) : base(str, i)
            {
                global::System.GC.KeepAlive(this);
            }
            
            [LineNumberTable(new byte[] { 159, 116, 98, 31, 82 })]
            static Source()
            {
                // The order of these lines sets the ordinals. The fbv, fbw and fby fields are
                // created before this body runs, because C# runs static field initializers first.
                provisioned = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source("Provisioned", 0);
                onBoarding = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source("OnBoarding", 1);
                manual = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source("Manual", 2);
                discover = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source("Discover", 3);
                social = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source("Social", 4);
                upgrade = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source("Upgrade", 5);
                unspecified = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source("Unspecified", 6);
                allValues = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source[]
                {
                    provisioned,
                    onBoarding,
                    manual,
                    discover,
                    social,
                    upgrade,
                    unspecified
                };
            }
            
            /// <summary>
            /// Copies the seven-entry array on every call, so changing the result does not affect
            /// later calls.
            /// </summary>
            [LineNumberTable(1)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source[] values()
            {
                global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source[] array = allValues;
                int num = 0;
                global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source[] copy = new global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source[array.Length];
                global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(array, num, copy, 0, array.Length);
                return copy;
            }
            
            /// <summary>
            /// Java's Enum.valueOf throws IllegalArgumentException for a name it does not know,
            /// such as a string that came from toString.
            /// </summary>
            [LineNumberTable(1)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source valueOf(global::System.String str)
            {
                // Takes the constant name, e.g. "OnBoarding", not the text produced by toString.
                return (global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source>.Value, str);
            }
            
            /// <summary>
            /// Each property returns the same instance on every call, so comparing by reference
            /// works for these constants.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source Provisioned
            {
                [HideFromJava]
                get => provisioned;
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source OnBoarding
            {
                [HideFromJava]
                get => onBoarding;
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source Manual
            {
                [HideFromJava]
                get => manual;
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source Discover
            {
                [HideFromJava]
                get => discover;
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source Social
            {
                [HideFromJava]
                get => social;
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source Upgrade
            {
                [HideFromJava]
                get => upgrade;
			}
			
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source Unspecified
			{
				[HideFromJava]
				get => unspecified;
			}

			// Further origins the callers record, each with its own identity.
			private static readonly Source fbvValue = new Source("fbv", 7);
			/// <summary>
			/// These take ordinals 7, 8 and 9, continuing after Unspecified, each with a name
			/// string of its own.
			/// </summary>
			private static readonly Source fbwValue = new Source("fbw", 8);
			private static readonly Source fbyValue = new Source("fby", 9);
			/// <summary>
			/// Public access to the three further origins. Each returns the same stored instance
			/// every time, so comparing by reference works as it does for the seven above.
			/// </summary>
			public static Source fbv => fbvValue;
			public static Source fbw => fbwValue;
			public static Source fby => fbyValue;
			
			/// <summary>
			/// Mirrors ordinals 0 to 6 only. fbv, fbw and fby have no member here, so code that
			/// maps a Source to this enum by ordinal must allow for them.
			/// </summary>
			[HideFromJava]
            [Serializable]
            public enum __Enum
			{
				Provisioned,
				OnBoarding,
				Manual,
				Discover,
				Social,
				Upgrade,
				Unspecified
			}
		}
    }
}
