/*
 * Adapts a date/time metadata field to a text-based property editor. It reads the field's value
 * and formats it as text, parses edited text back into the field, and clears the field on blank
 * input. The date-only flag from the field's definition drives both formatting and parsing, so
 * values round-trip in the same mode.
 */
using System;
using java.util.logging;

using metadata = com.daltedor.contentlibrary.metadata;

namespace com.daltedor.sharepoint.sidebar.properties
{
    public class DateTimePropertyUIItem : BasePropertyUIItem
    {
        private static readonly Logger Log = Logger.getLogger(typeof(DateTimePropertyUIItem).FullName);

        protected internal override FieldPropertyDescriptor createPropertyDescriptor()
        {
            return new DateTimePropertyDescriptor(this, this.isDateOnly());
        }

        public override object getPropertyValue()
        {
            metadata.DateTimeValue value = (metadata.DateTimeValue)this._fieldInfo.getValue();
            // An unset field shows as an empty string rather than being formatted.
            if (!((metadata.FieldValue)value).hasValue())
            {
                return "";
            }
            return DateTimeConverter.formatDate(value.getValue(), this.isDateOnly());
        }

        public override void setValue(object value)
        {
            // Blank or whitespace-only text clears the field instead of being parsed.
            if (IsNullValue(value))
            {
                ((metadata.DateTimeValue)this._fieldInfo.getValue()).clearValue();
            }
            else
            {
                // Non-blank input must be a string, or the cast throws.
                object date = DateTimeConverter.parseDate((string)value, isDateOnly());
                ((metadata.DateTimeValue)this._fieldInfo.getValue()).setValue(date);
            }
        }

        public DateTimePropertyUIItem(metadata.Field fieldInfo, ViewItemProperties owner)
            : base(fieldInfo, owner)
        {

        }

        private bool isDateOnly()
        {
            // Assumes the field's definition is a date/time definition; any other type makes this
            // cast throw.
            return ((metadata.DateTimeFieldDefinition)this._fieldInfo.getDefinition()).isDateOnly();
        }

        private bool IsNullValue(object value)
        {
            return value == null || ((string)value).Trim().Equals("");
        }

        public override string getDisplayName(ValueFormatter formatter)
        {
            return formatter.getDateAndTimeDisplayName(this);
        }
    }
}
