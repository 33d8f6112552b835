/*
 * Holds the social module's settings as one shared instance, built in the static constructor from
 * the settings provider the activator returns. Typed getters and setters read and write string
 * keys through the inherited provisioned-item methods. Most getters fall back to a default when a
 * key is absent, while a few return raw strings or a nullable value. Some reads write state back:
 * the first launch date is stored the first time it is asked for. Two getters skip the settings
 * store and read a Windows registry key, preferring a "-QA" suffixed value when present.
 */
using System;
using java.lang;
using ikvm.runtime;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	/// <summary>
	/// A singleton class encapsulating the module's specific plug-in properties
	/// </summary>
    public class SocialConfiguration : global::com.daltedor.settings.ProvisionedItem
	{
		/// <summary>
		/// Assigned in the static constructor before the shared instance is built, so it is already
		/// set when any instance method logs.
		/// </summary>
		private static java.util.logging.Logger Log;

		/// <summary>
		/// Abstract listener class for social settings.  Needs to be 
		/// disposed
		/// </summary>
        [global::IKVM.Attributes.ImplementsAttribute(new string[] {"com.daltedor.common.Disposable"})]
		public abstract class SocialSettingsListener : global::com.daltedor.settings.SettingChangeListener, global::com.daltedor.common.Disposable
		{
            // Registers the listener with the other configuration class as soon as the base
            // constructor runs, before a subclass constructor body finishes, so every instance
            // stays registered until dispose is called.
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 60, 98, 105 })]
            public SocialSettingsListener()
            {
                global::com.daltedor.configurations.SocialConfiguration.addHandler((global::com.daltedor.settings.ISettingChangeListener)this);
            }

			// Makes dispose idempotent, so a second call does not remove the handler again.
			private bool _isDisposed;

            // Subclasses that override dispose must call this base method, or the handler stays
            // registered and isDisposed keeps returning false.
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 59, 98, 106, 103, 104 })]
            public virtual void dispose()
            {
                if (_isDisposed)
                    return;

                global::com.daltedor.configurations.SocialConfiguration.removeHandler((global::com.daltedor.settings.ISettingChangeListener)this);

                _isDisposed = true;
            }

            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)337)]
            public virtual bool isDisposed()
            {
                return _isDisposed;
            }
		}

		/// <summary>
		/// Setting keys. MySiteAutoFavorites and CollageSuggestedLocations are group keys paired
		/// with a property name (Locations, Topics) for multi-property access; the rest name single
		/// values.
		/// </summary>
		private const string MySiteAutoFavoritesLocationsKey = "MySiteAutoFavorites";
		private const string MySiteAutoFavoritesLocationsName = "Locations";
		private const string SyncDefaultSharePointFolderName = "SyncDefaultSharePointFolderName";
		private const string SyncDefaultSkyDriveProFolderNamePrefix = "SyncDefaultSkyDriveProFolderNamePrefix";
		private const string AllowShareWithExternalUsersKey = "AllowShareWithExternalUsers";
		private const string EnableOrgChartActionKey = "EnableOrgChartAction";
		private const string DoneCollectingKey = "DoneCollecting";
		private const string DaysToCollectKey = "DaysToCollect";
		private const string LastCollectionDate = "LastCollectionDate";
		private const string ActivitiesPersistencePeriodKey = "ActivitiesPersistencePeriod";
		private const string FirstLaunchDateKey = "FirstLaunchDate";
		private const string freeVersionHeartBeatHookLastBeatDayKey = "LastAppearance";
		private const string freeVersionHeartBeatHookInterval = "TimeManager";
		private const string DisableSocialServerAutoSelectionKey = "DisableSocialServerAutoSelection";
		private const string NumFollowAllowedKey = "NumFollowAllowed";
		private const string MaxNumberOfActivitiesKey = "MaxNumberOfActivities";
		private const string MaxNumberOfFullBusinessCardActivities = "MaxNumberOfFullBusinessCardActivities";
		private const string PostTextMaxLength = "PostTextMaxLength";
		private const string FlagTextMaxLength = "FlagTextMaxLength";
		private const string ShareAdditionalCommentMaxLength = "ShareAdditionalCommentMaxLength";
		private const string CollageSuggestedLocationsKey = "CollageSuggestedLocations";
		private const string CollageSuggestedTopics = "Topics";
		private const string ShowNewsGatorKey = "ShowNewsGator";
		private const string ShowOnlyPcCallKey = "ShowOnlyPcCall";
		private const string UseNebulaGridKey = "UseNebulaGrid";
		private const string UseRichToolTipKey = "UseRichToolTip";
		private const string MockMailProviderDataKey = "MockMailProviderData";
		private const string MockAwarenessFactoryEnabledKey = "MockAwarenessFactoryEnabled";
		private const string HideSametimeCallKey = "HideSametimeCall";
        private const string PeopleSearchUseAlternate = "PeopleSearchUseAlternate";

		/// <summary>
		/// Public interval bounds for callers: default 60, minimum 5, maximum 9999, and 0 as the
		/// value named for disabling the activities job.
		/// </summary>
		public const int UserDefaultActivitiesInterval = 60;
		public const int DisableActivitiesJobInterval = 0;
		public const int UserMinimumActivitiesInterval = 5;
		public const int UserMaximumActivitiesInterval = 9999;

		/// <summary>
		/// The only instance: the constructor is private and the static constructor sets this field
		/// once.
		/// </summary>
		private static SocialConfiguration config;
	
		private java.lang.Boolean HideSocialFromNavigationValue;

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)81)]
        public static global::com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration getSocialConfiguration()
        {
            // Returns the instance created at type initialization and never builds a new one.
            return config;
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)177)]
        public virtual java.util.Calendar getFirstLaunchDate()
        {
            // Uses GMT. The stored value is epoch milliseconds, so the instant is the same in any
            // zone and only the calendar fields differ.
            return this.getFirstLaunchDate(global::java.util.TimeZone.getTimeZone("GMT"));
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)269)]
        public virtual bool isDoneCollecting()
        {
            // Collection counts as done if the flag is true or a positive last collection time is
            // stored. Flag false with last time 0 gives false; flag false with last time 5 gives
            // true.
            if (!this.getBooleanValue(DoneCollectingKey, false) && this.getLastCollectionDate() <= 0L)
            {
                return false;
            }

            return true;
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)137)]
        public virtual int getDaysToCollect()
        {
            // Defaults to 7 when the key is not set.
            return this.getIntValue(DaysToCollectKey, 7);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 113, 66, 109 })]
        public virtual global::java.lang.Boolean getAllowShareWithExternalUsers()
        {
            string value = this.getValue(AllowShareWithExternalUsersKey);

            // Tri-state result: a missing or empty value gives null, so callers can tell "unset"
            // from false. Otherwise JTextUtil.isTrue decides the Boolean.
            return !global::com.daltedor.common.JTextUtil.notEmpty(value) ? (global::java.lang.Boolean )null : global::java.lang.Boolean.valueOf(global::com.daltedor.common.JTextUtil.isTrue(value));
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)91)]
        public virtual bool useNebulaGrid()
        {
            // Defaults to true, unlike the other flags here, which default to false.
            return this.getBooleanValue(UseNebulaGridKey, true);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)132)]
        public virtual int getNumFollowAllowed()
        {
            // Defaults to 100 when the key is not set.
            return this.getIntValue(NumFollowAllowedKey, 100);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)167)]
        public virtual int getPostTextMaxLength()
        {
            // Falls back to the provider-wide default when no local value is stored.
            return this.getIntValue(PostTextMaxLength, SocialProvider.DefaultPostTextMaxLength.getInt());
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 74, 130, 112, 113, 112, 113, 105 })]
        public virtual void upgrade(java.lang.Boolean showMySite, java.lang.Boolean showPeople)
        {
            // Copies each passed value into the other configuration class only if that setting is
            // editable and the argument is not null. A null argument leaves the setting unchanged.
            // The base upgrade runs after both copies.
            if (global::com.daltedor.configurations.SocialConfiguration.ShowMySite.isEditable() && showMySite != null)
            {
                global::com.daltedor.configurations.SocialConfiguration.ShowMySite.setValue(showMySite.booleanValue());
            }

            if (global::com.daltedor.configurations.SocialConfiguration.ShowPeopleIntegration.isEditable() && showPeople != null)
            {
                global::com.daltedor.configurations.SocialConfiguration.ShowPeopleIntegration.setValue(showPeople.booleanValue());
            }

            base.upgrade();
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)127)]
        public virtual bool getDisableSocialServerAutoSelection()
        {
            return this.getBooleanValue(DisableSocialServerAutoSelectionKey, false);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)122)]
        public virtual bool IsDisableSocialServerAutoSelectionReadOnly()
        {
            // Reports whether the key is locked, so callers can disable the matching control.
            return this.isReadOnly(DisableSocialServerAutoSelectionKey);
        }

        /// <summary>
        /// Only the static constructor calls this. It passes the provider and an empty string to
        /// the base constructor.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 121, 130, 111 })]
        private SocialConfiguration(global::com.daltedor.settings.ISettingsProvider settings)
            : base(settings, "")
        {
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 97, 130, 104, 109, 100, 104, 170, 112, 109, 173, 123, 108 })]
		public virtual java.util.Calendar getFirstLaunchDate(java.util.TimeZone timeZone)
		{
			// The calendar starts at the current time in the given zone. If no value is stored,
			// that time is saved, so the first call fixes the date for all later calls.
			java.util.Calendar calendar = java.util.Calendar.getInstance(timeZone);
			string value = this.getValue(FirstLaunchDateKey);

			long time;

			if (value != null)
			{
				// The stored text must be a decimal long. Anything else makes parseLong throw, and
				// nothing here catches it.
				time = global::java.lang.Long.parseLong(value);
				calendar.setTimeInMillis(time);
			}
			else
			{
				Log.fine("Setting first launch date to now");
				// Saves epoch milliseconds as a decimal string, the same format parsed above.
				value = java.lang.String.valueOf(calendar.getTimeInMillis());
				this.setValue(FirstLaunchDateKey, value);
			}

			// Formats the resolved date only for the fine-level log entry.
			string msg = global::com.daltedor.common.JTextUtil.format("First launch date is {0}", (object[] )new object[] { calendar.getTime() } );
			
            Log.fine(msg);

			return calendar;
		}

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 83, 66, 113, 99, 124, 146, 105, 109, 105, 131, 146, 106, 174 })]
        private string getDaltedorRegistryRootKeyData(string rootValue)
        {
            // Opens the fixed key under Software in the given root key. This reads machine
            // registry data, not the settings store.
            global::ca.beq.util.win32.registry.RegistryKey rsAsm = new global::ca.beq.util.win32.registry.RegistryKey(global::ca.beq.util.win32.registry.RootKey.__n57bbced107a73ceeb04098c1, "Software\\Daltedor");
            string result = null;
            // Builds the alternate value name by appending "-QA", e.g. "AsmVersion" becomes
            // "AsmVersion-QA".
            string qaRootValue = new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object )rootValue)).append("-QA").toString();

            // A non-empty QA value wins. An empty one falls through to the plain value. If the QA
            // value is empty and the plain value is absent, the empty string is returned rather
            // than null. If neither value exists, null is returned.
            if (rsAsm.exists() && rsAsm.hasValue(qaRootValue))
            {
                global::ca.beq.util.win32.registry.RegistryValue rvQaAsm = rsAsm.getValue(qaRootValue);
                result = (string )rvQaAsm.getData();

                if (!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(result))
                {
                    return result;
                }
            }
			
			if (rsAsm.exists() && rsAsm.hasValue(rootValue))
			{
                global::ca.beq.util.win32.registry.RegistryValue rvAsm = rsAsm.getValue(rootValue);
                result = (string )rvAsm.getData();
			}

			return result;
		}

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)142)]
        public virtual long getLastCollectionDate()
        {
            // Returns 0 when never stored. isDoneCollecting treats any value of 0 or less as not
            // yet collected.
            return this.getLongValue(LastCollectionDate, 0L);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 135, 130, 250, 110, 240, 16 })]
		static SocialConfiguration()
		{
            Log = global::java.util.logging.Logger.getLogger(typeof(global::com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration).FullName);
			// Builds the shared instance during type initialization. If the provider lookup or the
			// constructor throws, type initialization fails and the type cannot be used
			// afterwards.
			config = new global::com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration(global::com.daltedor.common.Activator.getSettingsProvider());
		}

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)96)]
        public virtual bool useRichToolTip()
        {
            return this.getBooleanValue(UseRichToolTipKey, false);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)101)]
        public virtual bool IsShowNewsGatorReadOnly()
        {
            return this.isReadOnly(ShowNewsGatorKey);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)106)]
        public virtual string[] getMySiteAutoFavoritesLocations()
        {
            // Reads the Locations values grouped under the auto-favorites key as an array.
            return this.getMultiProperty(MySiteAutoFavoritesLocationsKey, MySiteAutoFavoritesLocationsName);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 115, 162, 116 })]
        public virtual void setMySiteAutoFavoritesLocations(string value)
        {
            // Writes a single string under the same group key and name that the getter reads.
            this.setProperty(MySiteAutoFavoritesLocationsKey, MySiteAutoFavoritesLocationsName, value);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 106, 162, 116 })]
        public virtual void setLastCollectionDate(long value)
        {
            // Stored as a decimal string so getLastCollectionDate can read it back with
            // getLongValue.
            this.setValue(LastCollectionDate, global::java.lang.Long.toString(value));
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)152)]
        public virtual int getActivitiesPersistencePeriod()
        {
            // Defaults to 30 when the key is not set.
            return this.getIntValue(ActivitiesPersistencePeriodKey, 30);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)157)]
        public virtual int getMaxNumberOfActivities()
        {
            // Falls back to the provider-wide default when no local value is stored.
            return this.getIntValue(MaxNumberOfActivitiesKey, SocialProvider.DefaultMaxNumberOfActivities.getInt());
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)162)]
        public virtual int getMaxNumberOfFullBusinessCardActivities()
        {
            // Falls back to the provider-wide default when no local value is stored.
            return this.getIntValue(MaxNumberOfFullBusinessCardActivities, SocialProvider.DefaultMaxNumberOfFullBusinessCardActivities.getInt());
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)172)]
        public virtual int getFlagTextMaxLength()
        {
            // Falls back to the provider-wide default when no local value is stored.
            return this.getIntValue(FlagTextMaxLength, SocialProvider.DefaultFlagTextMaxLength.getInt());
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 92, 98, 103, 103, 104, 111, 134, 180, 104 })]
        public virtual global::java.util.Date getFreeVersionHeartBeatHookLastBeatDayKey()
        {
            global::java.util.Date lastDay = new global::java.util.Date();
            // A stored 0, or no value, means no beat was recorded. The result then falls back to
            // the first launch date in the default time zone, which may itself store the first
            // launch date as a side effect.
            long adTime = this.getLongValue(freeVersionHeartBeatHookLastBeatDayKey, 0L);

            if (adTime == 0L)
            {
                global::java.util.Calendar installTime = this.getFirstLaunchDate(global::java.util.TimeZone.getDefault());
                return installTime.getTime();
            }
            else
            {
                // Rebuilds the date from the stored epoch milliseconds.
                lastDay.setTime(adTime);
                return lastDay;
            }
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 88, 66, 110, 100, 132 })]
        public virtual int getFreeVersionHeartBeatHookInterval()
        {
            // Both an absent value and a stored 0 yield 10. Any other stored value, including a
            // negative one, is returned unchanged.
            int interval = this.getIntValue(freeVersionHeartBeatHookInterval, 0);
            if (interval == 0)
            {
                return 10;
            }

            return interval;
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 86, 98, 116 })]
        public virtual void setFreeVersionHeartBeatHookLastBeatDayKey(long time)
        {
            // Stores the caller's epoch milliseconds. The overload below stores the current time
            // instead.
            this.setValue(freeVersionHeartBeatHookLastBeatDayKey, global::java.lang.String.valueOf(time));
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 85, 130, 103, 121 })]
        public virtual void setFreeVersionHeartBeatHookLastBeatDayKey()
        {
            global::java.util.Date dt = new global::java.util.Date();
            // Records now as epoch milliseconds, so the next
            // getFreeVersionHeartBeatHookLastBeatDayKey call returns this moment.
            this.setValue(freeVersionHeartBeatHookLastBeatDayKey, global::java.lang.String.valueOf(dt.getTime()));
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)258)]
        public virtual string getEncodedUserEmail()
        {
            // Read from the registry key, preferring the QA value as described in
            // getDaltedorRegistryRootKeyData.
            return this.getDaltedorRegistryRootKeyData("EncodedEmail");
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)264)]
        public virtual string getAsmVersion()
        {
            // Read from the registry key with the same QA-first rule.
            return this.getDaltedorRegistryRootKeyData("AsmVersion");
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)283)]
        public virtual bool isOrgChartActionEnabled()
        {
            return this.getBooleanValue(EnableOrgChartActionKey, false);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)288)]
        public virtual bool getShowNewsGator()
        {
            return this.getBooleanValue(ShowNewsGatorKey, false);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)293)]
        public virtual bool isShowOnlyPcCall()
        {
            return this.getBooleanValue(ShowOnlyPcCallKey, false);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)298)]
        public virtual string getMockMailProviderData()
        {
            // Returns the raw stored string with no default applied.
            return this.getValue(MockMailProviderDataKey);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)303)]
        public virtual bool isMockAwarenessFactoryEnabled()
        {
            return this.getBooleanValue(MockAwarenessFactoryEnabledKey, false);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)308)]
        public virtual string getShareAdditionalCommentMaxLength()
        {
            // Unlike the other max-length getters, this returns the raw string with no default.
            // Parsing and fallback are left to the caller.
            return this.getValue(ShareAdditionalCommentMaxLength);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)313)]
        public virtual bool isHideSametimeCall()
        {
            return this.getBooleanValue(HideSametimeCallKey, false);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)318)]
        public virtual string getSyncDefaultSharePointFolderName()
        {
            // Returns the raw stored string with no default applied.
            return this.getValue(SyncDefaultSharePointFolderName);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)323)]
        public virtual string getSyncDefaultSkyDriveProFolderNamePrefix()
        {
            // Returns the raw stored string with no default applied.
            return this.getValue(SyncDefaultSkyDriveProFolderNamePrefix);
        }
    }

}
