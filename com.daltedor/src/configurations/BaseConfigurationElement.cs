using System;
using System.Collections.Generic;
using Microsoft.Win32;
using com.daltedor.utils;

namespace com.daltedor.configurations {
	public class BaseConfigurationElement : com.daltedor.settings.ISettingsEnum {
		/// <summary>
		/// Sentinel stored in the cache to mean "looked up and found nothing", so a cached null can
		/// be told apart from "not cached yet"; getValue tests it by reference, so only this exact
		/// instance counts, and a stored string with the same text is returned as is.
		/// </summary>
		private const string NullValue = "--null-value-override--"; // random unique string

		public const string PrefsPath = @"Software\Daltedor\Prefs";
		public static com.daltedor.settings.ISettingsProvider MainProvider = new com.daltedor.settings.EmptySettings();
		private static bool _isEnterprise = false;
		/// <summary>
		/// Only one restore point is active at a time; setValue records each element into it before
		/// writing.
		/// </summary>
		private static ConfigrationRestorePoint ConfigrationRestorePoint = null;

		/**
		 * Initialize the MainProvider with a Registry implementation
		 */
		public static com.daltedor.settings.ISettingsProvider InitializeSettingsProvider(bool isEnterprise) {
			return InitializeSettingsProvider(PrefsPath, isEnterprise);
		}

		/**
		 * Initialize the MainProvider with a Registry implementation
		 */
		public static com.daltedor.settings.ISettingsProvider InitializeSettingsProvider(String PrefsPath, bool isEnterprise) {
			com.daltedor.settings.ISettingsProvider userProv = new com.daltedor.settings.RegistrySettings(Registry.CurrentUser, PrefsPath);
			// The machine-wide hive is only read for enterprise installs; otherwise the merged
			// provider gets null for it.
			com.daltedor.settings.ISettingsProvider machineProv = isEnterprise ? new com.daltedor.settings.RegistrySettings(Registry.LocalMachine, PrefsPath) : null;
			InitializeSettingsProvider( new com.daltedor.settings.MergedSettings(userProv, machineProv), isEnterprise );
			return MainProvider;
		}

		/**
		 * Initialize the MainProvider with a specific implementation. (Usually for testing)
		 */
		public static void InitializeSettingsProvider(com.daltedor.settings.ISettingsProvider provider, bool isEnterprise) {
			MainProvider = provider;
			_isEnterprise = isEnterprise;
			// The cloud and extra Microsoft 365 domains the settings name; the default cloud stays unset until this runs.
			Office365AuthHelpers.initOffice365AuthHelpers(Office365Configuration.Office365CustomDomains.getValue(), Office365Configuration.MicrosoftCloudService.getValue());
		}
		
		/// <summary>
		/// Installs newVal and returns the previous point, which the caller must hand back to
		/// popRestorePoint so nesting unwinds in order.
		/// </summary>
		public static ConfigrationRestorePoint pushRestorePoint(ConfigrationRestorePoint newVal) {
			ConfigrationRestorePoint oldPoint = ConfigrationRestorePoint;
			ConfigrationRestorePoint = newVal;
			return oldPoint;
		}

		/// <summary>
		/// Rolls back every value stored since the push, then reinstates the outer point; a null
		/// current point just reinstates.
		/// </summary>
		public static void popRestorePoint(ConfigrationRestorePoint oldVal) {
			if (ConfigrationRestorePoint != null) ConfigrationRestorePoint.restore();
			ConfigrationRestorePoint = oldVal;
		}

		/// <summary>
		/// Set by Cache(); the first getValue then stores its result and setCached clears the flag,
		/// so only one read seeds the cache.
		/// </summary>
		protected volatile bool _initCache = false;
		private string _defVal;
		private string _override;
		private string _cachedValue;
		private string _prefKey;
		private string _propName;
		private ConfigurationTrackingMode _trackingMode = ConfigurationTrackingMode.Allow;

		public ConfigurationTrackingMode trackingMode {
			get {
				return _trackingMode;
			}
			protected set {
				_trackingMode = value;
			}
		}
		
		protected virtual com.daltedor.settings.ISettingsProvider theProvider() {
			return MainProvider;
		}

		/// <summary>
		/// With a parent the key is nested under the parent's key; a null key (property entries)
		/// reuses the parent's key unchanged.
		/// </summary>
		protected virtual void Initialize(BaseConfigurationElement parent, string key, string propName, string defVal) {
			_prefKey = parent != null ? parent.combineKey(key) : key;
			_propName = propName;
			_defVal = defVal;
			trackingMode = ConfigurationTrackingMode.Allow;
		}

		/// <summary>
		/// An override wins over cache and provider and makes the entry read-only; setting null
		/// removes it, and a live cache is updated to match.
		/// </summary>
		public void setOverride(String value) {
			_override = value;
			setCached(value, false);
		}

		public string getOverride() {
			return _override;
		}

		/**
		 * Get the value stored in the settings provider, ignoring the override, the cache and the default.
		 */
		public string getSettingsValue() {
			return getSettingsValue( theProvider() );
		}

