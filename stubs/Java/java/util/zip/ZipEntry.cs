// Stand-in for java.util.zip.ZipEntry (the Java class library, served by IKVM in the product), over SharpZipLib.
namespace java.util.zip
{
    public class ZipEntry : java.lang.Object
    {
        internal readonly ICSharpCode.SharpZipLib.Zip.ZipEntry entry;

        public ZipEntry(string name)
        {
            if (name == null) throw new java.lang.NullPointerException("name");
            entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(name);
        }

        public virtual string getName() => entry.Name;

        public virtual void setSize(long size) => entry.Size = size;

        public virtual void setCrc(long crc) => entry.Crc = crc;
    }
}
