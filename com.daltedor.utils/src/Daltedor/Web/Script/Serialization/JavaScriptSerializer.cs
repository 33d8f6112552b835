using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Daltedor.Web.Script.Serialization
{
	/// <summary>
	/// JSON reader/writer over the framework's JavaScriptSerializer. Parsed objects come out as
	/// dictionaries and arrays as object[].
	/// </summary>
	public class JavaScriptSerializer
	{
		private readonly System.Web.Script.Serialization.JavaScriptSerializer _inner =
			new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = int.MaxValue };

		public string Serialize(object obj)
		{
			return _inner.Serialize(obj);
		}

		/// <summary>
		/// Parses jsonText as is, without converting to any target type.
		/// </summary>
		public object DeserializeObjectInternal(string jsonText)
		{
			return _inner.DeserializeObject(jsonText);
		}

		/// <summary>
		/// Turns a parse result into Dictionary&lt;string, object&gt; objects and object[] arrays;
		/// with deep, nested values are turned too.
		/// </summary>
		public static object Evaluate(object value, bool deep)
		{
			var dict = value as IDictionary<string, object>;
			if (dict != null)
				return dict.ToDictionary(p => p.Key, p => deep ? Evaluate(p.Value, true) : p.Value);
			if (value is IEnumerable && !(value is string))
				return ((IEnumerable)value).Cast<object>().Select(v => deep ? Evaluate(v, true) : v).ToArray();
			return value;
		}
	}
}
