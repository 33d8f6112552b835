using System;
using com.daltedor.utils;

namespace com.daltedor.settings {
	/** Access to provisioning */
	public class ProvisionedItem {

	
		private readonly ISettingsProvider _settings;
		private readonly string _callUpgrade;
		private readonly string _path;
		private readonly string _name;

		public ISettingsProvider ProvisionedSettings {
			get {
				return _settings;
			}
		}
		

		public ProvisionedItem( ISettingsProvider settings, String path ) {
			_settings = settings;
			_path = path;
			// Upgrade flag lives in a CallUpgrade value under the item's path, or at the root when
			// the path is empty.
			_callUpgrade = CultureUtils.NotEmpty(path) ? path + "\\CallUpgrade" : "CallUpgrade";
			// The name is the last backslash-separated segment, for example "A\B\C" gives "C"; a
			// null path throws here.
			String[] parts = _path.Split('\\');
			_name = parts[parts.Length - 1];
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			return obj is ProvisionedItem && Equals((ProvisionedItem) obj);
		}

		public bool Equals(ProvisionedItem other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			// Equality and hash both use only the path, so items over different providers compare
			// equal.
			return ReferenceEquals(this, other) || Equals(other.getPath(), _path);
		}

		public override int GetHashCode()
		{
			return _path.GetHashCode();
		}

		/// <summary>
		/// Return the setting path
		/// </summary>
		public override string ToString()
		{
			return string.Format("Path: {0}", _path);
		}

		/** Delete the value. */
		public void delete() {
			delete( false );
		}
	
		/** Delete the value. */
		public virtual void delete(bool force) {
			_settings.deleteValue( _path, force );
		}

		/** Get the provisioned default value. */
		public String getDefaultValue() {
			return getValue(_path);
		}

		/** get the last component */
		public String getName() {
			return _name;
		}

		/** get name */
		public String getPath() {
			return _path;
		}

		/** Is the provisioned default value going to be used at the next upgrade */
		public bool isCallUpgrade() {
			String cui = getValue(_callUpgrade);
			// A missing or unparsable flag counts as true.
			return Boolean.TryParse(cui, out bool v) ? v : true;
		}
		
		public virtual bool isDeleted() {
			return _settings.isDeleted(_path);
		}
		
		public virtual bool isReadOnly() {
			return isReadOnly(_path);
		}

		public virtual void setReadOnly() {
			setReadOnly(_path);
		}
		
		/** Setta provisioned value to be used on the next upgrade. */
		public void setDefaultValue(String value) {
			if (value == null) {
				throw new ArgumentNullException("value", Properties.Resources.NullMessage);
			}
			setValue(_path, value);
		}

		/** Force upgrading the value to the provisioned value */
		public void upgrade() {
			// Writing false to the flag is what forces the upgrade here.
			setValue(_callUpgrade, bool.FalseString);
		}
		
		/** get the value as a boolean value, using the default value is the value is not set, or if it is not a boolean. */
		public bool getBooleanValue(String key, bool defaultValue) {
			String val = getValue(key);
			return Boolean.TryParse(val, out var b) ? b : defaultValue;
		}

		/** get the value as a boolean value, using the default value is the value is not set, or if it is not a boolean. */
		public BooleanTriState getBooleanValue(String key) {
			String val = getValue(key);
			return BooleanTriState.FromString(val);
		}

		/** get the value as an int value, using the default value if the value is not set, or if it is not an int. */
		public int getIntValue(String key, int defaultValue) {
			String val = getValue(key);
			return CultureUtils.InvTryParse(val, out int i) ? i : defaultValue;
		}

		/** get the value as an long value, using the default value if the value is not set, or if it is not an long. */
		public long getLongValue(String key, long defaultValue) {
			String val = getValue(key);
			return CultureUtils.InvTryParse(val, out long i) ? i : defaultValue;
		}

		public virtual String getProperty(string key, String name) {
			// Relative key is appended below the item's path; an empty key addresses the path
			// itself.
			return _settings.getProperty( CultureUtils.NotEmpty(key) ? _path + "\\" + key : _path, name);
		}

		public String[] getMultiProperty(String key, String name) {
			return _settings.getMultiProperty( CultureUtils.NotEmpty(key) ? _path + "\\" + key : _path, name );
		}

		protected String getProvisionedValue( String key ) {
			return _settings is IMergedSettingsProvider ? ((IMergedSettingsProvider) _settings).getProvisionedValue(key) : null;
		}

		/** get the value, returning empty string if the value is not set or set to empty. */
		public virtual String getValue(String key) {
			// Unlike getProperty, the key is passed as an absolute path, not joined to the item's
			// path.
			return _settings.getValue(key);
		}

		public virtual bool isReadOnly(String key) {
			return _settings.isReadOnly(key);
		}

		public virtual void setReadOnly(String key) {
			_settings.setReadOnly(key);
		}

		public virtual void setProperty(String key, String name, String val) {
			_settings.setProperty( CultureUtils.NotEmpty(key) ? _path + "\\" + key : _path, name, val);
		}

		public virtual void setValue(String key, String value) {
			// The key is absolute here too, not joined to the item's path.
			_settings.setValue(key, value);
		}
	}
}
