/*
 * Names the three scopes at which a term set collection can be shared and picks the configured
 * one.
 */
using System;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// Class that represents the scope for TermSets collection.
    /// </summary>
    [Serializable]
    public class TermSetsSharingScope : BaseHarmonyEnum<TermSetsSharingScope>
    {
        public static readonly TermSetsSharingScope Host = new TermSetsSharingScope("Host");
        public static readonly TermSetsSharingScope RootSite = new TermSetsSharingScope("RootSite");
        public static readonly TermSetsSharingScope Global = new TermSetsSharingScope("Global");

        private TermSetsSharingScope(String name) : base(name)
        {
        }

        /// <summary>
        /// Reads the TermSetsSharingScope site setting. When FromString gives null for that value,
        /// RootSite is used instead.
        /// </summary>
        public static TermSetsSharingScope fromSettings()
        {
            return FromString(SPSiteConfiguration.TermSetsSharingScope.getValue()) ?? RootSite;
        }
    }
}
