// Stand-in for org.eclipse.osgi.util.NLS (Equinox): fills the public static string fields of a messages class
// from its bundle's .properties files and binds {n} arguments into messages.
// The files "<bundle name with / for .>[_lang[_COUNTRY]].properties" are read most specific first; a key sets the
// field of the same name unless a more specific file already did. They are looked for among the class's assembly
// resources (by path or by the dotted name the build gives embedded files) and then among the entries of the
// class's bundle. A field no file sets gets "NLS missing message: FIELD in: BUNDLE".
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace org.eclipse.osgi.util
{
    public abstract class NLS : java.lang.Object
    {
        protected NLS() { }

        /// <summary>Only makes sure this class is initialized (IKVM emits the call from subclasses' initializers).</summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void __n3f1040d18b54b1c2cd1e4b5e() { }

        public static void initializeMessages(string baseName, java.lang.Class clazz)
        {
            Type type = clazz.type();
            var fields = new Dictionary<string, FieldInfo>();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                if (field.FieldType == typeof(string) && !field.IsInitOnly && !field.IsLiteral) fields[field.Name] = field;

            var assigned = new HashSet<string>();
            java.util.Locale locale = java.util.Locale.getDefault();
            string root = baseName.Replace('.', '/');
            var suffixes = new List<string>();
            if (locale.toString().IndexOf('_') > 0) suffixes.Add("_" + locale.toString());
            if (locale.getLanguage().Length > 0) suffixes.Add("_" + locale.getLanguage());
            suffixes.Add("");
            foreach (string suffix in suffixes)
            {
                java.util.Properties props = load(clazz, root + suffix + ".properties");
                if (props == null) continue;
                for (var names = props.propertyNames(); names.hasMoreElements();)
                {
                    string key = (string)names.nextElement();
                    if (assigned.Contains(key) || !fields.TryGetValue(key, out FieldInfo field)) continue;
                    field.SetValue(null, props.getProperty(key));
                    assigned.Add(key);
                }
            }
            foreach (var field in fields)
                if (!assigned.Contains(field.Key)) field.Value.SetValue(null, "NLS missing message: " + field.Key + " in: " + baseName);
        }

        private static java.util.Properties load(java.lang.Class clazz, string path)
        {
            java.io.InputStream input = null;
            try
            {
                input = clazz.getResourceAsStream("/" + path);
            }
            catch (java.io.IOException) { }
            if (input == null)
            {
                java.net.URL url = org.osgi.framework.FrameworkUtil.getBundle(clazz)?.getEntry(path);
                if (url != null) input = url.openStream();
            }
            if (input == null) return null;
            var props = new java.util.Properties();
            try { props.load(input); } finally { input.close(); }
            return props;
        }

        public static string bind(string message, object binding) => bind(message, new[] { binding });

        /// <summary>Replaces {n} with the n-th binding ("null" for null, "&lt;missing argument&gt;" past the end);
        /// text between single quotes is copied as is, and '' gives one quote.</summary>
        public static string bind(string message, object[] bindings)
        {
            if (message == null) return "No message available.";
            if (bindings == null) bindings = new object[0];
            var buffer = new StringBuilder(message.Length + bindings.Length * 5);
            for (int i = 0; i < message.Length; i++)
            {
                char c = message[i];
                if (c == '{')
                {
                    int end = message.IndexOf('}', i + 1);
                    if (end < 0 || !int.TryParse(message.Substring(i + 1, end - i - 1), out int number) || number < 0)
                    {
                        buffer.Append(c);
                        continue;
                    }
                    buffer.Append(number < bindings.Length ? (bindings[number] == null ? "null" : java.lang.Object.instancehelper_toString(bindings[number])) : "<missing argument>");
                    i = end;
                }
                else if (c == '\'')
                {
                    if (i + 1 < message.Length && message[i + 1] == '\'') { buffer.Append('\''); i++; continue; }
                    int end = message.IndexOf('\'', i + 1);
                    if (end < 0) { buffer.Append(message, i + 1, message.Length - i - 1); break; }
                    buffer.Append(message, i + 1, end - i - 1);
                    i = end;
                }
                else buffer.Append(c);
            }
            return buffer.ToString();
        }
    }
}
