/*
 * Defines a fixed set of named cloud service instances and a process-wide Default chosen from a
 * string.
 */
using System;

namespace com.daltedor.utils
{
    [Serializable]
    public class MicrosoftCloudServiceType : BaseHarmonyEnum<MicrosoftCloudServiceType>
    {
        private MicrosoftCloudServiceType(string name) : base(name)
        {
        }

        public static readonly MicrosoftCloudServiceType Global = new MicrosoftCloudServiceType("Global");
        public static readonly MicrosoftCloudServiceType Germany = new MicrosoftCloudServiceType("Germany");
        public static readonly MicrosoftCloudServiceType China = new MicrosoftCloudServiceType("China");
        public static readonly MicrosoftCloudServiceType USGovernment = new MicrosoftCloudServiceType("US Government");
        /// <summary>
        /// Null until Init runs.
        /// </summary>
        public static MicrosoftCloudServiceType Default = null;

        public static void Init(string dflt)
        {
            // Falls back to Global when FromString returns null for the given name.
            Default = FromString(dflt) ?? Global;
        }

    }
}
