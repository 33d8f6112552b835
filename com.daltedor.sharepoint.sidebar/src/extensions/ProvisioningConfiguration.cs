/*
 * Exposes one process-wide settings object, built once from the global settings provider, with
 * getters and setters for the site and favorites sync options. Reads of the sites option fall back
 * to a second key. Writes to it keep that second key in step only when the key already holds a
 * value. The favorites option falls back to a fixed default group name.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using org.eclipse.core.runtime.preferences;
using com.daltedor.settings;
using com.daltedor.utils;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar.extensions
{
    public class ProvisioningConfiguration : ProvisionedItem
    {
        /// <summary>
        /// Created in the static constructor, so the first use of this type reads the global
        /// settings provider.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static ProvisioningConfiguration config;

        private const string SyncSitesFromMyLinksKey = "SyncSitesFromMyLinks";

        private const string SyncSitesWithMyLinksKey = "SyncSitesWithMyLinks";

        private const string SyncFavoritesWithMyLinksKey = "SyncFavoritesWithMyLinks";

        public const string AllGroupsValue = "true";

        public const string DefaultFavoritesGroupName = "Document Libraries";

        [LineNumberTable(25)]
        public static ProvisioningConfiguration getProvisioningConfiguration()
        {
            return ProvisioningConfiguration.config;
        }

        [LineNumberTable(new byte[]
        {
            159, 134, 162, 109, 100, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getSyncSitesWithMyLinks()
        {
            var text = getValue(SyncSitesWithMyLinksKey);
            // Example: if SyncSitesWithMyLinks is unset but SyncSitesFromMyLinks holds a value,
            // that value is returned; if both are unset the result is null.
            if (text == null)
            {
                text = getValue(SyncSitesFromMyLinksKey);
            }

            return text;
        }

        [LineNumberTable(new byte[]
        {
            159, 135, 130, 111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProvisioningConfiguration(IMergedSettingsProvider settings)
            : base(settings, "")
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 137, 66, 240, 52
        })]
        static ProvisioningConfiguration()
        {
            // The provider returned by Activator must implement IMergedSettingsProvider, or this
            // cast throws and the type fails to initialize.
            ProvisioningConfiguration.config = new ProvisioningConfiguration((com.daltedor.settings.IMergedSettingsProvider)com.daltedor.common.Activator.getSettingsProvider());
        }
        
        [LineNumberTable(new byte[]
        {
            159, 132, 162, 109, 110, 143
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setSyncSitesWithMyLinks(string value)
        {
            setValue(SyncSitesWithMyLinksKey, value);
            // The second key is updated only when it already holds a value, which keeps it equal
            // to the main key without ever creating it.
            if (getValue(SyncSitesFromMyLinksKey) != null)
            {
                setValue(SyncSitesFromMyLinksKey, value);
            }
        }

        [LineNumberTable(new byte[]
        {
            159, 130, 162, 109, 132, 114, 137, 135
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getSyncFavoritesWithMyLinks()
        {
            var text = getValue(SyncFavoritesWithMyLinksKey);
            if (text == null)
            {
                // Existence is checked on the global settings provider, not the one passed to the
                // constructor. A key that exists there yields an empty string, and a key absent
                // there yields the default group name.
                if (com.daltedor.common.Activator.getSettingsProvider().exists(SyncFavoritesWithMyLinksKey))
                {
                    text = "";
                }
                else
                {
                    text = DefaultFavoritesGroupName;
                }
            }

            return text;
        }

        [LineNumberTable(new byte[]
        {
            159, 126, 66, 111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setSyncFavoritesWithMyLinks(string value)
        {
            setValue(SyncFavoritesWithMyLinksKey, value);
        }
    }
}
