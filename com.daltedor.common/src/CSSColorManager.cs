using System.Collections.Generic;
using System.Text.RegularExpressions;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.common
{
    /// <summary>
    /// Colours a CSS theme gives a named group: the declarations of the rules of the active theme's style sheet whose
    /// selector is the name (".Name", "#Name" or "Name"), e.g. ".GlobalColors { link-color: #0078d4; }". Colours are
    /// shared and must not be disposed by callers.
    /// </summary>
    public class CSSColorManager : java.lang.Object
    {
        private const string StylesheetKey = "org.eclipse.e4.ui.css.theme.stylesheet";

        private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger("com.daltedor.common.CSSColorManager");
        private static readonly Dictionary<int, Color> _colors = new Dictionary<int, Color>();
        private static readonly Regex Rule = new Regex("([^{}]+)\\{([^}]*)\\}");

        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

        public CSSColorManager(string name)
        {
            string css = readStylesheet(Display.getDefault().getData(StylesheetKey) as string);
            if (css == null) return;
            css = Regex.Replace(css, "/\\*.*?\\*/", "", RegexOptions.Singleline);
            foreach (Match rule in Rule.Matches(css))
            {
                bool matches = false;
                foreach (string selector in rule.Groups[1].Value.Split(','))
                {
                    string s = selector.Trim();
                    if (s == name || s == "." + name || s == "#" + name) matches = true;
                }
                if (!matches) continue;
                foreach (string declaration in rule.Groups[2].Value.Split(';'))
                {
                    int colon = declaration.IndexOf(':');
                    if (colon > 0) _properties[declaration.Substring(0, colon).Trim()] = declaration.Substring(colon + 1).Trim();
                }
            }
        }

        /// <summary>The colour the theme gives the property, or def when it gives none (or one that cannot be read).</summary>
        public virtual Color getColor(string property, Color def)
        {
            if (!_properties.TryGetValue(property, out string value)) return def;
            RGB rgb = parseColor(value);
            if (rgb == null) return def;
            int key = (rgb.red << 16) | (rgb.green << 8) | rgb.blue;
            lock (_colors)
            {
                if (!_colors.TryGetValue(key, out Color color) || color.isDisposed())
                    _colors[key] = color = new Color(Display.getDefault(), rgb);
                return color;
            }
        }

        /// <summary>"#rrggbb", "#rgb" or "rgb(r, g, b)".</summary>
        private static RGB parseColor(string value)
        {
            Match m = Regex.Match(value, "^#([0-9a-fA-F]{6}|[0-9a-fA-F]{3})$");
            if (m.Success)
            {
                string hex = m.Groups[1].Value;
                if (hex.Length == 3) hex = new string(new[] { hex[0], hex[0], hex[1], hex[1], hex[2], hex[2] });
                int v = System.Convert.ToInt32(hex, 16);
                return new RGB((v >> 16) & 0xFF, (v >> 8) & 0xFF, v & 0xFF);
            }
            m = Regex.Match(value, "^rgb\\(\\s*(\\d+)\\s*,\\s*(\\d+)\\s*,\\s*(\\d+)\\s*\\)$", RegexOptions.IgnoreCase);
            if (m.Success)
                return new RGB(System.Math.Min(255, int.Parse(m.Groups[1].Value)), System.Math.Min(255, int.Parse(m.Groups[2].Value)), System.Math.Min(255, int.Parse(m.Groups[3].Value)));
            return null;
        }

        /// <summary>Reads "platform:/plugin/bundle/path" from the bundle, anything else as a file.</summary>
        private static string readStylesheet(string uri)
        {
            if (JTextUtil.IsNullOrEmpty(uri)) return null;
            try
            {
                const string prefix = "platform:/plugin/";
                if (uri.StartsWith(prefix))
                {
                    string rest = uri.Substring(prefix.Length);
                    int slash = rest.IndexOf('/');
                    org.osgi.framework.Bundle bundle = slash < 0 ? null : org.eclipse.core.runtime.Platform.getBundle(rest.Substring(0, slash));
                    java.net.URL entry = bundle?.getEntry(rest.Substring(slash + 1));
                    if (entry == null) return null;
                    java.io.InputStream input = entry.openStream();
                    try
                    {
                        var reader = new java.io.BufferedReader(new java.io.InputStreamReader(input, "UTF-8"));
                        var text = new System.Text.StringBuilder();
                        for (string line = reader.readLine(); line != null; line = reader.readLine())
                            text.Append(line).Append('\n');
                        return text.ToString();
                    }
                    finally
                    {
                        input.close();
                    }
                }
                return System.IO.File.Exists(uri) ? System.IO.File.ReadAllText(uri) : null;
            }
            catch (System.Exception e)
            {
                Log.log(java.util.logging.Level.WARNING, "Cannot read style sheet " + uri, e);
                return null;
            }
        }
    }
}
