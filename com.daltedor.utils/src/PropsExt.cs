
/*
 * Adds boolean and integer reads with fallbacks to IPropertiesBase.
 */
namespace com.daltedor.utils
{
    public static class PropsExt
    {
        public static bool isFalse(this IPropertiesBase that, string prop)
        {
            return !that.isTrue(prop);
        }

        public static bool isTrue(this IPropertiesBase that, string prop, bool defVal)
        {
            return Utils.IsTrue(that.getString(prop), defVal);
        }

        public static int getIntProperty(this IPropertiesBase that, string value, int defVal)
        {
            var s = that.getString(value);
            int val;
            // A missing or non-numeric value, such as null or "12a", yields defVal.
            return int.TryParse(s, out val) ? val : defVal;
        }
    }
}
