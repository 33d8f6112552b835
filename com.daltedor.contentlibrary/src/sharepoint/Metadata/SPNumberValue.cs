/*
 * Exposes a numeric field as a double. Reading and formatting use the invariant culture, so
 * results do not depend on the machine locale.
 */
using System;
using System.Globalization;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    internal class SPNumberValue : SPValue, NumberValue, ValueWithFormat
    {
        public SPNumberValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {
        }

        public double getValue()
        {
            // Culture-invariant conversion means a string node such as "1.5" always reads as 1.5,
            // even where the comma is the decimal mark.
            return Convert.ToDouble(getNodeValue(), CultureInfo.InvariantCulture);
        }

        public String getFormattedValue()
        {
            // Formats with a period as the decimal mark; for example, 1234.5 becomes "1234.5".
            return getValue().ToString(CultureInfo.InvariantCulture);
        }

        public void setValue(double val)
        {
            setNodeValue(val);
        }
        public void clearValue()
        {
            setNodeValue(null);
        }

        public override bool hasValue()
        {
            // Checks the raw value only, so any non-null value counts as present.
            Object val = _impl.getValue(_name);
            return val != null;
        }

        protected override int compareToInternal(object other)
        {
            if (!(other is NumberValue))
                throw new ArgumentException("The value to compare must be of type " + GetType());
            return getValue().CompareTo(((NumberValue)other).getValue());
        }

        public override object[] getComparableValues()
        {
            return new object[] { getValue() };
        }
    }
}
