using System;
using java.util.logging;
using org.eclipse.swt.@internal.ole.win32;
using OS = org.eclipse.swt.@internal.win32.OS;
namespace com.daltedor.common
{
    public class COMUtils : org.eclipse.swt.@internal.ole.win32.COM {
    public const int S_OK = 0;

    private static java.util.logging.Logger Log;

    public COMUtils(){
    }

    static COMUtils(){
        Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<COMUtils>.Value.getName());
        try
        {
            java.lang.System.loadLibrary("Shell32Lib");
        }
        catch (java.lang.UnsatisfiedLinkError unsatisfiedLinkError)
        {
            Log.log(java.util.logging.Level.SEVERE, "Failed to load native Shell32 library for OCS support.", unsatisfiedLinkError);
        }
    }

    /// <summary>
    /// Returns null when the text is not a valid interface ID. The extra zero char left at the end
    /// terminates the native string.
    /// </summary>
    public static GUID IIDFromString(string lpsz){
        int num = lpsz.Length;
        char[] array = new char[num + 1];
        lpsz.CopyTo(0, array, 0, num);
        GUID guid = new GUID();
        if (COM.IIDFromString(array, guid) == 0)
        {
            return guid;
        }
        return null;
    }

    /// <summary>
    /// Always releases one reference on unk, so the caller gives up its own; the returned pointer
    /// is separate from it.
    /// </summary>
    public static long queryInterface(GUID iid, long unk){
        var array = new long[1];
        IUnknown unknown = new IUnknown(unk);
        unknown.QueryInterface(iid, array);
        unknown.Release();
        return array[0];
    }

    /// <summary>
    /// Any failing HRESULT gives 0 rather than an exception.
    /// </summary>
    public static long createCOMObject(GUID guid){
        var array = new long[1];
        int num = COM.CoCreateInstance(guid, 0L, 1, COM.IIDIUnknown, array);
        if (num != 0)
        {
            return 0L;
        }
        return array[0];
    }

    /// <summary>
    /// Takes ownership of bstr, which is freed on every path, even if reading its length throws. An
    /// empty string gives null.
    /// </summary>
    public static string fromBSTR(long bstr){
        if (bstr == 0L)
        {
            return null;
        }
        bool flag = false;
        int num;
        try
        {
            num = COM.SysStringByteLen(bstr);
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                COM.SysFreeString(bstr);
            }
        }
        if (num == 0)
        {
            COM.SysFreeString(bstr);
            return null;
        }
        try
        {
            // Byte length to UTF-16 chars, rounding up: 10 bytes give 5 chars.
            char[] array = new char[(num + 1) / 2];
            OS.MoveMemory(array, bstr, num);
            return new string(array);
        }
        finally
        {
            COM.SysFreeString(bstr);
        }
    }

    public static int VtblCall(int fnNumber, long ppVtbl, string arg0, long arg1
    ){
        var arg0a = toBSTR(arg0);
        try
        {
            return OS.VtblCall(fnNumber, ppVtbl, arg0a, arg1);
        }
        finally
        {
            COM.SysFreeString(arg0a);
        }
    }

    /// <summary>
    /// A null string is sent as the text "null". The caller owns the result and must free it.
    /// </summary>
    public static long toBSTR(string str){
        return COM.SysAllocString(((str ?? "null") + '\0').ToCharArray());
    }
}
}