		/**
		 * Get the value from the provisioned registry
		 */
		public string getProvisionedValue() {
			com.daltedor.settings.IMergedSettingsProvider merged = theProvider() as com.daltedor.settings.IMergedSettingsProvider;
			return merged != null ? getSettingsValue( merged.getProvisionedProvider() ) : null;
		}

		/**
		 * Get the value from any registry
		 */
		public virtual string getSettingsValue( com.daltedor.settings.ISettingsProvider prov ) {
			// A property name selects a named value under the key; without one the key's own value
			// is read.
			return CultureUtils.NotEmpty(_propName) ? prov.getProperty(_prefKey, _propName) : prov.getValue(_prefKey);
		}

		public string getPropertyName() {
			return _propName;
		}

		/**
		 * Get all value names in this element
		 */
		public string[] getValueNames() {
			return theProvider().getValueNames( _prefKey );
		}

		/**
		 * Get the configured value, or the default. Values not configured will return the default.
		 */
		public String getValue() {
			return getValue(_defVal);
		}

		/**
		 * Get the configured value, or the default, selecting by inheritence. Empty values will be 
		 * returned as configured. Unconfigured values will return the default.
		 */
		public virtual String getValue(String defVal) {
			// Lookup order is override, then cache, then provider; the default applies only when
			// all give null, so an empty string is returned as configured.
			String val = _override ?? (_cachedValue ?? getSettingsValue());
			// Caching is skipped while an override is set so the override never lands in the
			// cache.
			if (_initCache && _override == null) setCached(val, true);
			val = ReferenceEquals(val, NullValue) ? null : val;
			if (val == null) {
				val = defVal;
			}
			return val;
		}

		public String[] getMultiProperty() {
			return theProvider().getMultiProperty(_prefKey, _propName);
		}

		/** Is the value null or empty */
		public bool isEmpty() {
			return CultureUtils.isEmpty(getValue());
		}

		/** Is the value not null and not empty */
		public bool notEmpty() {
			return CultureUtils.NotEmpty(getValue());
		}

		/** Is the value "true" */
		public bool isTrue() {
			return Utils.IsTrue(getValue());
		}

		/** Is the value anything but "true" */
		public bool isFalse() {
			return !isTrue();
		}

		/** Is not empty, and value "true" */
		public bool isTrue(bool defVal) {
			// Passes a null default so an unset value reaches Utils.IsTrue as null and the bool
			// default can apply.
			return Utils.IsTrue(getValue(null), defVal);
		}
		
		public bool isFalse(bool defVal) {
			// Negates with the default flipped so an unset value yields defVal.
			return !isTrue(!defVal);
		}
		
		public BooleanTriState getBooleanValue() {
			return BooleanTriState.FromString(getValue());
		}

		public string getDefaultValue() {
			return _defVal;
		}

		public void setDefaultValue(string defVal) {
			// If the cache holds the old default, or the null sentinel when there was none, it is
			// replaced by the new default so cached reads follow the change.
			if (_cachedValue != null && ReferenceEquals(_cachedValue, _defVal ?? NullValue)) setCached(defVal, true);
			_defVal = defVal;
		}

		protected void setCached( String val, bool force ) {
			// Without force only an already live cache is updated; null is stored as the sentinel
			// so it still counts as cached.
			if (force || _cachedValue != null) _cachedValue = val==null ? NullValue : val;
			_initCache = false;
		}

		protected bool IsEnterpise() {
			return _isEnterprise;
		}

		private long getLongInternal(long? defVal) {
			long val;
			// When the caller gives a default, the string default is bypassed so an unset value
			// falls through to defVal.
			string v = getValue(defVal.HasValue ? (string)null : _defVal);
			System.Globalization.NumberStyles style = System.Globalization.NumberStyles.Any;
			// A "0x" prefix switches to hex parsing, for example "0x1F" gives 31.
			if (CultureUtils.NotEmpty(v) && CultureUtils.StartsWithIgnoreCase(v, "0x")) {
				v = v.Substring(2);
				style = System.Globalization.NumberStyles.HexNumber;
			}
			// Unparsable or unset text gives defVal, or 0 when none was given.
			return (long.TryParse(v, style, System.Globalization.NumberFormatInfo.InvariantInfo, out val) ? val : defVal ?? 0);
		}
		
		/**
		 * Get the configured value, or the default, storing the value as an long. Empty values or values 
		 * not configured will return the default.
		 */
		public long getLong() {
			return getLongInternal(null);
		}

		public long getLong(long defVal) {
			return getLongInternal(defVal);
		}

		/** Does the rellevant key already exist. */
		public bool keyExists() { 
			return theProvider().exists(_prefKey); 
		}
		
		/** Delete the entire key from the preference registry. */
		public void deleteKey() { 
			theProvider().deleteValue(_prefKey, true); 
		}
		
		/**
		 * Get the property of the 'main' key
		 */
 		public string getProperty(String propName) {
			return getProperty( "", propName );
		}

		public void setProperty(String propName, int value) {
			setProperty(propName, value.ToString());
		}

		public void setProperty(String propName, string value) {
			setProperty("", propName, value);
		}
		
