/*
 * Keeps an entry's properties in a name-keyed dictionary whose values are either a single object
 * or an object array, and reads them back in either shape. Single-valued readers such as getId,
 * getTitle and getUrl go through getSimpleProperty, which unwraps one-element arrays, while
 * getProperty and getProperties hand back arrays. Writers store values as given, and the
 * IfValueExist variants skip null, empty or empty-string input. Equality and hashing use only the
 * id property, so two entries with the same id are equal.
 */
using System;
using com.daltedor.social;
using System.Collections.Generic;
using com.daltedor.utils;
using System.Text;

namespace com.daltedor.social
{
	public abstract class ListEntryBase : IListEntry
	{
		protected Dictionary<string, object> _properties = new Dictionary<string, object>(5);

		/// <summary>
		/// The caller's dictionary becomes the store itself, so changes made through either
		/// reference are seen by both.
		/// </summary>
		public ListEntryBase(Dictionary<string, object> properties)
        {
            _properties = properties;
        }

        public ListEntryBase()
        {
        }


		public virtual string getId()
		{
			return (string) getSimpleProperty("id");
		}

		public virtual string getTitle()
		{
			return (string) getSimpleProperty("title");
		}

		public virtual string getUrl()
		{
			return (string) getSimpleProperty("url");
		}
		
		public virtual string[] getPropertyNames()
		{
			string[] ret = new string[_properties.Keys.Count];
			_properties.Keys.CopyTo(ret, 0);
			return ret;
		}

		public virtual object[] getProperty(string propertyName)
		{
			object res;
			_properties.TryGetValue(propertyName, out res);
			// Missing keys give null and stored arrays come back as they are; a single stored
			// value is wrapped, so a stored 5 reads as [5].
			if (res == null || res is object[]) return (object[])res;
			return new object[] {res};
		}

		public virtual object getSimpleProperty(string propertyName)
		{
			object res;
			_properties.TryGetValue(propertyName, out res);
			// A one-element array is unwrapped; arrays of any other length, including empty ones,
			// throw.
			if (res is object[])
			{
				object[] a = (object[]) res;
				if (a.Length == 1) return a[0];
				throw new ArgumentException("getSimpleProperty called for complex property - that return array of values : " + propertyName);
			}
			return res;
		}

		public virtual object[][] getProperties(string[] propertyNames)
		{
			if (propertyNames == null) {
				return new object[0][];
			}
			
			object[][] ret = new object[propertyNames.Length][];
			for(int i=0; i<propertyNames.Length; ++i)
			{
				ret[i] = getProperty(propertyNames[i]);
			}
			return ret;
		}

		public virtual void addProperty(string name, object val)
		{
			// Only reached with an array whose static type is object, since an object[] argument
			// binds to the other overload; such an array is stored nested, so getProperty returns
			// one element that is the whole array.
			if (val is object[]) val = new object[]{val};
			_properties[name] = val;
		}
		public void addProperty(string name, object[] vals)
		{
            _properties[name] = vals;
        }

		public void addPropertyIfValueExist(string name, object val)
		{
			addPropertyIfValueExist(name, new object[] {val});
		}

		public bool addPropertyIfValueExist(string propName, object[] vals)
		{
			// Returns false and stores nothing for null, empty, a lone null or a lone empty
			// string; the single-object overload wraps its value, so null or "" passed there is
			// skipped too.
			if (vals == null || vals.Length == 0)
			{
				return false;
			}
			
			if (vals.Length == 1 && vals[0] == null)
			{
				return false;
			}
			if (vals.Length == 1 && vals[0] is string && vals[0].Equals(String.Empty))
			{
				return false;
			}
			
			addProperty(propName, vals);
			return true;
		} 

		public void addDateTimeProperty(string propertyName, string dateStr) {
        	DateTime dt;
            // Empty or unparseable input adds neither property.
            if (string.IsNullOrEmpty(dateStr)
                    || !CultureUtils.InvTryParse(dateStr, out dt)) {
                return;
            }
            // The value is stored in UTC, and the companion TimeStamp key gets milliseconds since
            // the Unix epoch, so one day after it gives 86400000.
            dt = dt.ToUniversalTime();
            addProperty(propertyName, dt);
            // also add epoch timestamp
            TimeSpan tmp = dt - (new DateTime(1970,1,1));
            addProperty(propertyName + "TimeStamp", tmp.TotalMilliseconds);
        }

		public virtual void addCalculatedProperties(ISocialSite site) { /* no op */ }

        protected DateTime getDateTimeProperty(string name)
        {
            DateTime ret = getTypedProperty<DateTime>(name);
            return ret;
        }

        static string ConvertToString(object val)
		{
			return Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture);
		}

        public string getStringProperty(string name)
		{
			object[] val = getProperty(name);
			if (val == null || val.Length == 0) return null;
			// One value comes back as-is or as invariant-culture text; several are joined with
			// commas, so [1, "a", 2.5] becomes "1,a,2.5".
			if (val.Length == 1) return val[0] is string ? (string) val[0] : ConvertToString(val[0]);
			StringBuilder ret = new StringBuilder();
			// first becomes true once a value has been written, so a comma precedes every value
			// after the first.
			bool first = false;
			foreach (object o in val) {
				if (first) ret.Append(",");
				ret.Append(o is string ? o : ConvertToString(o));
				first = true;
			}
			return ret.ToString();
        }

		protected T getTypedProperty<T>(string name)
		{
			object val = getSimpleProperty(name);
			// The cast unboxes, so a stored value of another type throws InvalidCastException; a
			// missing or null value gives default(T), which for getDateTimeProperty is
			// DateTime.MinValue.
			if (val != null) return (T) val;
			return default(T);
		}

		public override int GetHashCode()
		{
			int prime = 31;
			int result = 1;
			// Yields 31 plus the id's hash, or 31 when the id is null, matching Equals, which
			// compares ids only.
			result = prime * result + ((getId() == null) ? 0 : getId().GetHashCode());
			return result;
		}

		public override bool Equals(object rhs)
		{
			if (ReferenceEquals(this, rhs)) {
				return true;
			}
			if (rhs == null) {
				return false;
			}
			ListEntryBase that = rhs as ListEntryBase;
			// Entries of any two ListEntryBase subclasses with equal id strings are equal,
			// including two with null ids.
			return that != null && getId() == that.getId();
		}
		
		protected void addTagsIfValueExist(IDictionary<string, object> rootObj)
		{
			// Each tag is cast to a dictionary and its displayName appended with a comma; the
			// trailing comma is then cut, so tags a and b are stored as the single string "a,b".
			object[] tags = ExtJson.getArray(rootObj, "tags");
            if (tags != null && tags.Length > 0) {
                StringBuilder builder = new StringBuilder();
                foreach (IDictionary<string, object> tag in tags) {
                    builder.Append(ExtJson.get(tag, "displayName"));
                    builder.Append(",");
                }
                builder.Length = builder.Length - 1;
                addProperty("tags", builder.ToString());
            }
		}
	}
}
