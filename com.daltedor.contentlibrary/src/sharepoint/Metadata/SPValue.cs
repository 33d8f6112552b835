/*
 * Base class for the field value objects of a metadata item. Each keeps its definition and the
 * item, and reads and writes its raw value through the item's getValue and setValue under the
 * definition's name. Subclasses decide what counts as empty and how set values compare, while
 * compareTo here places empty values first.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.contentlibrary.sharepoint.Utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    abstract class SPValue : VFFieldValue, Field
    {
        /// <summary>
        /// Joins the parts of a raw multi-part value, as in "7;#Ann".
        /// </summary>
        internal const string Separator = ";#";
        protected readonly VFMetadataItem _impl;
        protected readonly string _name; // for base getValue

        private readonly FieldDefinition _fieldDefinition;

        public abstract bool hasValue();
        public abstract object[] getComparableValues();
        protected abstract int compareToInternal(object other);

        protected SPValue(FieldDefinition definition, VFMetadataItem impl) {
            _impl = impl;
            _fieldDefinition = definition;
            // The name is copied once, so the definition must not be null, and the raw key read
            // stays the name given at construction.
            _name = definition.getName();
        }

        public virtual bool isDirty() {
            return _impl.isDirty(_fieldDefinition.getName());
        }


        #region FieldValue

        public FieldDefinition getDefinition()
        {
            return _fieldDefinition;
        }

        /// <summary>
        /// Throws ArgumentException for anything that is not a FieldValue. Two empty values are
        /// equal, and an empty value sorts before a set one, so empty against set gives -1.
        /// </summary>
        public int compareTo(object other)
        {
            if (!(other is FieldValue))
                throw new ArgumentException("The value to compare must be of type " + GetType());
            if (this.hasValue() && ((FieldValue)other).hasValue())
                return this.compareToInternal(other);
            else
                if (!this.hasValue() && !((FieldValue)other).hasValue())
                    return 0;
                else
                    return this.hasValue() ? 1 : -1;
        }

        public virtual object getNodeValue()
        {
            return _impl.getValue(_name);
        }


        public virtual object getQueryValue()
        {
            return getNodeValue();
        }

        /// <summary>
        /// The raw value as text; an empty string when there is none.
        /// </summary>
        public string getStringValue()
        {
            object value = getNodeValue();
            return value != null ? value.ToString() : string.Empty;
        }

        /// <summary>
        /// Writes go to the owning item; the value object keeps no copy of the value.
        /// </summary>
        protected void setNodeValue(object value)
        {
            _impl.setValue(_name, value);
        }

        public virtual void resolve()
        {            
        }

        #endregion

        #region Field
        //This methods addid because code in ContentNode contains a cast to "FieldValue"
        //So we need more smooth solution
        public FieldDefinition getDefintion() 
        {
            return this.getDefinition();
        }

        public FieldValue getValue() 
        {            
            return this;            
        }

        #endregion
    }
}
