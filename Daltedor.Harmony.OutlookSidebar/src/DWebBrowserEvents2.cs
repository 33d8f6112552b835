/*
 * Declares the COM dispatch event interface of a web browser, exposing only NavigateError by its
 * dispatch id, so a managed sink can see failed navigations and cancel them.
 */
using System.Runtime.InteropServices;

namespace Daltedor.Harmony.OutlookSidebar {
    #region DWebServerEvents2
   [
   ComImport(),
   Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"),
   InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
   TypeLibType(TypeLibTypeFlags.FHidden)
   ]
    public interface DWebBrowserEvents2 {
        [DispId(271)] void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL, [In] ref object frame, [In] ref object statusCode, [In, Out] ref bool cancel);
    }
    #endregion
}
