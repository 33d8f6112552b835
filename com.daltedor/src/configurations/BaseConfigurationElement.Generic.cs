/*
 * Gives each configuration element class T a typed factory and fluent setup layer over
 * BaseConfigurationElement. Static Create builds root elements from a key, while the instance
 * PropCreate and KeyCreate build children whose key comes from this element's. All three go
 * through Initialize, which registers the new element in a per-T static list that getAllPrefs
 * reads. Writes through setSettingValue raise the static Change event when the effective value
 * differs. The fluent methods return the element so they can be chained, and they must run after
 * creation because Initialize resets tracking to Allow.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using com.daltedor.utils;

namespace com.daltedor.configurations
{
	public class BaseConfigurationElement<T> : BaseConfigurationElement where T : BaseConfigurationElement<T>, new()
	{
		public delegate void ElementChanged(BaseConfigurationElement elem);

		/// <summary>
		/// Static fields of a generic class exist once per closed type, so each T keeps its own
		/// list and handler chain; elements are added here and never removed.
		/// </summary>
		private static List<T> _allPrefs = new List<T>();
		private static ElementChanged _changeHandlers;

		protected static T Create(string key)
		{
			return Create(key, (string) null);
		}

		protected static T Create(string key, bool defVal)
		{
			return Create(key, defVal.ToString());
		}

		protected static T Create(string key, long defVal)
		{
			return Create(key, defVal.ToString());
		}

		protected static T Create(string key, BaseHarmonyEnum defVal)
		{
			return Create(key, defVal.ToString());
		}

		protected static T Create(string key, string defVal)
		{
			T newPref = new T();
			newPref.Initialize(null, key, null, defVal);
			return newPref;
		}



		protected T PropCreate(string propName)
		{
			return PropCreate(propName, (string) null);
		}

		protected T PropCreate(string propName, bool defVal)
		{
			return PropCreate(propName, defVal.ToString());
		}

		protected T PropCreate(string propName, long defVal)
		{
			return PropCreate(propName, defVal.ToString());
		}

		protected T PropCreate(string propName, double defVal)
		{
			return PropCreate(propName, defVal.ToString());
		}

		protected T PropCreate(string propName, BaseHarmonyEnum defVal)
		{
			return PropCreate(propName, defVal.ToString());
		}

		protected T PropCreate(string propName, string defVal)
		{
			T newPref = new T();
			// Passes this as parent with a null key, so the child keeps this element's key and
			// reads the named property of it.
			newPref.Initialize(this, null, propName, defVal);
			return newPref;
		}



		protected T KeyCreate(string subKey)
		{
			return KeyCreate(subKey, (string) null);
		}

		protected T KeyCreate(string subKey, bool defVal)
		{
			return KeyCreate(subKey, defVal.ToString());
		}

		protected T KeyCreate(string subKey, long defVal)
		{
			return KeyCreate(subKey, defVal.ToString());
		}

		protected T KeyCreate(string subKey, BaseHarmonyEnum defVal)
		{
			return KeyCreate(subKey, defVal.ToString());
		}

		protected T KeyCreate(string subKey, string defVal)
		{
			T newPref = new T();
			// combineKey appends the subkey after a backslash, or uses this element's key alone
			// when the subkey is empty.
			newPref.Initialize(this, subKey, null, defVal);
			return newPref;
		}



		protected override void Initialize(BaseConfigurationElement parent, string key, string propName, string defVal)
		{
			base.Initialize(parent, key, propName, defVal);
			BaseConfigurationElement<T>._allPrefs.Add((T) this);
		}

		protected override void setSettingValue(string value)
		{
			// Compares against the effective value before the write, so an override, cached value
			// or default counts as the old value; handlers run only after the provider write.
			bool valueChanged = value != getValue();
			base.setSettingValue(value);
			if (valueChanged && _changeHandlers != null) _changeHandlers(this);
		}

		public static event ElementChanged Change
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _changeHandlers += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _changeHandlers -= value; }
		}

		public static T[] getAllPrefs()
		{
			// Elements marked NoTracking are left out, while UsageOnly ones are still returned.
			return _allPrefs.FindAll(v => v.trackingMode != ConfigurationTrackingMode.NotAllowed).ToArray();
		}

		public T EnterpriseLimit()
		{
			// Outside enterprise mode this pins the value to "False" through an override, which
			// also makes isReadOnly return true.
			if (!IsEnterpise()) setOverride(false.ToString());
			return (T) this;
		}

		public T Cache()
		{
			// The next getValue without an override stores its result, and later reads skip the
			// provider until a write refreshes the cache.
			_initCache = true;
			return (T) this;
		}

		public T NoTracking()
		{
			trackingMode = ConfigurationTrackingMode.NotAllowed;
			return (T) this;
		}

		public T TrackUsageOnly()
		{
			trackingMode = ConfigurationTrackingMode.UsageOnly;
			return (T) this;
		}

		public T Override(bool value)
		{
			// Pins only when the current value already matches: Override(true) on a value of
			// "True" sets the override "True", but on "False" it leaves the element unchanged.
			if (value && isTrue() || !value && isFalse())
			{
				setOverride(value ? true.ToString() : false.ToString());
			}

			return (T) this;
		}
	}
}
