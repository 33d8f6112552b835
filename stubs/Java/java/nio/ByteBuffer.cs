// Stand-in for java.nio.ByteBuffer (the Java class library, served by IKVM in the product): a heap buffer,
// big-endian until order() says otherwise.
namespace java.nio
{
    public class ByteBuffer : Buffer
    {
        private readonly byte[] _hb;
        private bool _little;

        private ByteBuffer(byte[] hb) : base(hb.Length) { _hb = hb; }

        public static ByteBuffer allocate(int capacity) => new ByteBuffer(new byte[capacity]);

        public static ByteBuffer wrap(byte[] array) => new ByteBuffer(array);

        public ByteBuffer order(ByteOrder bo)
        {
            _little = bo == ByteOrder.LITTLE_ENDIAN;
            return this;
        }

        public byte[] array() => _hb;

        // Back to the start for reading again; the limit stays.
        public ByteBuffer rewind()
        {
            pos = 0;
            return this;
        }

        public ByteBuffer put(byte[] src) => put(src, 0, src.Length);

        public ByteBuffer put(byte[] src, int offset, int length)
        {
            if (length > lim - pos) throw new BufferOverflowException();
            System.Array.Copy(src, offset, _hb, pos, length);
            pos += length;
            return this;
        }

        public byte get()
        {
            if (pos >= lim) throw new BufferUnderflowException();
            return _hb[pos++];
        }

        private long read(int index, int size)
        {
            if (index < 0 || index > lim - size) throw new java.lang.IndexOutOfBoundsException();
            long v = 0;
            for (int i = 0; i < size; i++) v = (v << 8) | _hb[index + (_little ? size - 1 - i : i)];
            return v;
        }

        private ByteBuffer write(long v, int size)
        {
            if (size > lim - pos) throw new BufferOverflowException();
            for (int i = 0; i < size; i++) _hb[pos + (_little ? i : size - 1 - i)] = (byte)(v >> (8 * i));
            pos += size;
            return this;
        }

        private int next(int size)
        {
            if (size > lim - pos) throw new BufferUnderflowException();
            int p = pos;
            pos += size;
            return p;
        }

        public short getShort(int index) => (short)read(index, 2);

        public int getInt() => (int)read(next(4), 4);

        public int getInt(int index) => (int)read(index, 4);

        public long getLong(int index) => read(index, 8);

        public float getFloat(int index) => System.BitConverter.ToSingle(System.BitConverter.GetBytes((int)read(index, 4)), 0);

        public double getDouble(int index) => System.BitConverter.Int64BitsToDouble(read(index, 8));

        public ByteBuffer putFloat(float value) => write(System.BitConverter.ToInt32(System.BitConverter.GetBytes(value), 0), 4);

        public ByteBuffer putDouble(double value) => write(System.BitConverter.DoubleToInt64Bits(value), 8);

        // The ints from the current position to the limit.
        public IntBuffer asIntBuffer() => new IntBuffer((lim - pos) / 4);
    }
}
