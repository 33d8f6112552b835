/*
 * Event-argument types for add-in exit and initialization, plus IHarmony extension methods. The
 * extensions give shortcuts to the email and branding configuration, post work to the UI thread
 * through the add-in's Invoker (optionally after a delay), and run a synchronous invoke that wraps
 * the delegate in a try/catch.
 */
using System;
using System.Windows.Forms;
using log4net;
using Daltedor.Windows.Forms;

namespace Daltedor.Harmony
{
    public class OnHarmonyExit : Daltedor.Windows.Forms.EventArgs<bool>
    {
        public OnHarmonyExit(bool v) : base(v)
        {
        }
    }

    public class OnHarmonyInit : Daltedor.Windows.Forms.EventArgs<IHarmony>
    {
        public OnHarmonyInit(IHarmony addin) : base(addin)
        {
        }
    }

    public static class IHarmonyExt
    {

        public static Daltedor.Harmony.Preferences.EmailConfiguration getEmailConfiguration(this IHarmony addin)
        {
            return addin.ConfigurationProvider.EmailConfiguration;
        }

        public static Daltedor.Harmony.Preferences.BrandingConfiguration getBrandingConfiguration(this IHarmony addin)
        {
            return addin.ConfigurationProvider.BrandingConfiguration;
        }

        /// <summary>
        /// Executes assynchronously on the main (UI) thread.
        /// </summary>
        /// <param name="addin"></param>
        /// <param name="m"></param>
        public static void BeginInvoke(this IHarmony addin, MethodInvoker m)
        {
            // The cast selects the Delegate overload of the invoker's BeginInvoke.
            addin.Invoker.BeginInvoke((Delegate)m);
        }

        public static void BeginInvoke(this IHarmony addin, int delay, MethodInvoker m)
        {
            addin.Invoker.BeginInvoke(delay, m);
        }

        public static void SafeInvoke(this IHarmony that, MethodInvoker m, ILog logger)
        {
            // Exceptions from m are logged, or dropped when logger is null, and never reach the
            // caller.
            that.Invoke((MethodInvoker)(() =>
            {
                try
                {
                    m();
                }
                catch (Exception e)
                {
                    if (logger != null) logger.Error("Failed invoking method", e);
                }
            }));
        }
    }
}
