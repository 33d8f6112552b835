// Stand-in for java.util.Locale (the Java class library, served by IKVM in the product), mapped onto .NET cultures.
using System;
using System.Globalization;

namespace java.util
{
    [Serializable]
    public sealed class Locale : java.lang.Object
    {
        public static readonly Locale ENGLISH = new Locale("en", "");
        public static readonly Locale GERMAN = new Locale("de", "");
        public static readonly Locale FRENCH = new Locale("fr", "");
        public static readonly Locale US = new Locale("en", "US");
        public static readonly Locale UK = new Locale("en", "GB");
        public static readonly Locale ROOT = new Locale("", "");

        private static Locale _default;
        private readonly string _language, _country, _variant;

        public Locale(string language) : this(language, "", "") { }
        public Locale(string language, string country) : this(language, country, "") { }
        public Locale(string language, string country, string variant)
        {
            if (language == null || country == null || variant == null) throw new java.lang.NullPointerException();
            _language = language.ToLowerInvariant();
            _country = country.ToUpperInvariant();
            _variant = variant;
        }

        public static Locale getDefault() => _default ?? fromCulture(CultureInfo.CurrentCulture);
        public static void setDefault(Locale locale) { _default = locale ?? throw new java.lang.NullPointerException(); }

        internal static Locale fromCulture(CultureInfo c)
        {
            string name = c.Name;
            int dash = name.IndexOf('-');
            return dash < 0 ? new Locale(name) : new Locale(name.Substring(0, dash), name.Substring(name.LastIndexOf('-') + 1));
        }

        /// <summary>The .NET culture for this locale (the invariant culture when none matches).</summary>
        internal CultureInfo toCulture()
        {
            try { return _language.Length == 0 ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(_country.Length == 0 ? _language : _language + "-" + _country); }
            catch (CultureNotFoundException)
            {
                try { return CultureInfo.GetCultureInfo(_language); }
                catch (CultureNotFoundException) { return CultureInfo.InvariantCulture; }
            }
        }

        public string getLanguage() => _language;
        public string getDisplayName() => _language.Length == 0 && _country.Length == 0 ? "" : toCulture().DisplayName;

        public override string toString()
        {
            if (_language.Length == 0 && _country.Length == 0) return "";
            string s = _language;
            if (_country.Length > 0 || _variant.Length > 0) s += "_" + _country;
            if (_variant.Length > 0) s += "_" + _variant;
            return s;
        }

        public override bool equals(object obj) => obj is Locale l && l._language == _language && l._country == _country && l._variant == _variant;
        public override int hashCode() => toString().GetHashCode();
    }
}
