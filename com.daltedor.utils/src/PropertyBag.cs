using System.Collections.Generic;

namespace com.daltedor.utils
{
	/// <summary>
	/// Named properties held in the bag itself, falling back to added sources in the order they
	/// were added when the bag has no value of its own.
	/// </summary>
	public class PropertyBag : IProperties, IPropertiesBase
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		private readonly List<IProperties> _sources = new List<IProperties>();

		public virtual string[] getPropertyNames()
		{
			List<string> names = new List<string>(_values.Keys);
			foreach (IProperties source in _sources)
			{
				string[] more = source.getPropertyNames();
				if (more == null) continue;
				foreach (string name in more)
					if (!names.Contains(name)) names.Add(name);
			}
			return names.ToArray();
		}

		public virtual object getProperty(string propertyName)
		{
			object value;
			if (propertyName != null && _values.TryGetValue(propertyName, out value))
				return value;
			foreach (IProperties source in _sources)
			{
				value = source.getProperty(propertyName);
				if (value != null) return value;
			}
			return null;
		}

		public virtual IProperties setProperty(string propertyName, object value)
		{
			if (value == null) _values.Remove(propertyName);
			else _values[propertyName] = value;
			return this;
		}

		public virtual IProperties addPropertySource(IProperties source)
		{
			if (source != null && source != this) _sources.Add(source);
			return this;
		}

		public virtual string getString(string propertyName)
		{
			object value = getProperty(propertyName);
			return value == null ? null : value.ToString();
		}

		public virtual bool isTrue(string propertyName)
		{
			return getString(propertyName).IsTrue();
		}

		/// <summary>A bag with a copy of this bag's own values and the same sources.</summary>
		public PropertyBag cloneBag()
		{
			PropertyBag copy = new PropertyBag();
			foreach (KeyValuePair<string, object> pair in _values) copy._values[pair.Key] = pair.Value;
			copy._sources.AddRange(_sources);
			return copy;
		}

		/// <summary>
		/// Reads a property from its source once and keeps the value (a missing one included);
		/// setting a value writes it to the source and to the cache.
		/// </summary>
		public class Cache : IProperties, IPropertiesBase
		{
			private readonly IProperties _source;
			private readonly Dictionary<string, object> _cache = new Dictionary<string, object>();

			public Cache(IProperties source)
			{
				_source = source;
			}

			public string[] getPropertyNames()
			{
				return _source.getPropertyNames();
			}

			public object getProperty(string propertyName)
			{
				object value;
				lock (_cache)
				{
					if (!_cache.TryGetValue(propertyName, out value))
					{
						value = _source.getProperty(propertyName);
						_cache[propertyName] = value;
					}
				}
				return value;
			}

			public IProperties setProperty(string propertyName, object value)
			{
				_source.setProperty(propertyName, value);
				lock (_cache) _cache[propertyName] = value;
				return this;
			}

			public IProperties addPropertySource(IProperties source)
			{
				return _source.addPropertySource(source);
			}

			public string getString(string propertyName)
			{
				object value = getProperty(propertyName);
				return value == null ? null : value.ToString();
			}

			public bool isTrue(string propertyName)
			{
				return getString(propertyName).IsTrue();
			}
		}
	}
}
