/*
 * Stores settings in the Windows registry: each setting key is a subkey joined onto a base path
 * under a root key, and its properties are named values on that subkey. Every access goes through
 * openKey, which builds the full path and applies the current WOW64 flag. A key is read-only when
 * its "force" value is 1. It is deleted when the default value of its "Deleted" subkey reads as
 * true. The getters return null for deleted keys, and deleteValue refuses read-only keys unless
 * forced.
 */
using ca.beq.util.win32.registry;

using com.daltedor.settings;

using java.lang;
using java.util;

namespace com.daltedor.common.settings
{
	public class RegistrySettings
		: Object,
		  ISettingsProvider
	{
		/// <summary>Only makes sure the class is initialized (IKVM emits the call before first use).</summary>
		public static void ClassInit()
		{
		}

		public RegistrySettings(RootKey root, string path)
		{
			_root = root;
			_path = path;
		}

		/// <summary>
		/// True only when the key's "force" value equals a boxed Integer 1, the form setReadOnly
		/// writes; a missing key or value, or any other data, gives false.
		/// </summary>
		public virtual bool isReadOnly(string key)
		{
			openKey(key);
			object val = getValue(key, "force", null);
			if ((val != null) && val.Equals(Integer.valueOf(1))) return true;
			return false;
		}

		/// <summary>
		/// The WOW64 flag is set before any existence check or create, and a failed create is
		/// swallowed, so callers still check exists() on the returned key.
		/// </summary>
		private RegistryKey openKey(string key, bool create)
		{
			bool bCreate = create;
			RegistryKey ret = new RegistryKey(_root, combinePaths(_path, key));
			ret.setWow64(getWow64());
			if (bCreate)
				if (!ret.exists()) try
					{
						ret.create();
					}
					catch (RegistryException) { }

			return ret;
		}

		private static string combinePaths(string path, string key)
		{
			// Backslashes around key are trimmed so the join adds one separator, e.g.
			// "Software\\Daltedor\\Prefs" and "\\Fonts\\" give "Software\\Daltedor\\Prefs\\Fonts";
			// if either side is empty JTextUtil.valOrDefault chooses between them.
			key = JTextUtil.trim(key, "\\");
			return JTextUtil.notEmpty(key) && JTextUtil.notEmpty(path) ? path + "\\" + key : JTextUtil.valOrDefault(path, key);
		}
		public virtual bool getWow64()
		{
			return m_wow64;
		}

		public virtual bool isDeleted(string key)
		{
			// A read-only key has its Deleted subkey removed with force, so afterwards the lookup
			// below finds no flag; the flag is that subkey's default value, defaulting to "false".
			if (isReadOnly(key))
			{
				deleteValue(combinePaths(key, DeletedKeyName), false);
			}
			string deletedKey = combinePaths(key, DeletedKeyName);

			return JTextUtil.isTrue((string)getValue(deletedKey, null, "false"));
		}

		private object getValue(string key, string valueName, object defaultValue)
		{
			RegistryKey rkey = openKey(key);

			if (rkey.exists() && rkey.hasValue(valueName))
				return rkey.getValue(valueName).getData();
			else
				return defaultValue;
		}

		private RegistryKey openKey(string key)
		{
			return openKey(key, false);
		}

		/// <summary>
		/// Removes the whole registry key, not a single named value; without force, testReadOnly
		/// throws IllegalArgumentException for a read-only key.
		/// </summary>
		public virtual void deleteValue(string key, bool force)
		{
			if (!force)
			{
				testReadOnly(key);
			}

			RegistryKey rkey = openKey(key);
			if (rkey.exists())
				rkey.delete();
		}

		public virtual void setProperty(string key, string propName, string value)
		{
			propName = JTextUtil.nullToEmpty(propName);
			// The key is created and a string value written when value is non-empty or the
			// property is the sort order (any case), so an empty sort order is still stored.
			// Otherwise the value is removed, and the key too once it has no subkeys or values.
			int create = JTextUtil.notEmpty(value) || java.lang.String.instancehelper_equalsIgnoreCase(SortOrderPropertyName, propName) ? 1 : 0;
			RegistryKey rkey = openKey(key, create != 0);
			if (create != 0)
				rkey.setValue(new RegistryValue(propName, ValueType.__n2b13686936c8ed9f2d33c0d5, JTextUtil.nullToEmpty(value)));
			else
			{
				if (rkey.exists())
				{
					if (rkey.hasValue(propName))
					{
						rkey.deleteValue(propName);
					}

					if (!rkey.hasSubkeys() && !rkey.hasValues())
					{
						rkey.delete();
					}
				}
			}
		}

		private void testReadOnly(string key)
		{
			if (isReadOnly(key))
				throw new IllegalArgumentException("Can not modify a readonly setting: " + key);
		}

		public virtual string getValue(string key)
		{
			if (isDeleted(key))
				return null;
			return (string)getValue(key, null, null);
		}

		public virtual void setReadOnly(string key)
		{
			// Creates the key if needed and writes "force" as the integer 1 that isReadOnly
			// compares against.
			openKey(key, true).setValue(new RegistryValue("force", 1));
		}

		public virtual void setValue(string key, string value)
		{
			setProperty(key, null, value);
		}

		public virtual string[] getSortOrder(string key)
		{
			RegistryKey rkey = openKey(key);
			if (!rkey.exists())
				return EmptyStringArray;
			string sortOrder = (string)getValue(key, SortOrderPropertyName, null);
			// A missing key gives an empty array, an existing key without a sortorder value gives
			// null, and an empty value gives an empty array; otherwise the entries are split on
			// ";" as setSortOrder joined them.
			if (JTextUtil.IsNullOrEmpty(sortOrder))
				return sortOrder == null ? null : EmptyStringArray;
			return java.lang.String.instancehelper_split(sortOrder, ";");
		}

		public virtual bool exists(string key)
		{
			RegistryKey rkey = openKey(key);
			return rkey.exists();
		}

		public virtual string[] getSubItems(string key)
		{
			RegistryKey rkey = openKey(key);

			if (!rkey.exists())
				return EmptyStringArray;

			java.util.ArrayList ret = new java.util.ArrayList();
			for (Iterator it = rkey.subkeys(); it.hasNext(); )
			{
				RegistryKey innerKey = (RegistryKey)it.next();
				// "CallUpgrade" subkeys are left out of this listing, in any case (key names ignore it,
				// and Mono's registry answers them in lower case); getAllSubItemsList includes them.
				if (innerKey.getName().Equals("CallUpgrade", System.StringComparison.OrdinalIgnoreCase)) continue;
				ret.add(innerKey.getName());
			}
			return (string[])ret.toArray(new string[ret.size()]);
		}

		public virtual string[] getValueNames(string key)
		{
			RegistryKey rkey = openKey(key);

			if (!rkey.exists())
				return EmptyStringArray;

			java.util.ArrayList ret = new java.util.ArrayList();
			for (Iterator it = rkey.values(); it.hasNext(); )
			{
				// Names come from each value's toString, and duplicates are dropped while
				// first-seen order is kept.
				string name = ((RegistryValue)it.next()).toString();
				if (!ret.contains(name))
				{
					ret.add(name);
				}
			}

			return (string[])ret.toArray(new string[ret.size()]);
		}

		public virtual java.util.List getAllSubItemsList(string key)
		{
			RegistryKey rkey = openKey(key);

			ArrayList ret = new ArrayList();
			if (!rkey.exists())
				return ret;

			for (Iterator it = rkey.subkeys(); it.hasNext(); )
			{
				RegistryKey innerKey = (RegistryKey)it.next();
				ret.add(innerKey.getName());
			}
			return ret;
		}

		public virtual void setSortOrder(string key, string[] sortOrder)
		{
			if (sortOrder == null) throw new IllegalArgumentException("value can not be null");
			setProperty(key, SortOrderPropertyName, JTextUtil.join(";", (object[])sortOrder));
		}

		public virtual string getProperty(string key, string propName)
		{
			if (isDeleted(key))
				return null;
			object val = getValue(key, propName, null);
			return val == null ? null : val.ToString();
		}

		public virtual string[] getMultiProperty(string key, string propName)
		{
			if (isDeleted(key))
				return null;
			// A single value is wrapped in a one-element array, while string-array data is
			// returned unchanged.
			object val = getValue(key, propName, null);
			if (val != null)
				if (val is string[])
					return (string[])val;
				else
					return new string[] { val.ToString() };
			else
				return null;
		}
		public virtual void setProperty(string key, string propName, int value)
		{
			// Always creates the key and writes the integer, never removing anything, whatever
			// value is passed.
			RegistryKey rkey = openKey(key, true);

			rkey.setValue(new RegistryValue(propName, value));
		}

		public virtual void setWow64(bool val)
		{
			// Read on every openKey, so the flag affects only calls made after it is set.
			m_wow64 = val;
		}

		public virtual ISettingsProvider createProvider(int root, string key)
		{
			// The default root (RegistryRootKeys.HKEY_DEFAULT) keeps this provider's root, as the add-in's own settings
			// do; any other root number outside the four listed maps to the last, fallback root.
			RootKey registryRoot = root == RegistryRootKeys.HKEY_DEFAULT ? _root : root == int.MinValue ? RootKey.__n8ddc590901122d6dab91139f :
				root == unchecked(-2147483647) ? RootKey.__n85be260f79a36e5d0697fc86 :
			    root == unchecked(-2147483646) ? RootKey.__n342a65885e25447c31c7b416 :
				root == unchecked(-2147483643) ? RootKey.__n0feae23b76bfc3591ede9043 : RootKey.__n8b554544acf042fa428f4169;
			// The new provider starts with the WOW64 flag false rather than inheriting this one's
			// setting.
			return new RegistrySettings(registryRoot, key);
		}

		public virtual byte[] getBinaryProperty(string key, string propName)
		{
			if (isDeleted(key))
				return null;
			object val = getValue(key, propName, null);
			return !(val is byte[]) ? null : (byte[])val;
		}

		private static string[] EmptyStringArray = new string[0];
		private const string SortOrderPropertyName = "sortorder";
		private const string DeletedKeyName = "Deleted";
		private string _path;
		private RootKey _root;
		private bool m_wow64;
	}
}
