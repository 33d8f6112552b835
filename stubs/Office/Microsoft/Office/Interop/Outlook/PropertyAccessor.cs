// Stand-in for Microsoft.Office.Interop.Outlook.PropertyAccessor (the Outlook object model; Outlook is the host program).
// MAPI properties of an object by schema name. Set values are kept; some properties are read from the owner's
// fields. Property tags are matched by their id, whatever their type suffix (0x0C1F001E and 0x0C1F001F are one).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public interface PropertyAccessor
    {
        object GetProperty(string SchemaName);
        void SetProperty(string SchemaName, object Value);
        void DeleteProperty(string SchemaName);
    }

    public class PropertyAccessorClass : PropertyAccessor
    {
        private const string TagPrefix = "http://schemas.microsoft.com/mapi/proptag/0x";
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Func<int, object> _live;

        internal PropertyAccessorClass(Func<int, object> live) { _live = live; }

        public static string Tag(int id, string type = "0102") => TagPrefix + id.ToString("X4") + type;

        /// <summary>A schema name, or a whole property tag (id and type) as an integer.</summary>
        public static string NameOf(object key) => key is int tag ? TagPrefix + tag.ToString("X8") : (string)key;

        private static string Key(string name) =>
            name.StartsWith(TagPrefix, StringComparison.OrdinalIgnoreCase) && name.Length >= TagPrefix.Length + 4 ? "tag:" + name.Substring(TagPrefix.Length, 4).ToUpperInvariant() : name;

        private static int Id(string name) =>
            name.StartsWith(TagPrefix, StringComparison.OrdinalIgnoreCase) && name.Length >= TagPrefix.Length + 4 ? int.Parse(name.Substring(TagPrefix.Length, 4), NumberStyles.HexNumber) : -1;

        /// <summary>The value, or null when the object has no such property.</summary>
        public object Get(string SchemaName)
        {
            if (_values.TryGetValue(Key(SchemaName), out var v)) return v;
            var id = Id(SchemaName);
            return id < 0 ? null : _live?.Invoke(id);
        }

        public object GetProperty(string SchemaName) =>
            Get(SchemaName) ?? throw new COMException("The property \"" + SchemaName + "\" is unknown or cannot be found.");

        public void SetProperty(string SchemaName, object Value) => _values[Key(SchemaName)] = Value;

        public void DeleteProperty(string SchemaName)
        {
            if (!_values.Remove(Key(SchemaName)) && Get(SchemaName) == null)
                throw new COMException("The property \"" + SchemaName + "\" cannot be found.");
        }

        internal IEnumerable<KeyValuePair<string, object>> Values => _values;

        internal void CopyFrom(PropertyAccessorClass other)
        {
            foreach (var p in other._values) _values[p.Key] = p.Value;
        }
    }
}
