// Stand-in for java.text.DateFormatSymbols (the Java class library, served by IKVM in the product).
namespace java.text
{
    public class DateFormatSymbols : java.lang.Object
    {
        private readonly System.Globalization.DateTimeFormatInfo _info;

        public DateFormatSymbols() : this(java.util.Locale.getDefault()) { }

        public DateFormatSymbols(java.util.Locale locale) { _info = locale.toCulture().DateTimeFormat; }

        // AM and PM; cultures without them fall back to the English strings, as Java does.
        public virtual string[] getAmPmStrings() => new[]
        {
            _info.AMDesignator.Length > 0 ? _info.AMDesignator : "AM",
            _info.PMDesignator.Length > 0 ? _info.PMDesignator : "PM"
        };
    }
}
