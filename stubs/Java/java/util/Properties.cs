// Stand-in for java.util.Properties (the Java class library, served by IKVM in the product): string properties with
// defaults, read and written in the Java .properties format.
using System;
using System.Text;

namespace java.util
{
    [Serializable]
    public class Properties : Hashtable
    {
        protected Properties defaults;

        public Properties() { }
        public Properties(Properties defaults) { this.defaults = defaults; }
        protected Properties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public virtual string getProperty(string key)
        {
            object v = get(key);
            return v as string ?? defaults?.getProperty(key);
        }

        public virtual string getProperty(string key, string defaultValue) => getProperty(key) ?? defaultValue;

        public virtual object setProperty(string key, string value) => put(key, value);

        public virtual Enumeration propertyNames() => Collections.enumeration(new ArrayList(stringPropertyNames()));

        public virtual Set stringPropertyNames()
        {
            var names = new HashSet();
            if (defaults != null) names.addAll(defaults.stringPropertyNames());
            lock (this)
                for (var it = keySet().iterator(); it.hasNext();)
                {
                    object k = it.next();
                    if (k is string && get(k) is string) names.add(k);
                }
            return names;
        }

        public virtual void load(java.io.InputStream inStream)
        {
            var bytes = new System.IO.MemoryStream();
            var buf = new byte[8192];
            int n;
            while ((n = inStream.read(buf, 0, buf.Length)) > 0) bytes.Write(buf, 0, n);
            parse(Encoding.GetEncoding(28591).GetString(bytes.ToArray()));
        }

        public virtual void load(java.io.Reader reader)
        {
            var sb = new StringBuilder();
            var buf = new char[4096];
            int n;
            while ((n = reader.read(buf, 0, buf.Length)) > 0) sb.Append(buf, 0, n);
            parse(sb.ToString());
        }

        public virtual void store(java.io.OutputStream @out, string comments)
        {
            byte[] data = Encoding.GetEncoding(28591).GetBytes(format(comments, true));
            @out.write(data, 0, data.Length);
            @out.flush();
        }

        public virtual void store(java.io.Writer writer, string comments)
        {
            writer.write(format(comments, false));
            writer.flush();
        }

        /// <summary>Reads the .properties syntax: comments (# !), continuation lines, key separators = : or
        /// blank, and backslash escapes including \\uXXXX.</summary>
        private void parse(string text)
        {
            var lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimStart(' ', '\t', '\f');
                if (line.Length == 0 || line[0] == '#' || line[0] == '!') continue;
                while (endsWithContinuation(line) && i + 1 < lines.Length)
                    line = line.Substring(0, line.Length - 1) + lines[++i].TrimStart(' ', '\t', '\f');
                int k = 0;
                while (k < line.Length && line[k] != '=' && line[k] != ':' && line[k] != ' ' && line[k] != '\t' && line[k] != '\f')
                    k += line[k] == '\\' ? 2 : 1;
                k = Math.Min(k, line.Length);
                string key = line.Substring(0, k);
                int v = k;
                while (v < line.Length && (line[v] == ' ' || line[v] == '\t' || line[v] == '\f')) v++;
                if (v < line.Length && (line[v] == '=' || line[v] == ':')) v++;
                while (v < line.Length && (line[v] == ' ' || line[v] == '\t' || line[v] == '\f')) v++;
                put(unescape(key), unescape(line.Substring(v)));
            }
        }

        private static bool endsWithContinuation(string line)
        {
            int slashes = 0;
            for (int i = line.Length - 1; i >= 0 && line[i] == '\\'; i--) slashes++;
            return slashes % 2 == 1;
        }

        private static string unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 >= s.Length) { sb.Append(c); continue; }
                c = s[++i];
                switch (c)
                {
                    case 't': sb.Append('\t'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (i + 4 < s.Length && int.TryParse(s.Substring(i + 1, 4), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out int code))
                        {
                            sb.Append((char)code);
                            i += 4;
                        }
                        else throw new java.lang.IllegalArgumentException("Malformed \\uxxxx encoding.");
                        break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        private string format(string comments, bool asciiOnly)
        {
            var sb = new StringBuilder();
            string nl = java.lang.System.lineSeparator();
            if (comments != null) sb.Append('#').Append(comments).Append(nl);
            sb.Append('#').Append(new Date().toString()).Append(nl);
            lock (this)
                for (var it = entrySet().iterator(); it.hasNext();)
                {
                    var e = (Map.Entry)it.next();
                    sb.Append(escape((string)e.getKey(), true, asciiOnly)).Append('=').Append(escape((string)e.getValue(), false, asciiOnly)).Append(nl);
                }
            return sb.ToString();
        }

        private static string escape(string s, bool isKey, bool asciiOnly)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                switch (c)
                {
                    case ' ': sb.Append(i == 0 || isKey ? "\\ " : " "); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '=': case ':': case '#': case '!': case '\\': sb.Append('\\').Append(c); break;
                    default:
                        if (asciiOnly && (c < 0x20 || c > 0x7e)) sb.Append("\\u").Append(((int)c).ToString("X4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
