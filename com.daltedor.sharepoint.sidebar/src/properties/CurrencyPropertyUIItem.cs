/*
 * Specializes number property editing for currency fields. Values are shown with the field's
 * locale identifier and decimal places and parsed back with the same locale identifier. The
 * display name comes from the formatter's currency method.
 */
using System;

using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using ikvm.extensions;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.properties
{
    public class CurrencyPropertyUIItem : NumberPropertyUIItem
    {
        private static Logger Log = Logger.getLogger((typeof(CurrencyPropertyUIItem)).FullName);

        public CurrencyPropertyUIItem(Field fieldInfo, ViewItemProperties owner) : base(fieldInfo, owner) { }

        protected internal override String getPropertyValueImpl(FieldValue value)
        {
            // Assumes the value is a NumberValue and the field definition a
            // CurrencyFieldDefinition; any other type throws an invalid cast.
            double dblValue = (double)((NumberValue)value).getValue();

            CurrencyFieldDefinition fd = (CurrencyFieldDefinition)_fieldDefinition;

            return Utils.formatCurrency(dblValue, fd.getLCID(), fd.getDecimalPlaces());
        }

        protected internal override double parseValue(String value)
        {
            return Utils.parseCurrency(value, ((CurrencyFieldDefinition)_fieldDefinition).getLCID());
        }

        public override String getDisplayName(ValueFormatter formatter) 
        {
		    return formatter.getCurrencyDisplayName(this);
	    }
    }
}
