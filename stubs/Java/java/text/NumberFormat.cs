// Stand-in for java.text.NumberFormat (the Java class library, served by IKVM in the product): the locale's number,
// percent and currency styles, through System.Globalization.
namespace java.text
{
    public class NumberFormat : java.lang.Object
    {
        private readonly System.Globalization.CultureInfo _culture;
        private readonly string _format;

        private NumberFormat(java.util.Locale locale, string format)
        {
            _culture = locale.toCulture();
            _format = format;
        }

        public static NumberFormat getNumberInstance(java.util.Locale inLocale) => new NumberFormat(inLocale, "#,##0.###");

        internal static NumberFormat getIntegerInstance(java.util.Locale inLocale) => new NumberFormat(inLocale, "#,##0");

        public static NumberFormat getPercentInstance(java.util.Locale inLocale) => new NumberFormat(inLocale, "#,##0%");

        public static NumberFormat getCurrencyInstance(java.util.Locale inLocale) => new NumberFormat(inLocale, "C");

        // Java rounds half-even; .NET custom formats round half away from zero, so the value is rounded first.
        internal string format(double number)
        {
            if (_format.EndsWith("%")) return (System.Math.Round(number * 100, System.MidpointRounding.ToEven) / 100).ToString(_format, _culture);
            int digits = _format == "C" ? _culture.NumberFormat.CurrencyDecimalDigits : _format.EndsWith(".###") ? 3 : 0;
            return System.Math.Round(number, digits, System.MidpointRounding.ToEven).ToString(_format, _culture);
        }
    }
}
