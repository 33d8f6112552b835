// Stand-in for java.lang.StringBuffer (the Java class library, served by IKVM in the product), kept over a .NET StringBuilder; its methods are synchronized as in Java.
using System;
using System.Runtime.CompilerServices;

namespace java.lang
{
    [Serializable]
    public sealed class StringBuffer : Object
    {
        private readonly global::System.Text.StringBuilder _sb;

        public StringBuffer() { _sb = new global::System.Text.StringBuilder(); }
        public StringBuffer(int capacity) { _sb = new global::System.Text.StringBuilder(capacity); }
        public StringBuffer(string str) { _sb = new global::System.Text.StringBuilder(str); }
        public StringBuffer(CharSequence seq) { _sb = new global::System.Text.StringBuilder(seq.ToString()); }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer append(string s) { _sb.Append(s ?? "null"); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer append(object o) { _sb.Append(String.valueOf(o)); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer append(CharSequence s) { _sb.Append(s.ToString() ?? "null"); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer append(CharSequence s, int start, int end) { _sb.Append((s.ToString() ?? "null").Substring(start, end - start)); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer append(char[] str) { _sb.Append(str); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer append(char[] str, int offset, int len) { _sb.Append(str, offset, len); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer append(bool b) { _sb.Append(b ? "true" : "false"); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer append(char c) { _sb.Append(c); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer append(int i) { _sb.Append(String.valueOf(i)); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer append(long l) { _sb.Append(String.valueOf(l)); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer append(float f) { _sb.Append(Float.toString(f)); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer append(double d) { _sb.Append(Double.toString(d)); return this; }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer insert(int offset, string s) { _sb.Insert(offset, s ?? "null"); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer insert(int offset, object o) { _sb.Insert(offset, String.valueOf(o)); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer insert(int offset, char c) { _sb.Insert(offset, c); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer insert(int offset, int i) { _sb.Insert(offset, String.valueOf(i)); return this; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer insert(int offset, bool b) { _sb.Insert(offset, b ? "true" : "false"); return this; }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer delete(int start, int end)
        {
            if (end > _sb.Length) end = _sb.Length;
            if (start < 0 || start > end) throw new StringIndexOutOfBoundsException(start);
            _sb.Remove(start, end - start);
            return this;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer deleteCharAt(int index)
        {
            if (index < 0 || index >= _sb.Length) throw new StringIndexOutOfBoundsException(index);
            _sb.Remove(index, 1);
            return this;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer replace(int start, int end, string str)
        {
            if (end > _sb.Length) end = _sb.Length;
            _sb.Remove(start, end - start).Insert(start, str);
            return this;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public StringBuffer reverse()
        {
            char[] chars = _sb.ToString().ToCharArray();
            Array.Reverse(chars);
            _sb.Clear().Append(chars);
            return this;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public int length() => _sb.Length;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public char charAt(int index)
        {
            if (index < 0 || index >= _sb.Length) throw new StringIndexOutOfBoundsException(index);
            return _sb[index];
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void setCharAt(int index, char ch) => _sb[index] = ch;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void setLength(int newLength)
        {
            if (newLength < _sb.Length) _sb.Length = newLength;
            else _sb.Append('\0', newLength - _sb.Length);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public int indexOf(string str) => _sb.ToString().IndexOf(str, StringComparison.Ordinal);
        [MethodImpl(MethodImplOptions.Synchronized)]
        public int indexOf(string str, int from) => String.instancehelper_indexOf(_sb.ToString(), str, from);
        [MethodImpl(MethodImplOptions.Synchronized)]
        public int lastIndexOf(string str) => String.instancehelper_lastIndexOf(_sb.ToString(), str);
        [MethodImpl(MethodImplOptions.Synchronized)]
        public string substring(int start) => String.instancehelper_substring(_sb.ToString(), start);
        [MethodImpl(MethodImplOptions.Synchronized)]
        public string substring(int start, int end) => String.instancehelper_substring(_sb.ToString(), start, end);
        [MethodImpl(MethodImplOptions.Synchronized)]
        public int capacity() => _sb.Capacity;

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override string toString() => _sb.ToString();
    }
}
