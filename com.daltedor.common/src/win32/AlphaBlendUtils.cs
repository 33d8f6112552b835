/*
 * Lets a caller read and change the whole-window opacity of an SWT shell on Win32 by toggling the
 * layered extended style and calling the layered-window attribute functions. Those two functions
 * are looked up by name on the OS class through reflection, once, in the static constructor. Each
 * private wrapper invokes its method and turns a missing method, a false result or any exception
 * into false. getAlpha and setAlpha act only when not on Windows CE and when the Win32 version is
 * above 5.1; otherwise getAlpha reports fully opaque and setAlpha does nothing.
 */
using System;
using java.lang.reflect;
using org.eclipse.swt.widgets;
using org.eclipse.swt.@internal.win32;
using java.util.logging;
using RECT = org.eclipse.swt.@internal.win32.RECT;

namespace com.daltedor.common.win32
{
    public class AlphaBlendUtils : java.lang.Object
    {
        /// <summary>
        /// Records exceptions thrown by the reflective calls, at SEVERE level with an empty
        /// message.
        /// </summary>
        private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(((java.lang.Class)typeof (AlphaBlendUtils)).getName());

        /// <summary>
        /// Null when OS exposes no method of this name; both wrappers check for null before
        /// invoking.
        /// </summary>
        private static Method SetLayeredWindowAttributesMethod;
        private static Method GetLayeredWindowAttributesMethod;

        /// <summary>
        /// Runs before any static member is used, so the wrappers always see the lookup result.
        /// </summary>
        static AlphaBlendUtils()
        {     
            SetLayeredWindowAttributesMethod = findMethod(((java.lang.Class)typeof (OS)).getMethods(), "SetLayeredWindowAttributes");
            GetLayeredWindowAttributesMethod = findMethod(((java.lang.Class)typeof (OS)).getMethods(), "GetLayeredWindowAttributes");
        }

        public AlphaBlendUtils()
        {
        }

        /// <summary>
        /// Linear scan that returns the first method whose name matches exactly, ignoring parameter
        /// types, or null when nothing matches.
        /// </summary>
        private static Method findMethod(Method[] methods, string name)
        {
            foreach (Method method in methods)
            {
                if (method.getName().Equals(name))
                    return method;
            }
            return null;
        }

        /// <summary>
        /// The arrays act as out parameters; getAlpha passes null for the colour key and flags and
        /// a one-element array for alpha.
        /// </summary>
        private static bool GetLayeredWindowAttributes(long hwnd, int[] pcrKey, byte[] pbAlpha,
                                                             int[] pdwFlags)
        {
            try
            {
                if (GetLayeredWindowAttributesMethod != null
                    && ((java.lang.Boolean)GetLayeredWindowAttributesMethod.invoke(null,
                                                                           new object[]
                                                                               {
                                                                                   java.lang.Long.valueOf(hwnd), pcrKey,
                                                                                   pbAlpha, pdwFlags
                                                                               })).booleanValue())
                    return true;
            }
            catch (Exception ex)
            {
                Log.log(Level.SEVERE, "", ex);
            }
            return false;
        }

        private static bool SetLayeredWindowAttributes(long hwnd, int crKey, byte bAlpha, int dwFlags)
        {
            // Values above 127 are moved into the signed range before boxing, e.g. 200 becomes -56
            // while 100 stays 100.
            int iAlpha = bAlpha;
            if (iAlpha > 127)
                iAlpha -= 256;
            try
            {
                if (SetLayeredWindowAttributesMethod != null
                    && ((java.lang.Boolean)SetLayeredWindowAttributesMethod.invoke(
                                                                           null,
                                                                           new object[]
                                                                               {
                                                                                   java.lang.Long.valueOf(hwnd),
                                                                                   java.lang.Integer.valueOf(crKey),
                                                                                   java.lang.Byte.valueOf((byte) iAlpha),
                                                                                   java.lang.Integer.valueOf(dwFlags)
                                                                               })).booleanValue())
                    return true;
            }
            catch (Exception ex)
            {
                Log.log(Level.SEVERE, "", ex);
            }
            return false;
        }

        public static int getAlpha(Shell shell)
        {
            if (!OS.IsWinCE && (OS.WIN32_VERSION > OS.VERSION(5, 1)))
            {
                byte[] alpha = new byte[1];

                if (GetLayeredWindowAttributes(shell.handle, null,
                                               alpha,
                                               null))
                    return alpha[0];
            }
            // Reached on unsupported platforms and whenever the reflective call fails, so callers
            // cannot tell a failure from full opacity.
            return 255;
        }

        public static void setAlpha(Shell shell, int alpha)
        {
            if (!OS.IsWinCE && (OS.WIN32_VERSION > OS.VERSION(5, 1)))
            {
                // Keeps only the low eight bits, so 256 becomes 0 and -1 becomes 255.
                alpha &= 0xFF;

                // The current extended style is read first so that only the layered bit changes
                // and all other style bits are kept.
                int winAlpha = OS.GetWindowLong(shell.handle,
                                                      OS.GWL_EXSTYLE);
                // Full opacity removes the layered style instead of setting alpha 255, then has
                // the window, its frame and all children erase and repaint.
                if (alpha == 255)
                {
                    OS.SetWindowLong(shell.handle, OS.GWL_EXSTYLE,
                                           winAlpha & ~OS.WS_EX_LAYERED);
                    int flags = OS.RDW_ERASE | OS.RDW_INVALIDATE
                                      | OS.RDW_ALLCHILDREN | OS.RDW_FRAME;
                    OS.RedrawWindow(shell.handle, (RECT)null, 0, flags);
                }
                else
                {
                    // Win32 applies layered attributes only to windows with this style, so it is
                    // set first; the colour key is 0 and only LWA_ALPHA is passed, so the alpha
                    // value alone takes effect.
                    OS.SetWindowLong(shell.handle, OS.GWL_EXSTYLE,
                                           winAlpha | OS.WS_EX_LAYERED);
                    SetLayeredWindowAttributes(shell.handle, 0,
                                                     (byte)alpha, OS.LWA_ALPHA);
                }
            }
        }
    }
}
