/*
 * Describes a search column read from a settings path, with a display name, a description and a
 * list of related site column names. Each getter builds its value once on first call, caches it in
 * a field and returns the cached value after that. The getters are synchronized on the instance,
 * so concurrent first calls fill each cache only once.
 */
using System;
using com.daltedor.settings;
using com.daltedor.utils;
using System.Web;
using System.Runtime.CompilerServices;

namespace com.daltedor.contentlibrary.search {
    public class ProvisionedSearchColumn : ProvisionedListItem {

        string _displayName;
        string _description;
        string[] _columnNames;

        public ProvisionedSearchColumn(ISettingsProvider setting, String path)
            : base(setting, path) {
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public string getDisplayName() {
            // When there is no default value, the display name is decoded from the column name.
            if (_displayName == null)
                _displayName = getDefaultValue() ?? decodeSPSearchFieldName(getName());
            return _displayName;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public string getDescription() {
            if (_description == null)
                _description = getProperty(null, "Description") ?? string.Empty;
            return _description;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public string[] getSiteColumnNames() {
            if (_columnNames == null) {
                var columnnames = getProperty(null, "SiteColumnNames");
                // Splits on commas or semicolons and trims each part, so "Title; Author" gives
                // ["Title", "Author"]. "a,,b" keeps an empty entry, and an empty or missing
                // property gives an empty array.
                _columnNames = CultureUtils.NotEmpty(columnnames) 
                    ? Coll.ConvertAll(columnnames.Split(new char[] { ',', ';' }), settings => settings.Trim()) 
                    : new string[] { };
            }
            return _columnNames;
        }

        /// <summary>
        /// For example, "owstaxIdDepartment" gives "Department", and "Projectx0020NameOWSTEXT" is
        /// cut at "OWS" and then gives "Project Name".
        /// </summary>
        public static string decodeSPSearchFieldName(string name) {
            string prefix = "owstaxId";
            if (name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                name = name.Substring(prefix.Length);
            else if (name.IndexOf("OWS", StringComparison.OrdinalIgnoreCase) != -1)
                name = name.Substring(0, name.IndexOf("OWS", StringComparison.OrdinalIgnoreCase));
            return name.Replace("x0020", " ");
        }

        public override bool isValid() {
            // Performs no checks, so every column is reported valid.
            return true;
        }
    }
}
