/*
 * Extensions on VFMetadataItem: one casts its library to VFContentLibrary, the other reads a named
 * value as text and gives an empty string for null.
 */
namespace com.daltedor.contentlibrary.sharepoint {
    public static class VFMetadataItemExt {
        public static VFContentLibrary getVFLibrary(this VFMetadataItem that) {
            return (VFContentLibrary) that.getLibrary();
        }

        public static string getStringValue(this VFMetadataItem that, string name) {
            var res = that.getValue(name);
            return res != null ? res.ToString() : string.Empty;
        }
    }
}
