/* Stand-in for Kernel32Lib, the product's native library beside the add-in, which Win32APIWrapper loads through
 * System.loadLibrary at its first use (a start logged "Failed to load native kernel32 library" without it). Its native
 * methods are Win32APIWrapper's own here (com.daltedor.common's Win32APIWrapper.ApiCalls.cs, over the Windows functions stubs/Windows plays),
 * so the library holds no entry points of its own: it is there to be found and loaded. Built by .ci/run into
 * libKernel32Lib.so beside the assemblies. */
const int Kernel32Lib = 1;
