// Stand-in for java.lang.CharSequence (the Java class library, served by IKVM in the product). As in IKVM it is a
// value wrapper around any object that is a char sequence (a global::System.String or a Java StringBuilder/StringBuffer).
namespace java.lang
{
    public struct CharSequence
    {
        private readonly object _value;

        private CharSequence(object value) { _value = value; }

        public static CharSequence Cast(object o) => new CharSequence(o);

        public object ToObject() => _value;

        public static implicit operator CharSequence(string s) => new CharSequence(s);
        public static implicit operator CharSequence(StringBuilder sb) => new CharSequence(sb);
        public static implicit operator CharSequence(StringBuffer sb) => new CharSequence(sb);

        public int length() => ToString().Length;
        public char charAt(int index) => ToString()[index];

        public override string ToString() => _value == null ? null : Object.instancehelper_toString(_value);
        public string toString() => ToString();
    }
}
