/*
 * Loads a web-engine factory from an assembly chosen by name. It scans the assembly's types for
 * any that carry WebFactoryAttribute, creates an instance of each, and keeps the first one whose
 * Initialize(options) returns true. That factory gets a new WebErrorHandler before it is returned.
 * The overload that takes only options builds a list of candidate module names from configuration
 * and returns the first factory that loads. Any exception while loading is caught and yields null.
 */
using System;
using System.Reflection;
using com.daltedor.configurations;
using log4net;

namespace Daltedor.Native
{
    public static class DynLoader
    {
        private readonly static ILog Log = LogManager.GetLogger(typeof(DynLoader));

        public static IWebFactory GetWebFactory(string module, WebOptions options)
        {
            IWebFactory ret = null;
            try
            {
                Assembly assembly = Assembly.Load(module);
                if (assembly != null)
                {
                    Type[] types = assembly.GetTypes();
                    foreach (Type type in types)
                    {
                        // Passing true means an attribute inherited from a base type also marks
                        // the type as a factory.
                        object[] atts = type.GetCustomAttributes(typeof(WebFactoryAttribute), true);
                        if (atts != null && atts.Length > 0)
                        {
                            // If the type cannot be created or cast to IWebFactory, the exception
                            // lands in the catch below and ends the scan of this whole module.
                            object obj = assembly.CreateInstance(type.FullName);
                            if (obj != null)
                            {
                                ret = (IWebFactory)obj;
                                // A factory that refuses initialization is discarded and the loop
                                // moves on to the next marked type in the same assembly.
                                if (!ret.Initialize(options))
                                    ret = null;
                                else
                                {
                                    Log.DebugFormat("Returning factory from module {0}", module);
                                    ret.WebErrorHandler = new WebErrorHandler();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Load errors are logged for every module except Daltedor.Default.
                if (module != "Daltedor.Default")
                    Log.Error("Failed for " + module, e);
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// Tries the configured engine first, then two fixed fallbacks in order, and returns null
        /// when none load. With a config value of "WebView2", the candidates are Daltedor.WebView2,
        /// then Daltedor.WebView2 again, then Daltedor.WebBrowser.
        /// </summary>
        public static IWebFactory GetWebFactory(WebOptions options)
        {
            string configValue = SidebarConfiguration.WebBrowserModule.getValue();
            // A null config value concatenates to just "Daltedor.", and loading that name fails
            // into the null path of the other overload.
            string[] candidateNames = { "Daltedor." + configValue, "Daltedor.WebView2", "Daltedor.WebBrowser" };
            foreach (string candidateName in candidateNames)
            {
                IWebFactory candidate = GetWebFactory(candidateName, options);
                if (candidate != null)
                    return candidate;
            }
            return null;
        }
    }
}
