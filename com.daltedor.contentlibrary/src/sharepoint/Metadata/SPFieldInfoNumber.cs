/*
 * A numeric field definition with optional minimum and maximum bounds, a percentage flag, a number
 * of decimal places and an integer flag, all read once in the constructor. On percentage fields
 * the stored bounds are multiplied by 100 so they compare against the displayed percentage. The
 * nested MinMaxValueValidator, added in the constructor, parses input with the NumberFormatInfo
 * from getFormatInfo, which subclasses may override, and checks it against the bounds. Its
 * getErrorMessage picks a message from what isValid recorded and from which bounds are set.
 */
using System;
using System.Data;
using System.Globalization;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using com.daltedor.utils.validation;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
internal class SPFieldInfoNumber : SPFieldDefinition, NumberFieldDefinition
{
    private readonly bool _isMinSet;
    private readonly bool _isMaxSet;
    private readonly bool _isInteger;

    private readonly double _min;
    private readonly double _max;
    private readonly bool _showPercentage;
    private readonly int _places;

    public SPFieldInfoNumber(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType) : base(tbl, row, library, contentType)
    {
        _showPercentage = GetBooleanValue(row, tbl.PercentageColumn, false);
        // A null column leaves the bound unset; getMin and getMax then throw instead of returning
        // 0.
        if (!row.IsNull(tbl.MinColumn))
        {
            _isMinSet = true;
            _min = (double)row[tbl.MinColumn];
            // Example: a stored minimum of 0.25 on a percentage field becomes 25.
            if (_showPercentage)
                _min *= 100;
        }
        else
            _isMinSet = false;

        if (!row.IsNull(tbl.MaxColumn))
        {
            _isMaxSet = true;
            _max = (double)row[tbl.MaxColumn];
            if (_showPercentage)
                _max *= 100;
        }
        else
            _isMaxSet = false;

        _validator.Add(new MinMaxValueValidator(this));

        // -1 is passed as the fallback for when the decimals column gives no value.
        _places = GetIntValue(row, tbl.DecimalsColumn, -1);
        _isInteger = FieldInfoTypesFactory.IsIntegerField(tbl, row);
    }

    /// <summary>
    /// The default is parsed with the invariant culture as an int or a double. Example: "3.5" on an
    /// integer field fails to convert and yields null, and so does any other unparsable text.
    /// </summary>
    public override object getDefaultValue()
    {
        string val = base.getDefaultValue() as string;
        if (val == null)
            return null;
        try
        {
            return Convert.ChangeType(val, _isInteger ? typeof(int) : typeof(double), CultureInfo.InvariantCulture);
        }
        catch
        {
            return null;
        }
    }

    internal override bool useDotJsonValue()
    {
        return !_isInteger;
    }

    internal override object getJsonValue(System.Collections.Generic.IDictionary<string, object> json, object value)
    {
        // Strings are parsed with the invariant culture; any other value is returned unchanged.
        return value is string ? CultureUtils.InvParseDouble((string)value) : value;
    }

    protected virtual NumberFormatInfo getFormatInfo()
    {
        return CultureInfo.CurrentCulture.NumberFormat;
    }

    public bool isMinSet()
    {
        return _isMinSet;
    }

    public bool isMaxSet()
    {
        return _isMaxSet;
    }

    /// <summary>
    /// Callers must check isMinSet first, or an ApplicationException is thrown; getMax follows the
    /// same rule with isMaxSet.
    /// </summary>
    public double getMin()
    {
        if (_isMinSet)
            return _min;
        throw new ApplicationException(Properties.ErrorMessages.MinIsNotSet);
    }

    public double getMax()
    {
        if (_isMaxSet)
            return _max;
        throw new ApplicationException(Properties.ErrorMessages.MaxIsNotSet);
    }

    public bool getShowPercentage()
    {
        return _showPercentage;
    }


    public int getDecimalPlaces()
    {
        return _places;
    }

    internal class MinMaxValueValidator : IValidator
    {
        private readonly SPFieldInfoNumber _fieldInfoNumber;
        private string message;
        public MinMaxValueValidator(SPFieldInfoNumber fieldInfoNumber)
        {
            _fieldInfoNumber = fieldInfoNumber;
        }

        /// <summary>
        /// Null or empty text counts as valid, and on percentage fields the percent symbol is
        /// removed before parsing. Both bounds are inclusive. Example: min 10 and max 20 accept 10
        /// and 20 but reject 9.5 and 20.1.
        /// </summary>
        public bool isValid(object value, IAskUser askUser, IProperties context)
        {
            // Cleared on each call so a parse message from an earlier call is not reported for a
            // bounds failure.
            message = string.Empty;
            if (value == null)
                return true;
            if (string.IsNullOrEmpty(value.ToString()))
                return true;
            double dvalue = 0d;
            bool parse = true;
            try {
                string val = value.ToString();
                if(_fieldInfoNumber.getShowPercentage())
                    val = com.daltedor.utils.Utils.removePercentSymbol(val);
                parse = double.TryParse(val, NumberStyles.Any, _fieldInfoNumber.getFormatInfo(), out dvalue);
            } catch {}
            if (!parse)
            {
                message = string.Format(Properties.ErrorMessages.NumberNotDouble, 123456789d);
                return false;
            }

            // Bounds failures leave message empty, so getErrorMessage builds the text from the
            // bounds instead.
            if (_fieldInfoNumber.isMinSet() && _fieldInfoNumber.getMin() > dvalue)
                return false;

            if (_fieldInfoNumber.isMaxSet() && _fieldInfoNumber.getMax() < dvalue)
                return false;

            return true;
        }

        /// <summary>
        /// Checks in order: the parse message, then both bounds, then max only, then min only.
        /// Returns null when no bound is set.
        /// </summary>
        public string getErrorMessage()
        {
            if (CultureUtils.NotEmpty(message))
            {
                return message;
            }

            if (_fieldInfoNumber.isMaxSet())
                return _fieldInfoNumber.isMinSet() ? 
                    string.Format(Properties.ErrorMessages.NumberMinMaxValueExceeded,
                                  _fieldInfoNumber.getMin(), _fieldInfoNumber.getMax())
                    : string.Format(Properties.ErrorMessages.NumberMaximalValueExceeded,
                                  _fieldInfoNumber.getMax());
            if (_fieldInfoNumber.isMinSet())
                return string.Format(
                    Properties.ErrorMessages.NumberMinimalValueExceeded,
                    _fieldInfoNumber.getMin());
            return null;
        }
    }
}

}
