// Stand-in for org.eclipse.e4.ui.css.swt.internal.theme.ThemeEngineManager (Eclipse e4 CSS theming): the IThemeManager service: one theme engine per display, knowing the themes contributed to org.eclipse.e4.ui.css.swt.theme
using System.Collections.Generic;
using org.eclipse.core.runtime;
using org.eclipse.e4.ui.css.swt.theme;
using org.eclipse.swt.widgets;

namespace org.eclipse.e4.ui.css.swt.@internal.theme
{
    public sealed class ThemeEngineManager : java.lang.Object, IThemeManager
    {
        public const string THEME_KEY = "org.eclipse.e4.ui.css.theme";
        public const string STYLESHEET_KEY = "org.eclipse.e4.ui.css.theme.stylesheet";

        private readonly Dictionary<Display, ThemeEngine> engines = new Dictionary<Display, ThemeEngine>();

        /// <summary>Registers the service with the running OSGi framework, as the theme bundle does when it starts.</summary>
        public static void register()
        {
            var context = org.eclipse.osgi.framework.@internal.core.Framework.getCurrent()?.getBundle(0L)?.getBundleContext();
            if (context != null && context.getServiceReference(typeof(IThemeManager).FullName) == null)
                context.registerService(typeof(IThemeManager).FullName, new ThemeEngineManager(), null);
        }

        public IThemeEngine getEngineForDisplay(Display display)
        {
            lock (engines)
            {
                if (!engines.TryGetValue(display, out ThemeEngine engine)) engines[display] = engine = new ThemeEngine(display);
                return engine;
            }
        }

        /// <summary>Makes a theme the display's active one: its id and base style sheet are recorded on the display.</summary>
        private sealed class ThemeEngine : java.lang.Object, IThemeEngine
        {
            private readonly Display display;

            internal ThemeEngine(Display display) { this.display = display; }

            public void setTheme(string themeId, bool restore)
            {
                display.setData(THEME_KEY, themeId);
                display.setData(STYLESHEET_KEY, findStylesheet(themeId));
            }

            /// <summary>The basestylesheeturi of the contributed theme with the id (a file name such as "dark.theme" matches the id's last part).</summary>
            private static string findStylesheet(string id)
            {
                IExtensionRegistry registry = Platform.getExtensionRegistry();
                if (registry == null) return null;
                foreach (IConfigurationElement e in registry.getConfigurationElementsFor("org.eclipse.e4.ui.css.swt.theme"))
                {
                    string themeId = e.getName() == "theme" ? e.getAttribute("id") : null;
                    if (themeId != null && (themeId == id || themeId.EndsWith("." + id))) return e.getAttribute("basestylesheeturi");
                }
                return null;
            }
        }
    }
}
