/*
 * Enumerates the two ways documents can be opened and resolves the active one from the
 * OpenDocumentsMode sidebar setting, with Browser as the fallback.
 */
using System;
using com.daltedor.utils;
using com.daltedor.settings;
using com.daltedor.settings.Properties;

namespace com.daltedor.configurations
{
    [Serializable]
    public class OpenDocumentsMode : BaseHarmonyEnum<OpenDocumentsMode>
    {

        /// <summary>
        /// The display-name lambdas read the resource string each time they are invoked, not when
        /// the instance is built.
        /// </summary>
        private OpenDocumentsMode(string name, Functor<string> dispName) : base(name, dispName) { }

        public static readonly OpenDocumentsMode Browser = new OpenDocumentsMode("Browser", () => Resources.DocLink_BrowserDesc);
        public static readonly OpenDocumentsMode Desktop = new OpenDocumentsMode("Desktop", () => Resources.DocLink_DesktopDesc);

        public static OpenDocumentsMode FromSettings()
        {
            return FromSettings(SidebarConfiguration.OpenDocumentsMode);
        }

        /// <summary>
        /// Any stored string that FromString cannot match (it returns null) resolves to Browser.
        /// </summary>
        public static OpenDocumentsMode FromSettings(SidebarConfiguration setting)
        {
            return FromString(setting.getValue()) ?? Browser;
        }
    }
}
