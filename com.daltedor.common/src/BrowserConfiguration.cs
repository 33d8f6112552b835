/*
 * Holds a single settings item under the key "BrowserAuthentication". It is built once in the
 * static constructor from the settings provider that Activator returns, and exposed through the
 * config property. The constructor is private, so the class can't be instantiated anywhere else.
 */
using System.Runtime.CompilerServices;

namespace com.daltedor.common
{
    public class BrowserConfiguration : com.daltedor.settings.ProvisionedItem
    {
        internal static BrowserConfiguration configInstance;

        /// <summary>
        /// Empty; calling it only forces the static constructor, and so the creation of the
        /// instance, to have run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void staticInit()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 98, 115 })]
        private BrowserConfiguration()
            : base((com.daltedor.settings.ISettingsProvider)Activator.getSettingsProvider(),
                "BrowserAuthentication")
        {
        }

        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 66, 235, 57 })]
        static BrowserConfiguration()
        {
            configInstance = new BrowserConfiguration();
        }

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static BrowserConfiguration config
        {
            [IKVM.Attributes.HideFromJava]
            get { return configInstance; }
        }
    }
}
