/*
 * Implements ISiteConfiguration with a single piece of stored data, the username passed to the
 * constructor, which getUsername hands back. Apart from that value, the getters return fixed
 * results: null, false, an empty string from getOriginalUrl, or the instance itself from
 * getBaseConfiguration and setProperty. Every setter and mutating method is an empty body, so
 * nothing changes after construction and no call order matters. Cloning, with or without the flag,
 * produces a new instance carrying the same username, so a copy behaves exactly like the source.
 */
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.provisioning;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.sidebar.extensions
{
    /// <summary>
    /// Deriving from java.lang.Object is what lets clone() below be declared as an override; no
    /// member writes state after construction, so an instance stays as it was built.
    /// </summary>
    public class DummySiteConfiguration : java.lang.Object, ISiteConfiguration
    {
        /// <summary>
        /// The only state of the class, assigned once in the constructor and read only by
        /// getUsername and clone; a null passed in is kept and returned unchanged.
        /// </summary>
        private readonly string _dummyUsername;

        public DummySiteConfiguration(string dummyUsername)
        {
            this._dummyUsername = dummyUsername;
        }

        /// <summary>
        /// Rebuilds from the username instead of copying fields, which is equivalent because the
        /// username is the only state; clone(bool) also routes here.
        /// </summary>
        public override object clone()
        {
            return new DummySiteConfiguration(this._dummyUsername);
        }

        /// <summary>
        /// Returns null rather than any authentication type, so a caller that reads a member of the
        /// result without a null check would fail.
        /// </summary>
        public virtual AuthenticationType getAuthenticationType()
        {
            return null;
        }

        public virtual bool isCloud()
        {
            return false;
        }

        public virtual bool isCustomAuthentication()
        {
            return false;
        }

        /// <summary>
        /// Always reports a difference, even against another instance built with the same username,
        /// because neither argument is inspected.
        /// </summary>
        public virtual bool hasSameSettings(ISyncedItem other, SyncMyLinksOperation.SocialConfigData socialConfig)
        {
            return false;
        }

        public virtual bool isRemoved()
        {
            return false;
        }

        public virtual bool isForceRemoved()
        {
            return false;
        }

        /// <summary>
        /// With this returning false and the sync-origin and not-sync accessors fixed at null and
        /// false, nothing here marks the configuration for syncing.
        /// </summary>
        public virtual bool shouldBeSynced()
        {
            return false;
        }

        /// <summary>
        /// Like hasSameSettings, ignores its argument and never reports a match, including when
        /// compared with itself.
        /// </summary>
        public virtual bool isSame(ISyncedItem other)
        {
            return false;
        }

        public virtual SyncOrigin getSyncOrigin()
        {
            return null;
        }

        public virtual void setSyncOrigin(SyncOrigin syncOrigin)
        {
        }

        public virtual bool notSyncWithServer()
        {
            return false;
        }

        public virtual void setNotSyncWithServer(bool notSync)
        {
        }

        /// <summary>
        /// The constructor value is the one result that varies between instances; getActualUsername
        /// below still returns null, so the two username getters disagree whenever a non-null name
        /// was given.
        /// </summary>
        public virtual string getUsername()
        {
            return this._dummyUsername;
        }

        public virtual string getActualUsername()
        {
            return null;
        }

        /// <summary>
        /// The value is discarded, so after construction with "a" and a call with "b", getUsername
        /// still returns "a".
        /// </summary>
        public virtual void setUsername(string value)
        {
        }

        public virtual string getPassword()
        {
            return null;
        }

        public virtual void setPassword(string value)
        {
        }

        public virtual string getSiteUrl()
        {
            return null;
        }

        public virtual void setUrl(string value)
        {
        }

        public virtual string getProvisionedSiteKey()
        {
            return null;
        }

        public virtual string getFriendlyName()
        {
            return null;
        }

        public virtual void setFriendlyName(string FriendlyName)
        {
        }

        public virtual bool isIntegratedSecurity()
        {
            return false;
        }

        public virtual void setIntegratedSecurity(bool value)
        {
        }

        /// <summary>
        /// Each of the read-only provisioned flags in this class reads false and its matching
        /// setter ignores its argument, so no setting ever appears locked by provisioning.
        /// </summary>
        public virtual bool isReadOnlyProvisionedIntegratedSecurity()
        {
            return false;
        }

        public virtual void setReadOnlyProvisionedIntegratedSecurity(bool forceProvisionedIntegratedSecurity)
        {
        }

        public virtual bool getSubSitesHidden()
        {
            return false;
        }

        public virtual void setSubSitesHidden(bool value)
        {
        }

        public virtual bool isReadOnlyProvisionedSubSitesHidden()
        {
            return false;
        }

        public virtual void setReadOnlyProvisionedSubSitesHidden(bool forceProvisionedSubSitesHidden)
        {
        }

        public virtual SyncOrigin getProvisioningOrigin()
        {
            return null;
        }

        public virtual void setProvisioningOrigin(SyncOrigin origin)
        {
        }

        public virtual bool isDefaultSocialServer()
        {
            return false;
        }

        public virtual void setDefaultSocialServer(bool value)
        {
        }

        public virtual bool isReadOnlyProvisionedDefaultSocialServer()
        {
            return false;
        }

        public virtual void setReadOnlyProvisionedDefaultSocialServer(bool forceProvisionedDefaultSocialServer)
        {
        }

        public virtual bool isBrowserAuthentication()
        {
            return false;
        }

        public virtual void setBrowserAuthentication(bool browserAuthentication)
        {
        }

        public virtual bool isReadOnlyProvisionedBrowserAuthentication()
        {
            return false;
        }

        public virtual void setReadOnlyProvisionedBrowserAuthentication(bool forceProvisionedBrowserAuthentication)
        {
        }

        public virtual bool getOpenInWebApps()
        {
            return false;
        }

        public virtual void setOpenInWebApps(bool openInWebApps)
        {
        }

        public virtual bool isReadOnlyProvisionedOpenInWebApps()
        {
            return false;
        }

        public virtual void setReadOnlyProvisionedOpenInWebApps(bool forceProvisionedOpenInWebApps)
        {
        }

        /// <summary>
        /// Gives null instead of an ePreviewStatus value, and setSupportsPreview does not change
        /// that, so callers must allow for a null status.
        /// </summary>
        public virtual ISiteConfiguration.ePreviewStatus supportsPreview()
        {
            return null;
        }

        public virtual void setSupportsPreview(bool value)
        {
        }

        public virtual bool isReadOnlyProvisionedSupportsPreview()
        {
            return false;
        }

        public virtual void setReadOnlyProvisionedSupportsPreview(bool forceProvisionedSupportsPreview)
        {
        }

        public virtual bool isProvisionedAccount()
        {
            return false;
        }

        public virtual void setProvisionedAccount(object origin)
        {
        }

        public virtual bool isSettingsProvisioned()
        {
            return false;
        }

        public virtual void setSettingsProvisioned(bool value)
        {
        }

        public virtual bool isReadOnly()
        {
            return false;
        }

        public virtual void setReadOnly(bool value)
        {
        }

        public virtual bool isHidden()
        {
            return false;
        }

        public virtual void setHidden(bool value)
        {
        }

        public virtual bool isReadOnlyProvisionedHidden()
        {
            return false;
        }

        public virtual void setReadOnlyProvisionedHidden(bool forceProvisionedHidden)
        {
        }

        /// <summary>
        /// No identifier is held, so the result is null every time and setUniqueIdentifier leaves
        /// it that way.
        /// </summary>
        public virtual string getUniqueIdentifier()
        {
            return null;
        }

        public virtual void setUniqueIdentifier(string uniqueIdentifier)
        {
        }

        /// <summary>
        /// The instance serves as its own base configuration; since resetBaseConfiguration does
        /// nothing, this result never changes.
        /// </summary>
        public virtual ISiteConfiguration getBaseConfiguration()
        {
            return this;
        }

        public virtual void resetBaseConfiguration()
        {
        }

        public virtual string getServerType()
        {
            return null;
        }

        public virtual string getServerTypeDisplayName()
        {
            return null;
        }

        public virtual void setServerType(string value)
        {
        }

        public virtual string getSocialNetworkingServer()
        {
            return null;
        }

        public virtual void setSocialNetworkingServer(string serverUrl)
        {
        }

        public virtual void setCheckedForSocialServer(bool @checked)
        {
        }

        public virtual bool isCheckedForSocialServer()
        {
            return false;
        }

        public virtual bool isAnyOneDriveSite()
        {
            return false;
        }

        public virtual void setAnyOneDriveSite()
        {
        }

        public virtual void initPropertiesFromSite(ContentSite site, bool isTempConfig)
        {
        }

        public virtual bool getIsExtendedSocialServer()
        {
            return false;
        }

        /// <summary>
        /// Setters never record changes, so this stays false and setModified has no effect on it.
        /// </summary>
        public virtual bool isModified()
        {
            return false;
        }

        public virtual void setModified(bool isModified)
        {
        }

        /// <summary>
        /// Removal leaves the object untouched, so isRemoved and isForceRemoved keep returning
        /// false afterwards.
        /// </summary>
        public virtual void remove()
        {
        }

        public virtual bool supportsAdHocSharing()
        {
            return false;
        }

        public virtual void setSupportSharing()
        {
        }

        /// <summary>
        /// No property set is exposed, so the result is null and setProperty does not populate one.
        /// </summary>
        public virtual IProperties getProperties()
        {
            return null;
        }

        /// <summary>
        /// Both arguments are ignored and the same instance is returned, so a chain of setProperty
        /// calls runs without error and ends on an unchanged object.
        /// </summary>
        public virtual ISiteConfiguration setProperty(ISiteConfiguration.Properties prop, string value)
        {
            return this;
        }

        public virtual bool isResolved()
        {
            return false;
        }

        public virtual bool askForPassword()
        {
            return false;
        }

        public virtual bool getSavePassword()
        {
            return false;
        }

        public virtual bool isEmailHidden()
        {
            return false;
        }

        public virtual void setAskForPassword(bool value)
        {
        }

        public virtual void setEmailHidden(bool value)
        {
        }

        public virtual void setSavePassword(bool save)
        {
        }

        public virtual void setResolved()
        {
        }

        public virtual string getDefaultApplicationPage()
        {
            return null;
        }

        public virtual void setDefaultApplicationPage(string appPage)
        {
        }

        public virtual bool isReadOnlyDefaultApplicationPage()
        {
            return false;
        }

        public virtual void setReadOnlyDefaultApplicationPage(bool value)
        {
        }

        public virtual IProvisioningSource getProvisioningSource()
        {
            return null;
        }

        public virtual void setProvisioningSource(IProvisioningSource id)
        {
        }

        public virtual bool isPrioritized()
        {
            return false;
        }

        public virtual void setPrioritized(bool isPrioritized)
        {
        }

        /// <summary>
        /// Stays false, and setPasswordClearedAfter401 takes no argument and records nothing, so
        /// this flag never turns on.
        /// </summary>
        public virtual bool getPasswordClearedAfter401()
        {
            return false;
        }

        public virtual void setPasswordClearedAfter401()
        {
        }

        public virtual string getClientCertificateId()
        {
            return null;
        }

        public virtual void setClientCertificateId(string id)
        {
        }

        public virtual bool isReadOnlyProvisionedClientCertificateId()
        {
            return false;
        }

        public virtual void setReadOnlyProvisionedClientCertificateId(bool value)
        {
        }

        /// <summary>
        /// Returns an empty string where getSiteUrl returns null, so callers testing only for null
        /// see a URL here and none there.
        /// </summary>
        public virtual string getOriginalUrl()
        {
            return "";
        }

        /// <summary>
        /// The flag is ignored and the result is the same as clone(); there is no provisioned
        /// account to keep or drop, since setProvisionedAccount discards its argument.
        /// </summary>
        public virtual object clone(bool keepProvisionedAccount)
        {
            return clone();
        }

        /// <summary>
        /// Together with isCloud and isAnyOneDriveSite, all fixed at false, this configuration
        /// never presents itself as a hosted or OneDrive site.
        /// </summary>
        public virtual bool isSharepointOnline()
        {
            return false;
        }

        public virtual bool isDefaultSearchSite()
        {
            return false;
        }

        public virtual void setDefaultSearchSite(bool value)
        {
        }

        public virtual bool isReadOnlyProvisionedDefaultSearchSite()
        {
            return false;
        }

        /// <summary>
        /// The flag is ignored like the other setters, so isReadOnlyProvisionedDefaultSearchSite
        /// and isDefaultSearchSite both keep returning false.
        /// </summary>
        public virtual void setReadOnlyProvisionedDefaultSearchSite(bool forceProvisionedDefaultSearchSite)
        {
        }
    }
}
