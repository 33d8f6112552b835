// Stand-in for java.util.GregorianCalendar (the Java class library, served by IKVM in the product).
using System;

namespace java.util
{
    [Serializable]
    public class GregorianCalendar : Calendar
    {
        public GregorianCalendar() { }
        public GregorianCalendar(TimeZone zone) : base(zone, Locale.getDefault()) { }
        public GregorianCalendar(Locale locale) : base(TimeZone.getDefault(), locale) { }
        public GregorianCalendar(TimeZone zone, Locale locale) : base(zone, locale) { }
    }
}
