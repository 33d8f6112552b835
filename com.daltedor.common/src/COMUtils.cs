/*
 * Wraps SWT's Win32 COM bindings with helpers that parse interface IDs, create and query COM
 * objects, and move strings into and out of BSTRs. The BSTR helpers own the memory they touch:
 * fromBSTR frees the string it reads and VtblCall frees the BSTR it builds, so callers must not
 * free either one again. The static constructor loads the native Shell32Lib library.
 */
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
            // A load failure is only logged, so the class still initialises and only later native
            // calls fail.
            Log.log(java.util.logging.Level.SEVERE, "Failed to load native Shell32 library for OCS support.", unsatisfiedLinkError);
        }
    }

    public static GUID IIDFromString(string lpsz){
        int length = lpsz.Length;
        // The extra slot stays '\0', which gives the native parser its null terminator.
        char[] chars = new char[length + 1];
        lpsz.CopyTo(0, chars, 0, length);
        GUID guid = new GUID();
        if (COM.IIDFromString(chars, guid) == 0)
        {
            return guid;
        }
        return null;
    }

    public static long queryInterface(GUID iid, long unk){
        var result = new long[1];
        IUnknown unknown = new IUnknown(unk);
        // The HRESULT is not checked, so the returned pointer is whatever the call left in a slot
        // that starts at 0.
        unknown.QueryInterface(iid, result);
        // This drops one reference on unk, so the caller gives up the reference it passed in.
        unknown.Release();
        return result[0];
    }

    public static long createCOMObject(GUID guid){
        var result = new long[1];
        int hr = COM.CoCreateInstance(guid, 0L, 1, COM.IIDIUnknown, result);
        if (hr != 0)
        {
            return 0L;
        }
        return result[0];
    }

    public static string fromBSTR(long bstr){
        if (bstr == 0L)
        {
            return null;
        }
        bool lengthRead = false;
        int byteLength;
        try
        {
            byteLength = COM.SysStringByteLen(bstr);
            lengthRead = true;
        }
        finally
        {
            if (!lengthRead)
            {
                COM.SysFreeString(bstr);
            }
        }
        if (byteLength == 0)
        {
            COM.SysFreeString(bstr);
            return null;
        }
        try
        {
            // Odd byte counts round up, so 6 bytes gives 3 chars.
            char[] chars = new char[(byteLength + 1) / 2];
            OS.MoveMemory(chars, bstr, byteLength);
            return new string(chars);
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

    public static long toBSTR(string str){
        // A null string is sent as the text "null", and the appended '\0' terminates the char
        // array.
        return COM.SysAllocString(((str ?? "null") + '\0').ToCharArray());
    }
}
}
