// Stand-in for org.eclipse.swt.internal.win32.TCHAR (a Windows string buffer; always UTF-16 here).
namespace org.eclipse.swt.@internal.win32
{
    public class TCHAR : java.lang.Object
    {
        public int codePage;
        public char[] chars;
        public byte[] bytes;

        public TCHAR(int codePage, int length)
        {
            this.codePage = codePage;
            chars = new char[length];
        }

        public TCHAR(int codePage, char ch, bool terminate) : this(codePage, new[] { ch }, terminate) { }

        public TCHAR(int codePage, char[] chars, bool terminate)
        {
            this.codePage = codePage;
            int n = chars.Length;
            this.chars = new char[terminate && (n == 0 || chars[n - 1] != 0) ? n + 1 : n];
            System.Array.Copy(chars, this.chars, n);
        }

        public TCHAR(int codePage, string @string, bool terminate) : this(codePage, @string.ToCharArray(), terminate) { }

        public virtual int length() => chars.Length;

        public virtual int strlen()
        {
            int i = 0;
            while (i < chars.Length && chars[i] != 0) i++;
            return i;
        }

        public virtual int @sizeof() => chars.Length * 2;

        public virtual int tcharAt(int index) => chars[index];

        public override string toString() => toString(0, chars.Length);

        public virtual string toString(int start, int length) => new string(chars, start, length);
    }
}
