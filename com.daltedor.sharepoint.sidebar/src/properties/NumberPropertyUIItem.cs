/*
 * Edits a numeric field as text in the sidebar. Reading goes from getPropertyValue through
 * getPropertyValueImpl, which formats the stored NumberValue with the definition's decimal places
 * and percentage flag. Writing goes from setValue through parseValue to setValueInternally, and
 * each step casts the field's value to NumberValue. Empty input clears the field. Unparsable input
 * throws NumberFormatException with a sample of the expected format, and the stored value is left
 * as it was.
 */
using System;
using com.daltedor.common;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.utils;
using ikvm.@internal;
using java.util.logging;
using org.eclipse.swt.widgets;
namespace com.daltedor.sharepoint.sidebar.properties
{
    /// <summary>
    /// Edits a numeric field as text. Display and parsing both follow the definition's decimal
    /// places and percentage flag.
    /// </summary>
    public class NumberPropertyUIItem : StringPropertyUIItem
    {
        private static readonly Logger Log;

        /// <summary>
        /// The cast throws if the field's definition is not a NumberFieldDefinition, so every
        /// caller of this accessor depends on the item being built for a number field.
        /// </summary>
        protected internal virtual NumberFieldDefinition getDefinition()
        {
            return (NumberFieldDefinition)this._fieldDefinition;
        }

        protected internal virtual string getPropertyValueImpl(FieldValue value)
        {
            // A FieldValue that is not a NumberValue makes this cast throw, and getPropertyValue
            // catches that and shows empty text.
            double value2 = (double)((NumberValue)value).getValue();
            return Utils.format(value2, this.getDefinition().getDecimalPlaces(), this.getDefinition().getShowPercentage());
        }

        protected internal virtual double parseValue(string value)
        {
            // In percentage mode the typed text is the value times 100. A typed 12.5 is stored as
            // 0.125, and display formatting reverses this.
            if (this.getDefinition().getShowPercentage())
            {
                return Utils.parseDouble(Utils.removePercentSymbol(value)) / 100d;
            }
            return Utils.parseDouble(value);
        }

        protected internal virtual void setValueInternally(double value)
        {
            ((NumberValue)this._fieldInfo.getValue()).setValue(value);
        }

        static NumberPropertyUIItem()
        {
            // The logger is named after this class and is shared by all instances.
            Log = Logger.getLogger(ClassLiteral<NumberPropertyUIItem>.Value.getName());
        }

        public NumberPropertyUIItem(Field fieldInfo, ViewItemProperties owner) : base(fieldInfo, owner)
        {
        }

        /// <summary>
        /// Removes redundant fractional zeros while keeping any non-digit suffix. With "." as
        /// separator, "12.500 %" first moves " %" into trailing, then cuts "12.500" to "12.5" and
        /// returns "12.5 %", while "3.00" drops both zeros and the bare separator to give "3".
        /// </summary>
        private static string trimZeros(string number, string currensyDecimalSeparator)
        {
            if (JTextUtil.IsNullOrEmpty(number))
            {
                return number;
            }
            // Without a decimal separator every trailing zero is significant, so "100" comes back
            // unchanged.
            if (number.IndexOf(currensyDecimalSeparator, StringComparison.Ordinal) == -1)
            {
                return number;
            }
            string trailing = "";
            while (JTextUtil.notEmpty(number) && !number.EndsWith(currensyDecimalSeparator, StringComparison.Ordinal))
            {
                char last = number[number.Length - 1];
                if (last >= 48 && last <= 57)
                {
                    break;
                }
                trailing = last + trailing;
                number = number.Substring(0, number.Length - 1);
            }
            if (number[number.Length - 1] != '0')
            {
                return number + trailing;
            }
            int i;
            // The scan stops at the first non-zero character, which at the latest is the separator
            // itself, since the text contains it and the part after it holds only zeros at this
            // point.
            for (i = number.Length - 1; number[i] == '0'; i--)
            {
            }
            number = number.Substring(0, i + 1);
            if (number.EndsWith(currensyDecimalSeparator, StringComparison.Ordinal))
            {
                number = number.Substring(0, number.Length - currensyDecimalSeparator.Length);
            }
            return number + trailing;
        }

        /// <summary>
        /// An unset value shows as empty text. A formatting failure is logged and also shows as
        /// empty, so the sidebar still renders.
        /// </summary>
        public sealed override object getPropertyValue()
        {
            FieldValue value = this._fieldInfo.getValue();
            if (!value.hasValue())
            {
                return "";
            }
            try
            {
                return this.getPropertyValueImpl(value);
            }
            catch (Exception ex)
            {
                NumberPropertyUIItem.Log.log(Level.SEVERE, "", ex);
                return "";
            }
        }

        public sealed override void setValue(object value)
        {
            // Null or empty input clears the field rather than storing zero.
            if (value == null || JTextUtil.IsNullOrEmpty(value.ToString()))
            {
                ((NumberValue)this._fieldInfo.getValue()).clearValue();
                return;
            }
            double number = 0d;
            try
            {
                number = this.parseValue(value.ToString());
            }
            catch (Exception)
            {
                // The message embeds 123456789 formatted with this field's decimal places and
                // percentage setting, so the user sees the format the field expects.
                string message = JTextUtil.format(PropertyMessages.NumberNotDouble, new object[]
                {
                    Utils.format(123456789d, this.getDefinition().getDecimalPlaces(), this.getDefinition().getShowPercentage())
                });
                // A Java NumberFormatException is thrown rather than a .NET one, so callers must
                // catch it on that type.
                throw new java.lang.NumberFormatException(message);
            }
            // Reached only after a successful parse, so a rejected entry leaves the stored value
            // unchanged.
            this.setValueInternally(number);
        }

        public override string getDisplayName(ValueFormatter formatter)
        {
            // The formatter picks the number-specific rendering by being handed this item.
            return formatter.getNumberDisplayName(this);
        }
    }
}
