/*
 * Declares a source of the license file, returned as a Java input stream.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface ILicenseResolver {
        global::java.io.InputStream getLicenseFile();
    }
}
