/* Stand-in for Shell32Lib, the product's native library beside the add-in, which Shell32Wrapper (and COMUtils) load
 * through System.loadLibrary before their native methods may be called. Those methods are Shell32Wrapper's own here
 * (com.daltedor.common's Shell32Wrapper.ApiCalls.cs, over the Windows functions stubs/Windows plays), so the library holds no entry points of
 * its own: it is there to be found and loaded. Built by .ci/run into libShell32Lib.so beside the assemblies. */
const int Shell32Lib = 1;
