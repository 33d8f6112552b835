/*
 * Exposes a SharePoint choice field as a string array: reads split the item's stored string into
 * entries, writes join them with Separator and hand the result to setNodeValue, and index writes
 * first map indices onto the definition's choices. SPContentValue reuses this for the item's
 * content type name and ID.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using com.daltedor.utils;
using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    /// <summary>
    /// Represents a value in a choice field in the SharePoint implementation
    /// </summary>
    internal class SPChoiceValue : SPValue, ChoiceValue
    {
        /// <summary>
        /// Matches an empty string or one made only of repeated ";#" pairs, which is read as no
        /// selection.
        /// </summary>
        static private readonly Regex _regex = new Regex( MiscExts.format( "^({0})*$", ";#" ));

        #region Construction

        public SPChoiceValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
		{
		}
        #endregion

        #region ChoiceValue Members

        public override object getNodeValue()
        {
            // Separators go only between entries, unlike the wrapped form setValue writes.
            return string.Join(Separator, (string[])this.getValue());
        }

        public virtual object[] getValue()
        {
            string intVal = _impl.getStringValue(_name);
            return parseInternal(intVal);
        }

        private static string[] parseInternal(string internalSharepointValue)
        {
            if (_regex.IsMatch(internalSharepointValue))
                return new string[] { };
            // RemoveEmptyEntries drops the blanks left by leading, trailing or doubled separators.
            return internalSharepointValue.Split(new string[] { Separator }, StringSplitOptions.RemoveEmptyEntries);
        }

        public virtual void setValue(object[] val)
        {
            string innerValue;
            // {"a","b"} becomes Separator a Separator b Separator; a single value is stored bare,
            // and no values become an empty string.
            if (val.Length > 1)
            {
                //have to set SharePoint delimeters
                StringBuilder sb = new StringBuilder(Separator);
                foreach (string s in val)
                    sb.AppendFormat("{0}{1}", s, Separator);
                innerValue = sb.ToString();
            }
            else
                innerValue = val.Length == 0 ? string.Empty : ((string)val[0]);

            this.setNodeValue(innerValue);
        }

        public virtual void setValueByIndex(int[] idx)
        {
            // A first index of -1 is refused only for fill-in fields; a null array then leaves the
            // value unchanged.
            if( ((ChoiceFieldDefinition)getDefinition()).getFillInChoice() && idx != null && 
                idx.Length > 0 && idx[0] == -1 )
                throw new InvalidOperationException( "setValueByIndex is not allowed on custom values" ); 
            if (idx == null)
                return;

            object[] choices = ((ChoiceFieldDefinition)getDefinition()).getChoices(true);
            object[] actual = new object[idx.Length];
            // An index outside getChoices(true) throws IndexOutOfRangeException.
            for (int i = 0; i < idx.Length; i++)
                actual[i] = choices[idx[i]];

            setValue(actual);
        }

        #endregion

        public override bool hasValue()
        {
            string[] val = ((string[])getValue());
            return val != null && val.Length > 0 && val[0].NotEmpty();
        }

        protected override int compareToInternal(object other)
        {
            if (!(other is SPChoiceValue))
                throw new ArgumentException("The value to compare must be of type " + this.GetType());

            // Entries are joined without separators, so {"ab","c"} and {"a","bc"} compare equal,
            // ignoring case.
            return System.String.Compare(String.Join(String.Empty, (string[])this.getValue()),
                String.Join(String.Empty, (string[])((SPChoiceValue)other).getValue()), 
                System.StringComparison.CurrentCultureIgnoreCase);
        }

        public override object[] getComparableValues()
        {
            return this.getValue();
        }
    }

    internal class SPContentValue : SPChoiceValue
    {
        public SPContentValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {
        }

        public override object[] getValue()
        {
            // Reports the item's content type name, not the stored field string.
            return new string[] { _impl.getContentTypeName() };
        }
        public override void setValue(object[] val)
        {
            // Uses val[0] only: it is stored as the node value, then looked up by name in the
            // item's library so that content type's ID is written to ContentTypeId.
            this.setNodeValue(val[0]);

            var ct = _impl.getVFLibrary().getContentType((string)val[0]);
            _impl.setValue("ContentTypeId", ct.getID());
        }
    }

}
