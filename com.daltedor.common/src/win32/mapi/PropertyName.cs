/*
 * Parses a raw byte record into a named-property description: a kind code, a 16-byte GUID and,
 * depending on the kind, either an integer id or a UTF-16LE string name. All parsing happens in
 * the constructor, which reads integers through a little-endian ByteBuffer and slices byte ranges
 * with copyOfRange; the getters just return the fields it set.
 */
using System;
using ikvm.lang;

namespace com.daltedor.common.win32.mapi
{
    public class PropertyName : global::java.lang.Object, global::com.daltedor.common.win32.mapi.IPropertyName
    {
        private static global::java.util.logging.Logger Log = global::java.util.logging.Logger.getLogger(typeof(com.daltedor.common.win32.mapi.PropertyName).FullName);

        internal com.daltedor.common.win32.mapi.PropertyNameKind _kind;

        internal byte[] _guid;

        internal int _lid;

        internal string _name;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PropertyName(byte[] data)
        {
            // Buffer holds at least 21 bytes or the whole data; values read little-endian, so bytes 01 00
            // 00 00 give kind 1.
            global::java.nio.ByteBuffer buffer = global::java.nio.ByteBuffer.allocate(global::System.Math.Max(21, data.Length));
            buffer.order(global::java.nio.ByteOrder.LITTLE_ENDIAN);
            buffer.put(data);
            buffer.rewind();
            // Kind codes map as 0 to LID, 1 to Name and 0xff to None; any other value assigns no
            // kind, so neither the id nor the name is read below.
            int kind = buffer.getInt();
            if (kind == 0)
            {
                _kind = com.daltedor.common.win32.mapi.PropertyNameKind.LID;
            }
            else
            {
                if (kind == 1)
                {
                    _kind = com.daltedor.common.win32.mapi.PropertyNameKind.Name;
                }
                else
                {
                    if (kind == unchecked((int)(0xff)))
                    {
                        _kind = com.daltedor.common.win32.mapi.PropertyNameKind.None;
                    }
                }
            }
            // The GUID is the 16 bytes at offsets 1 through 16; when data is shorter, copyOfRange
            // fills the missing tail with zeros.
            _guid = copyOfRange(data, 1, 17);
            // The 21-byte minimum buffer lets the 4-byte id at offset 17 be read even from short
            // input, giving 0 when those bytes are absent.
            buffer.position(17);
            if ((object)_kind == (object)com.daltedor.common.win32.mapi.PropertyNameKind.LID)
            {
                _lid = buffer.getInt();
            }
            else
            {
                if ((object)_kind == (object)com.daltedor.common.win32.mapi.PropertyNameKind.Name)
                {
                    // One byte at offset 17 gives the name length in bytes, so a two-character
                    // UTF-16LE name has size 4.
                    int nameSize = buffer.get();
                    byte[] nameData = copyOfRange(data, 22, 22 + nameSize);
                    try
                    {
                        _name = global::java.lang.String.newhelper(nameData, "UTF-16LE");
                    }
                    catch (global::java.io.UnsupportedEncodingException ex)
                    {
                        // An unsupported encoding is logged and _name stays unset instead of the
                        // constructor failing.
                        com.daltedor.common.win32.mapi.PropertyName.Log.log(global::java.util.logging.Level.SEVERE, "", ex);
                    }
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] copyOfRange(byte[] original, int from, int to)
        {
            // The result always has to minus from bytes; only the part present in original is
            // copied and the rest stays zero, e.g. a 10-byte original with from 1 and to 17 gives
            // 16 bytes whose last 7 are zero.
            int newLength = to - from;
            if (newLength < 0)
            {
                throw new global::java.lang.IllegalArgumentException(from + " > " + to);
            }
            byte[] copy = new byte[newLength];
            global::System.Array.Copy(original, from, copy, 0, global::System.Math.Min(original.Length - from, newLength));
            return copy;
        }

        public virtual byte[] getGuid()
        {
            return _guid;
        }

        public virtual global::com.daltedor.common.win32.mapi.PropertyNameKind getKind()
        {
            return _kind;
        }

        public virtual int getLid()
        {
            return _lid;
        }

        public virtual string getName()
        {
            return _name;
        }
    }
}
