// Stand-in for java.util.StringTokenizer (the Java class library, served by IKVM in the product).
namespace java.util
{
    public class StringTokenizer : java.lang.Object, Enumeration
    {
        private readonly string _str;
        private string _delims;
        private readonly bool _returnDelims;
        private int _pos;

        public StringTokenizer(string str) : this(str, " \t\n\r\f", false) { }
        public StringTokenizer(string str, string delim) : this(str, delim, false) { }
        public StringTokenizer(string str, string delim, bool returnDelims)
        {
            _str = str ?? throw new java.lang.NullPointerException();
            _delims = delim;
            _returnDelims = returnDelims;
        }

        private bool isDelim(char c) => _delims != null && _delims.IndexOf(c) >= 0;

        private int skipDelims(int pos)
        {
            if (_returnDelims) return pos;
            while (pos < _str.Length && isDelim(_str[pos])) pos++;
            return pos;
        }

        private int scanToken(int pos)
        {
            int start = pos;
            while (pos < _str.Length && !isDelim(_str[pos])) pos++;
            if (_returnDelims && start == pos && pos < _str.Length) pos++;
            return pos;
        }

        public virtual bool hasMoreTokens() => skipDelims(_pos) < _str.Length;

        public virtual string nextToken()
        {
            int start = skipDelims(_pos);
            if (start >= _str.Length) throw new NoSuchElementException();
            _pos = scanToken(start);
            return _str.Substring(start, _pos - start);
        }

        public virtual string nextToken(string delim)
        {
            _delims = delim;
            return nextToken();
        }

        public virtual int countTokens()
        {
            int count = 0;
            for (int p = _pos; ; count++)
            {
                p = skipDelims(p);
                if (p >= _str.Length) return count;
                p = scanToken(p);
            }
        }

        public virtual bool hasMoreElements() => hasMoreTokens();
        public virtual object nextElement() => nextToken();
    }
}
