/*
 * Wraps a SharePoint string field: the value is read from the item by field name and written
 * through setNodeValue, and comparisons are case-insensitive text except for the ID field, which
 * compares numerically.
 */
using System;
using com.daltedor.utils;
using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    /// <summary>
    /// Represents a value in a string field in the SharePoint implementation
    /// </summary>
	internal class SPStringValue : SPValue, StringValue
	{
        #region Construction

		public SPStringValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl )
		{
		}
        #endregion

        #region StringValue Members

        public virtual string getValue()
        {
            return _impl.getStringValue(_name);
        }

        public virtual void setValue(string val)
        {
            setNodeValue(val);
        }

        #endregion

        public override bool hasValue()
        {
            return getValue().NotEmpty();
        }

        protected override int compareToInternal(object other)
        {
            // Any StringValue is accepted, not only this class.
            if( !(other is StringValue ))
                throw new ArgumentException("The value to compare must be of type " + this.GetType());

            // For a field named ID, when both values parse as integers, "9" sorts before "10"; if
            // either fails, the text compare below puts "10" first.
            if ("ID".EqualsIgnoreCase(this.getDefinition().getName()))
            {
                int thisid;
                int otherid = -1;
                if (this.getValue().InvTryParse(out thisid) &&
                    ((StringValue)other).getValue().InvTryParse(out otherid))
                    return thisid.CompareTo(otherid);
            }
            return System.String.Compare(this.getValue(), ((StringValue)other).getValue(), System.StringComparison.CurrentCultureIgnoreCase );
        }

        public override object[] getComparableValues()
        {
            // Returns the single string as a one-element array.
            return new string[] { getValue() };
        }
	}
}
