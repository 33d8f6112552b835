// Stand-in for java.util.zip.CRC32 (the Java class library, served by IKVM in the product), over SharpZipLib.
namespace java.util.zip
{
    public class CRC32 : java.lang.Object
    {
        private readonly ICSharpCode.SharpZipLib.Checksum.Crc32 _crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();

        public virtual void reset() => _crc.Reset();

        public virtual void update(byte[] b) => _crc.Update(b);

        public virtual long getValue() => _crc.Value;
    }
}
