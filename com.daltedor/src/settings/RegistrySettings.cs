/*
 * Reads and writes settings stored as subkeys and values under one registry key, given as a root
 * key plus a path. Every public accessor goes through OpenKey, which first calls TryOpenPathKey,
 * so a path key that failed to open is retried later under a lock. A subkey is read-only when its
 * "force" value is the integer 1, and deleted when its "Deleted" subkey holds a true default
 * value. Reads return null for deleted keys. Writing an empty value removes that value, and
 * removes the whole subkey once it is left empty.
 */
using System;
using Microsoft.Win32;
using com.daltedor.settings.Properties;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.settings {       
    public class RegistrySettings : ISettingsProvider
    {        
        /// <summary>
        /// DateTime ticks are 100 nanoseconds, so 10,000,000 ticks make one second.
        /// </summary>
        private const long TicksInSecond = 10 * 1000 * 1000;
        private const string SortOrderPropertyName = "sortorder";
        private static readonly string[] EmptyStringArray = new string[0];

		private readonly string _path;
		/// <summary>
		/// Volatile because OpenKey reads it outside the lock; it stays null until an open attempt
		/// succeeds.
		/// </summary>
		private volatile RegistryKey _pathKey;
		private long _lastOpenAttemptTime;
		private readonly RegistryKey _rootKey;

		public RegistrySettings(RegistryKey rootKey, string path) {
			_rootKey = rootKey;
			_path = path;
			TryOpenPathKey();
		}

		private void TryOpenPathKey() {
        	lock (this) {
    			if (_pathKey != null) return;
        		// Throttles retries: if the last attempt ended at tick T, calls before T +
        		// 10,000,000 return without touching the registry.
        		if (DateTime.Now.Ticks < _lastOpenAttemptTime + TicksInSecond) return;
				
        		try {
					// CreateSubKey is tried first to get a writable key that exists; if it throws
					// or fails, the read-only OpenSubKey below is the fallback.
					_pathKey = _rootKey.CreateSubKey(_path);
       			}
        		catch (Exception e) {
            		if (!ReferenceEquals(_rootKey, Registry.LocalMachine))
                		Logger.Debug(e, string.Format("RegistrySettings: failed create key '{0}'", _path)); 
        		}
                        
        		try {
            		if (_pathKey == null) _pathKey = _rootKey.OpenSubKey(_path);
       			}
        		catch (Exception e) {
            		if (!ReferenceEquals(_rootKey, Registry.LocalMachine))
                	   	Logger.Debug(e, string.Format("RegistrySettings: failed open key '{0}'", _path));
		        }
				_lastOpenAttemptTime = DateTime.Now.Ticks;

				if (_pathKey == null && ReferenceEquals(_rootKey, Registry.CurrentUser))
					Logger.Debug("RegistrySettings: failed opening main pref key in HKCU: '" + _path + "'");
        	}
    	}

		public void deleteValue(String key, bool force) {
			if (string.IsNullOrEmpty(key))
				throw new ArgumentException(Resources.NullOrEmptyMessage, "key");
			if (!force)
				TestReadOnly(key);
			
			TryOpenPathKey();
			try {
				// DeleteSubKeyTree throws ArgumentException when the subkey does not exist, so
				// deleting a missing setting is silently ignored.
				if (_pathKey != null)
					_pathKey.DeleteSubKeyTree(key);
			} catch (ArgumentException) {}
		}

		public bool exists(String key) {
			using (RegistryKey regKey = OpenKey(key)) {
				return regKey != null;
			}
		}

		public String getProperty(String key, String propName) {
			using (RegistryKey regKey = OpenKey(key)) {
				return regKey != null && !isDeleted(regKey)
				   	? GetStringValue(regKey, propName, null)
				   	: null;
			}
		}

		public byte[] getBinaryProperty(String key, String propName) {
			using (RegistryKey regKey = OpenKey(key)) {
				return regKey != null && !isDeleted(regKey)
				   	? GetValue(regKey, propName, null) as byte[]
				   	: null;
			}
		}

		public String[] getMultiProperty(String key, String propName) {
			using (RegistryKey regKey = OpenKey(key)) {
				var value = regKey != null && !isDeleted(regKey)
				   	? regKey.GetValue(propName)
				   	: null;
				// A plain string becomes a one-element array, a multi-string is returned as is,
				// and any other type yields null.
				return value is String
				   	? new String[] {(String) value}
				   	: value as String[];
			}
		}

		/// <summary>
		/// Maps the predefined registry handle numbers to the matching root keys; any other number
		/// falls back to dflt, which createProvider passes as this instance's root.
		/// </summary>
		private static RegistryKey fromValue(int root, RegistryKey dflt) {
			return (root == int.MinValue) 
				? Registry.ClassesRoot 
				: (root == unchecked((int) 0x80000001)) 
					? Registry.CurrentUser 
					: (root == unchecked((int) 0x80000002)) 
						? Registry.LocalMachine
						: (root == unchecked((int) 0x80000005)) 
							? Registry.CurrentConfig 
							: (root == unchecked((int) 0x80000003)) 
								? Registry.Users
								: dflt;
		}

		public ISettingsProvider createProvider(int root, String key) {
			return new RegistrySettings(fromValue(root, _rootKey), key);
		}
		
		public string[] getSortOrder(string key) {
			using (RegistryKey regKey = OpenKey(key)) {
				var prefs = GetStringValue(regKey, SortOrderPropertyName, null);
				if (prefs == null) return null;
				// A missing value gives null, while an empty stored string gives an empty array;
				// "a;b" splits into two names.
				return (prefs != string.Empty) ? prefs.Split(';') : EmptyStringArray;
			}
		}

		public String[] getSubItems(String key) {
			using (RegistryKey regKey = OpenKey(key)) {
				return regKey != null ? regKey.GetSubKeyNames() : EmptyStringArray;
			}
		}

		public String[] getValueNames(String key) {
			using (RegistryKey regKey = OpenKey(key)) {
				return regKey != null ? regKey.GetValueNames() : EmptyStringArray;
			}
		}

		public String getValue(String key) {
			using (RegistryKey regKey = OpenKey(key)) {
				return regKey != null && !isDeleted(regKey)
					   ? GetStringValue(regKey, null, null)
					   : null;
			}
		}

		public bool isDeleted(String key) {
			using (RegistryKey regKey = OpenKey(key)) {
				return isDeleted(regKey);
			}
		}
		
		private bool isDeleted(RegistryKey key) {
			// A read-only key, or one without subkeys, is never treated as deleted, so the Deleted
			// subkey is consulted only otherwise.
			if (key == null || isReadOnly(key) || key.SubKeyCount == 0) return false;

			using (RegistryKey pref = key.OpenSubKey("Deleted")) {
				return Utils.IsTrue(GetStringValue(pref, null, null));
			}
		}

		public bool isReadOnly(String key) {
			using (RegistryKey regKey = OpenKey(key)) {
				return isReadOnly(regKey);
			}
		}
		
		private bool isReadOnly(RegistryKey key) {
			object forceFlag = GetValue(key, "force", null);
			// Equals matches only a boxed int 1, as a DWORD of 1 reads back; a string "1" does not
			// count.
			return Equals(forceFlag, 1);
		}

		public void setReadOnly(string key) {
			using (RegistryKey regKey = OpenKey(key, true, true)) {
				regKey.SetValue("force", 1);
			}
		}
		
		public void setProperty(String key, String propName, String value) {
			SetValue(key, propName, value);
		}

		public void setSortOrder(string key, string[] sortOrder) {
			if (string.IsNullOrEmpty(key)) {
				throw new ArgumentException(Resources.NullOrEmptyMessage, "key");
			}
			// SetValue writes sortorder even when the joined string is empty, so an empty array is
			// stored rather than removing the value.
			SetValue(key, SortOrderPropertyName, string.Join(";", sortOrder));
		}

		public void setValue(String key, String value) {
			TestReadOnly(key);
			SetValue(key, null, value);
		}
		
		private string GetStringValue(RegistryKey key, string valueName, object defaultValue) {
			var value = GetValue(key, valueName, defaultValue);
			// Strings are trimmed and other types use ToString, so a DWORD 5 reads as "5".
			return (value is string) ? ((string)value).Trim() : value != null ? value.ToString() : null;
		}
		
		private object GetValue(RegistryKey key, string valueName, object defaultValue) {
			return key != null ? key.GetValue(valueName, defaultValue) : null;
		}
		
		private void SetValue(string key, string valueName, string value) {
			value = (value ?? string.Empty).Trim();
			valueName = valueName ?? string.Empty;
			// An empty value means removal, except for sortorder: setProperty("a", "x", "  ")
			// trims to "", opens "a" writable without creating it and deletes value "x".
			bool write = value.NotEmpty() || SortOrderPropertyName.EqualsIgnoreCase(valueName);

			using (RegistryKey regKey = OpenKey(key, write, true)) {
				if (regKey == null) return;
				if (write)
					regKey.SetValue(valueName, value);
				else {
					var oldValue = regKey.GetValue(valueName);
					if (oldValue != null) {
						regKey.DeleteValue(valueName, false);
						// Once the subkey has no values and no subkeys, it is deleted, with force
						// so the read-only check is skipped.
						if (regKey.SubKeyCount == 0 && regKey.ValueCount == 0)
							deleteValue(key, true);
					}
				}
			}
		}

		private RegistryKey OpenKey(String key) {
			return OpenKey(key, false, false);
		}

		private RegistryKey OpenKey(String key, bool create, bool isWritable) {
			TryOpenPathKey();
			// Leading and trailing backslashes are trimmed, so "\a\b\" opens "a\b" relative to the
			// path key.
			key = (key ?? string.Empty).Trim('\\');
			if (_pathKey == null) return _pathKey;
			
			// CreateSubKey creates missing levels and returns a writable key; otherwise the key
			// opens with the requested access and may be null when absent.
			return create ? _pathKey.CreateSubKey(key) : _pathKey.OpenSubKey(key, isWritable);
		}
		
		private void TestReadOnly(string key) {
			if (isReadOnly(key))
				throw new InvalidOperationException("Can not modify a readonly setting: " + key);
		}
    }
}
