// Stand-in for java.lang.StringBuilder (the Java class library, served by IKVM in the product), kept over a .NET StringBuilder.
using System;

namespace java.lang
{
    [Serializable]
    public sealed class StringBuilder : Object
    {
        private readonly global::System.Text.StringBuilder _sb;

        public StringBuilder() { _sb = new global::System.Text.StringBuilder(); }
        public StringBuilder(int capacity) { _sb = new global::System.Text.StringBuilder(capacity); }
        public StringBuilder(string str) { _sb = new global::System.Text.StringBuilder(str); }
        public StringBuilder(CharSequence seq) { _sb = new global::System.Text.StringBuilder(seq.ToString()); }

        public StringBuilder append(string s) { _sb.Append(s ?? "null"); return this; }
        public StringBuilder append(object o) { _sb.Append(String.valueOf(o)); return this; }
        public StringBuilder append(CharSequence s) { _sb.Append(s.ToString() ?? "null"); return this; }
        public StringBuilder append(CharSequence s, int start, int end) { _sb.Append((s.ToString() ?? "null").Substring(start, end - start)); return this; }
        public StringBuilder append(char[] str) { _sb.Append(str); return this; }
        public StringBuilder append(char[] str, int offset, int len) { _sb.Append(str, offset, len); return this; }
        public StringBuilder append(bool b) { _sb.Append(b ? "true" : "false"); return this; }
        public StringBuilder append(char c) { _sb.Append(c); return this; }
        public StringBuilder append(int i) { _sb.Append(String.valueOf(i)); return this; }
        public StringBuilder append(long l) { _sb.Append(String.valueOf(l)); return this; }
        public StringBuilder append(float f) { _sb.Append(Float.toString(f)); return this; }
        public StringBuilder append(double d) { _sb.Append(Double.toString(d)); return this; }

        public StringBuilder insert(int offset, string s) { _sb.Insert(offset, s ?? "null"); return this; }
        public StringBuilder insert(int offset, object o) { _sb.Insert(offset, String.valueOf(o)); return this; }
        public StringBuilder insert(int offset, char c) { _sb.Insert(offset, c); return this; }
        public StringBuilder insert(int offset, int i) { _sb.Insert(offset, String.valueOf(i)); return this; }
        public StringBuilder insert(int offset, bool b) { _sb.Insert(offset, b ? "true" : "false"); return this; }

        public StringBuilder delete(int start, int end)
        {
            if (end > _sb.Length) end = _sb.Length;
            if (start < 0 || start > end) throw new StringIndexOutOfBoundsException(start);
            _sb.Remove(start, end - start);
            return this;
        }
        public StringBuilder deleteCharAt(int index)
        {
            if (index < 0 || index >= _sb.Length) throw new StringIndexOutOfBoundsException(index);
            _sb.Remove(index, 1);
            return this;
        }
        public StringBuilder replace(int start, int end, string str)
        {
            if (end > _sb.Length) end = _sb.Length;
            _sb.Remove(start, end - start).Insert(start, str);
            return this;
        }
        public StringBuilder reverse()
        {
            char[] chars = _sb.ToString().ToCharArray();
            Array.Reverse(chars);
            _sb.Clear().Append(chars);
            return this;
        }

        public int length() => _sb.Length;
        public char charAt(int index)
        {
            if (index < 0 || index >= _sb.Length) throw new StringIndexOutOfBoundsException(index);
            return _sb[index];
        }
        public void setCharAt(int index, char ch) => _sb[index] = ch;
        public void setLength(int newLength)
        {
            if (newLength < _sb.Length) _sb.Length = newLength;
            else _sb.Append('\0', newLength - _sb.Length);
        }
        public int indexOf(string str) => _sb.ToString().IndexOf(str, StringComparison.Ordinal);
        public int indexOf(string str, int from) => String.instancehelper_indexOf(_sb.ToString(), str, from);
        public int lastIndexOf(string str) => String.instancehelper_lastIndexOf(_sb.ToString(), str);
        public string substring(int start) => String.instancehelper_substring(_sb.ToString(), start);
        public string substring(int start, int end) => String.instancehelper_substring(_sb.ToString(), start, end);
        public int capacity() => _sb.Capacity;

        public override string toString() => _sb.ToString();
    }
}
