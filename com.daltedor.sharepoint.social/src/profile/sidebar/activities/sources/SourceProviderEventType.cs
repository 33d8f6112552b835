/*
 * Enum-style class giving the four kinds of source-provider event a name, an ordinal and an
 * InnerEnum value for switching. values and valueOf work over the fixed instances held in
 * valueList.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
    [Serializable]
    public sealed class SourceProviderEventType
    {
        public static readonly SourceProviderEventType SourceRemoved = new SourceProviderEventType("SourceRemoved", InnerEnum.SourceRemoved);
        public static readonly SourceProviderEventType SourceAdded = new SourceProviderEventType("SourceAdded", InnerEnum.SourceAdded);
        public static readonly SourceProviderEventType SourceModified = new SourceProviderEventType("SourceModified", InnerEnum.SourceModified);
        public static readonly SourceProviderEventType ForceUpdate = new SourceProviderEventType("ForceUpdate", InnerEnum.ForceUpdate);

        private static readonly IList<SourceProviderEventType> valueList = new List<SourceProviderEventType>();

        /// <summary>
        /// Field initializers run before this body, so the four instances and the list already
        /// exist when they are added in declaration order.
        /// </summary>
        static SourceProviderEventType()
        {
            valueList.Add(SourceRemoved);
            valueList.Add(SourceAdded);
            valueList.Add(SourceModified);
            valueList.Add(ForceUpdate);
        }

        public enum InnerEnum
        {
            SourceRemoved,
            SourceAdded,
            SourceModified,
            ForceUpdate
        }

        public readonly InnerEnum innerEnumValue;
        private readonly string nameValue;
        private readonly int ordinalValue;
        /// <summary>
        /// Its initializer runs after the four instances are built, but by then they have already
        /// taken ordinals 0 to 3 in declaration order, counting up from the default zero.
        /// </summary>
        private static int nextOrdinal = 0;

        private SourceProviderEventType(string name, InnerEnum innerEnum)
        {
            nameValue = name;
            ordinalValue = nextOrdinal++;
            innerEnumValue = innerEnum;
        }

        public static SourceProviderEventType[] values()
        {
            // ToArray returns a fresh array on each call, so callers cannot alter valueList
            // through it.
            return valueList.ToArray();
        }

        public static SourceProviderEventType valueOf(string name)
        {
            // Linear, case-sensitive match on the name; null or an unknown name such as
            // "sourceAdded" falls through to the ArgumentException.
            foreach (SourceProviderEventType enumInstance in valueList)
            {
                if (enumInstance.nameValue == name)
                {
                    return enumInstance;
                }
            }

            throw new ArgumentException(name);
        }
    }
}
