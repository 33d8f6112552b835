// Stand-in for java.util.regex.PatternSyntaxException (the Java class library, served by IKVM in the product).
using System;

namespace java.util.regex
{
    [Serializable]
    public class PatternSyntaxException : java.lang.IllegalArgumentException
    {
        private readonly string _desc, _pattern;
        private readonly int _index;

        public PatternSyntaxException(string desc, string regex, int index) : base(desc) { _desc = desc; _pattern = regex; _index = index; }

        public string getDescription() => _desc;
        public int getIndex() => _index;
        public string getPattern() => _pattern;
        public override string getMessage() => _desc + (_index >= 0 ? " near index " + _index : "") + global::System.Environment.NewLine + _pattern;
    }
}