		/** 
		 * Get the property from the relevant key, appending the subKey to the id
		 */
		public string getProperty(String subKey, String propName) {
			return theProvider().getProperty(combineKey(subKey), propName);
		}

		/**
		 * Get the property of the 'main' key as long
		 */
		public long getLongProperty(String propName) {
			return getLongProperty("", propName);
		}
		
		/**
		 * Get the property from the relevant key, appending the subKey to the id converted to a long
		 */
		public long getLongProperty(string subKey, string propName) {
			return getPropertyLong(subKey, propName, 0);
		}
		
		public long getPropertyLong(string subKey, string propName, long defVal) {
			long val;
			return long.TryParse(getProperty(subKey, propName), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out val) ? val : defVal;
		}
		
		/**
		 * Get the property of the 'main' key as int
		 */
		public int getIntProperty(String propName) {
			// The cast to int truncates values outside the int range.
			return (int)getLongProperty("", propName);
		}
		
		/**
		 * Get the property from the relevant key, appending the subKey to the id converted to an int
		 */
		public int getIntProperty(string subKey, string propName) {
			return (int)getLongProperty(subKey, propName);
		}
		
		public int getPropertyInt(string subKey, string propName, int defVal) {
			// we have a risk here: MAX_VALUE > MAX_INT
			return (int)getPropertyLong(subKey, propName, defVal);
		}
		
		/**
		 * Get all subkeys. 
		 */
		public String[] getSubKeys() {
			return theProvider().getSubItems(_prefKey);
		}

		/**
		 * Get all subkeys from a specific subKey
		 */
		public String[] getSubKeys(String subKey) {
			return theProvider().getSubItems(combineKey(subKey));
		}
		
		public String[] getMultiProperty(String subkey, String propName) {
			return theProvider().getMultiProperty(combineKey(subkey), propName);
		}

		/**
		 * Set the property of the subkey named 'key'
		 */
		public void setProperty(string subKey, string propName, string value) {
			theProvider().setProperty(combineKey(subKey), propName, value);
		}

		/**
		 * Get the configured value, treaitng as an integer. If the value is empty or not 
		 * configured, and a default is provided use it, otherwise the default value is 
		 * returned.
		 */
		public int getInt() {
			return (int)getLong();
		}
		
		public int getInt(int defVal) {
			return (int)getLong(defVal);
		}

		protected virtual void setSettingValue(string value) {
			// Null is written as an empty string, so clearing a value stores "" rather than
			// deleting it, and later reads return "" instead of the default.
			if (_propName != null) setProperty(_propName, value ?? string.Empty); else theProvider().setValue(_prefKey, value ?? string.Empty);
			if (_cachedValue != null) {
				// The cache is emptied first so getValue reads the fresh provider value before
				// re-caching it.
				_cachedValue = null;	// clear state
				setCached(getValue(), true);
			}
		}

		/** Set the preference value of a preference. if the previous value was !=, notify any listeners on the preferences. */
		public void setValue(String value) {
			// Records the value from before this write; store keeps only the first one per
			// element.
			if (ConfigrationRestorePoint != null) ConfigrationRestorePoint.store(this);
			setSettingValue(value);
		}

		/** Set the preference value of a preference. if the previous value was !=, notify any listeners on the preferences. */
		public void setValue(bool value) {
			setValue(value.ToString());
		}
		
		/** Set the preference value of a preference. if the previous value was !=, notify any listeners on the preferences. */
		public void setValue(long value) {
			setValue(value.ToString());
		}

		public virtual bool isReadOnly() {
			return _override != null ||  theProvider().isReadOnly(_prefKey);
		}

		public bool isEditable() {
			return !isReadOnly();
		}

		private string combineKey(string subKey) {
			// Joins with a backslash; an empty part drops out, so "A" with "" gives "A" and ""
			// with "B" gives "B".
			return CultureUtils.NotEmpty(_prefKey) ? (CultureUtils.NotEmpty(subKey)) ? _prefKey + "\\" + subKey : _prefKey : subKey;
		}
		
		public override string ToString() {
			return _prefKey + (CultureUtils.NotEmpty(_propName) ? ":" + _propName : ""); 
		}
	}

	/** A restore point for configrations. */
	public class ConfigrationRestorePoint{

		/// <summary>
		/// Holds each element's provider value from before its first change since this point was
		/// created.
		/// </summary>
		private IDictionary<BaseConfigurationElement, string> _map = new Dictionary<BaseConfigurationElement, string>();
		private bool _isActive = true;

		public void store( BaseConfigurationElement elem ) {
			lock (this){
				if (_isActive && !_map.ContainsKey(elem)) _map[ elem ] = elem.getSettingsValue();
			}
		}

		public void restore() {
			// Deactivated while restoring so the setValue calls made here are not recorded back
			// into this map.
			lock (this) _isActive = false;
			try {
				foreach (KeyValuePair<BaseConfigurationElement, string> pair in _map) pair.Key.setValue( pair.Value ); 
			} finally {
				lock (this) _isActive = true;
			}
		}

	}

}
