// Stand-in for java.text.Collator (the Java class library, served by IKVM in the product): locale-sensitive string
// comparison through the culture's CompareInfo.
namespace java.text
{
    public class Collator : java.lang.Object
    {
        private readonly System.Globalization.CompareInfo _compare;

        private Collator(System.Globalization.CompareInfo compare) { _compare = compare; }

        public static Collator getInstance(java.util.Locale desiredLocale) => new Collator(desiredLocale.toCulture().CompareInfo);

        public virtual int compare(string source, string target) => _compare.Compare(source, target, System.Globalization.CompareOptions.None);
    }
}
