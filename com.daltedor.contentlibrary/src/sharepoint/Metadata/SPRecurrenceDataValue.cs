/*
 * Shows a calendar item's recurrence pattern. It reads the fixed "RecurrenceData" field and turns
 * it into a readable description for items without a master item. The value is read-only here.
 */
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    internal class SPRecurrenceDataValue : SPStringValue
    {
        public SPRecurrenceDataValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {
        }

        /// <summary>
        /// The fixed field name is used instead of _name. Null or empty text yields null, so
        /// hasValue relies on NotEmpty handling null.
        /// </summary>
        public override string getValue()
        {
            string strValue = _impl.getStringValue("RecurrenceData");
            if (string.IsNullOrEmpty(strValue)) return null;

            var calendarItem = _impl as CalendarItem;
            //for master items only
            if (calendarItem == null || calendarItem.getMasterItem() == null)
            {
                // Items that are not calendar items, or that have no master item, get the parsed
                // description. Instances of a recurring series return the raw stored text.
                var recurrentData = SPRecurrenceData.Parse(strValue);
                return recurrentData.getDescription();
            }
            return strValue;
        }

        public override void setValue(string val)
        {
            //do nothing
        }

        public override bool hasValue()
        {
            return getValue().NotEmpty();
        }
    }
}
