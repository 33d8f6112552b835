using System;
using System.Data;
using System.Xml;
using System.Collections;
using System.Data.Common;
using System.Globalization;
using com.daltedor.utils;
using System.Collections.Generic;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Represents a row returned from a Microsoft SharePoint Services List query.
    /// </summary>
    public abstract class SharePointDataReader : DbDataReader, ICollection, IEnumerable
    {
        /// <summary>
        /// Separator between parts of a raw value; calculated fields arrive as type, then this
        /// two-character mark, then the value.
        /// </summary>
        internal const string Separator = ";#";

        private readonly SharePointListSchemaTable _currentSchema;
        private bool _closed;
        private readonly int _rowCount;
        private readonly string[] _names;
        /// <summary>
        /// Maps a column name to its ordinal; if two schema rows share a name, the later ordinal
        /// replaces the earlier one.
        /// </summary>
        private readonly Hashtable _namesToOrdinals;

        /// <summary>
        /// Gets the value at the specified ordinal as raw text.
        /// </summary>
        /// <param name="ordinal">The ordinal to get the value for.</param>
        /// <returns>The value as a <see cref="String"/></returns>
        protected abstract string GetRawValue(int ordinal);

        /// <summary>
        /// rowCount drives HasRows and ICollection.Count only; the rows themselves are walked by
        /// the subclass.
        /// </summary>
        internal SharePointDataReader(SharePointListSchemaTable listSchema, int rowCount)
        {
            if (listSchema == null) throw new ArgumentNullException("listSchema");

            _rowCount = rowCount;
            _currentSchema = listSchema;


            _names = new string[_currentSchema.Rows.Count];
            _namesToOrdinals = new Hashtable(_currentSchema.Rows.Count);
            for (int i = 0; i < _names.Length; i++)
            {
                // Names are cached once here, so later changes to the schema table are not
                // reflected in GetName or GetOrdinal.
                _names[i] = (string)_currentSchema.Rows[i][_currentSchema.NameColumn];
                _namesToOrdinals[_names[i]] = i;
            }
        }

        /// <summary>
        /// Gets the next XML element within a node set.
        /// </summary>
        /// <param name="node">The node whose next sibling should be returned.</param>
        /// <returns>The next node.</returns>
        public static XmlNode GetNextElement(XmlNode node)
        {
            //look at siblings of node
            XmlNode returnNode = node.NextSibling;
            while (returnNode != null)
            {
                if (returnNode.NodeType == XmlNodeType.Element) break;
                returnNode = returnNode.NextSibling;
            }

            //if there are no siblings then move to the next child
            if (returnNode == null)
            {
                // When no later sibling element exists, the search falls back to the node's first
                // element child; this is how the first call steps from a container into its first
                // row.
                returnNode = node.FirstChild;
                while (returnNode != null)
                {
                    if (returnNode.NodeType == XmlNodeType.Element) break;
                    returnNode = returnNode.NextSibling;
                }
            }
            return returnNode;
        }

        /// <summary>
        /// Gets a XmlNode value, or if it does not exist returns a default value.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        protected static string GetXmlAttributeValue(XmlNode node, string attributeName, String defaultValue)
        {
            // Nodes such as text or the document have no attribute collection, so this returns the
            // default instead of throwing.
            if (node.Attributes == null) return defaultValue;
            XmlAttribute a = node.Attributes[attributeName];
            if (a == null)
                return defaultValue;
            return a.Value;
        }

        /// <summary>
        /// Splits a calculated value such as "float;#1.5" into type "float" and value "1.5", then
        /// converts to Double; "string" and unknown types return the text after the separator.
        /// </summary>
        private static object ConvertToCalculatedType(string itemValue)
        {
            // With no separator, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException; this call sits outside the try, so the exception
            // reaches the caller.
            string valueType = itemValue.Substring(0, itemValue.IndexOf(Separator, StringComparison.Ordinal));
            // The +2 skips the two characters of Separator.
            string value = itemValue.Substring(itemValue.IndexOf(Separator, StringComparison.Ordinal) + 2);
            Type calculatedtype=null;
            switch (valueType)
            {
                case "string": return value;
                case "float" : calculatedtype = typeof (Double); break;
                case "datetime": calculatedtype = typeof (DateTime); break;
                default :return value;
            }
            try
            {
                return ConvertToType(calculatedtype, value);
            } catch(Exception){return "#VALUE!";}
        }

        private static object ConvertToType(Type targetType, string value)
        {
            TypeCode code = Type.GetTypeCode(targetType);
            // Booleans are read as numbers, so "1" gives true and "0" gives false; text such as
            // "true" fails to parse.
            if (code == TypeCode.Boolean) return Convert.ToBoolean(CultureUtils.InvParseDouble(value));
            else if (code == TypeCode.Double) return CultureUtils.InvParseDouble(value, NumberStyles.Any);
            else if (targetType == typeof(Guid))
            {
                return new Guid(value);
            }
            // All other types use invariant-culture conversion, so dates and numbers do not depend
            // on the thread culture.
            return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public override void Close()
        {
            // Close only sets a flag; Reset clears it, so a closed reader can be reopened.
            _closed = true;
        }

        /// <summary>
        /// Gets the depth.
        /// </summary>
        public override int Depth
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the field count.
        /// </summary>
        public override int FieldCount
        {
            get
            {
                if (_closed) throw new InvalidOperationException("Invalid attempt to FieldCount when reader is closed.");

                return _currentSchema.Rows.Count;
            }
        }

        /// <summary>
        /// Gets the value of the specified column as a Boolean.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns></returns>
        public override bool GetBoolean(int ordinal)
        {
            object o = GetValue(ordinal);
            // Getters take null, the result of a missing value, as the type's default rather than
            // throwing; GetChars and GetValues differ.
            if (o == null) return false;
            if (!(o is Boolean)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            return (Boolean)o;
        }


        /// <summary>
        /// Gets the value of the specified column as a byte.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns></returns>
        public override byte GetByte(int ordinal)
        {
            object o = GetValue(ordinal);
            if (o == null) return (byte)0;
            if (!(o is byte)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            return (byte)o;
        }

        /// <summary>
        /// Reads a stream of bytes from the specified column, starting at location indicated by dataIndex, into the buffer, 
        /// starting at the location indicated by bufferIndex.
        /// </summary>
        /// <param name="ordinal">The index of the field to find.</param>
        /// <param name="dataOffset">The index within the field from which to begin the read operation.</param>
        /// <param name="buffer">The buffer into which to read the stream of bytes.</param>
        /// <param name="bufferOffset">The index for buffer to begin the read operation.</param>
        /// <param name="length">The maximum number of bytes to read.</param>
        /// <returns></returns>
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Gets the value of the specified column as a single character.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns></returns>
        public override char GetChar(int ordinal)
        {
            object o = GetValue(ordinal);
            if (o == null) return '\0';
            if (!(o is char)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            return (char)o;
        }

        /// <summary>
        /// Reads a stream of characters from the specified column, starting at location indicated by dataIndex, into the buffer, 
        /// starting at the location indicated by bufferIndex.
        /// </summary>
        /// <param name="ordinal">The index of the field to find.</param>
        /// <param name="dataOffset">The index within the field from which to begin the read operation.</param>
        /// <param name="buffer">The buffer into which to read the stream of bytes.</param>
        /// <param name="bufferOffset">The index for buffer to begin the read operation.</param>
        /// <param name="length">The maximum number of bytes to read.</param>
        /// <returns></returns>
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            object o = GetValue(ordinal);
            // A null value fails the is-check and then throws NullReferenceException when its type
            // is read.
            if (!(o is string)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            string str = (string)o;
            // Copies at most length characters from dataOffset, stopping at the end of the string,
            // and returns the count copied.
            int count = Math.Min(str.Length - (int)dataOffset, length);
            str.CopyTo((int)dataOffset, buffer, bufferOffset, count);
            return count;
        }

        /// <summary>
        /// Gets the name of the source data type.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns></returns>
        public override string GetDataTypeName(int ordinal)
        {
            if (ordinal < 0 || ordinal >= FieldCount)
                throw new ArgumentException("ordinal");

            return (string)_currentSchema.Rows[ordinal][_currentSchema.TypeColumn];
        }

        /// <summary>
        /// Gets the value of the specified column as a <see cref="DateTime"/> object.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns></returns>
        public override DateTime GetDateTime(int ordinal)
        {
            object o = GetValue(ordinal);
            if (o == null) return new DateTime();
            if (!(o is DateTime)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            return (DateTime)o;
        }

        /// <summary>
        /// Gets the value of the specified column as a <see cref="decimal"/> value.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns></returns>
        public override decimal GetDecimal(int ordinal)
        {
            object o = GetValue(ordinal);
            if (o == null) return new decimal();
            if (!(o is decimal)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            return (decimal)o;
        }

        /// <summary>
        /// Gets the value of the specified column as a <see cref="double"/> value.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns></returns>
        public override double GetDouble(int ordinal)
        {
            object o = GetValue(ordinal);
            if (o == null) return 0;
            if (!(o is double)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            return (double)o;
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }

        /// <summary>
        /// Gets the type of the field.
        /// </summary>
        /// <param name="ordinal">The ordinal.</param>
        /// <returns></returns>
        public override Type GetFieldType(int ordinal)
        {
            if (ordinal < 0 || ordinal >= FieldCount) throw new ArgumentException("ordinal");
            return (Type)_currentSchema.Rows[ordinal][_currentSchema.DataTypeColumn];
        }

        /// <summary>
        /// Gets the value of the specified column as a <see cref="float"/>.
        /// </summary>
        /// <param name="ordinal">The ordinal.</param>
        /// <returns></returns>
        public override float GetFloat(int ordinal)
        {
            object o = GetValue(ordinal);
            if (o == null) return 0;
            if (!(o is float)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            return (float)o;
        }

        /// <summary>
        /// Gets the value of the specified column as a <see cref="Guid"/>.
        /// </summary>
        /// <param name="ordinal">The ordinal.</param>
        /// <returns></returns>
        public override Guid GetGuid(int ordinal)
        {
            object o = GetValue(ordinal);
            if (o == null) return new Guid();
            if (!(o is Guid)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            return (Guid)o;
        }

        /// <summary>
        /// Gets the value of the specified column as a 16-bit signed integer.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns></returns>
        public override short GetInt16(int ordinal)
        {
            object o = GetValue(ordinal);
            if (o == null) return 0;
            if (!(o is short)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            return (short)o;
        }

        /// <summary>
        /// Gets the value of the specified column as a 32-bit signed integer.
        /// </summary>
        /// <param name="ordinal">The ordinal.</param>
        /// <returns></returns>
        public override int GetInt32(int ordinal)
        {
            object o = GetValue(ordinal);
            if (o == null) return 0;
            if (!(o is int)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            return (int)o;
        }

        /// <summary>
        /// Gets the value of the specified column as a 64-bit signed integer.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns></returns>
        public override long GetInt64(int ordinal)
        {
            object o = GetValue(ordinal);
            if (o == null) return 0;
            if (!(o is long)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            return (long)o;
        }

        /// <summary>
        /// Gets the name for the field to find.
        /// </summary>
        /// <param name="ordinal">The zero-based column ordinal.</param>
        /// <returns></returns>
        public override string GetName(int ordinal)
        {
            return _names[ordinal];
        }

        /// <summary>
        /// Return the index of the named field.
        /// </summary>
        /// <param name="name">The name of the field to find.</param>
        /// <returns>The index of the named field.</returns>
        public override int GetOrdinal(string name)
        {
            // An empty name is rejected like null, while an unknown name returns -1, which makes
            // the indexer throw IndexOutOfRangeException through GetValue.
            if (String.IsNullOrEmpty(name)) throw new ArgumentNullException("name cannot be null");

            object index = _namesToOrdinals[name];
            return index != null ? (int)index : -1;
        }

        /// <summary>
        /// Returns a <see cref="DataTable"/> that describes the column metadata of the <see cref="DbDataReader"/>.
        /// </summary>
        /// <returns></returns>
        public override DataTable GetSchemaTable()
        {
            // The schema table itself is returned, not a copy, so callers change the reader's own
            // metadata.
            return _currentSchema;
        }

        /// <summary>
        /// Gets the value of the specified column as a <see cref="string"/>.
        /// </summary>
        /// <param name="ordinal">The ordinal.</param>
        /// <returns></returns>
        public override string GetString(int ordinal)
        {
            object o = GetValue(ordinal);
            if (o == null) return string.Empty;
            if (!(o is String)) throw new InvalidCastException("Type is " + o.GetType().ToString());
            return (String)o;
        }

        /// <summary>
        /// Gets the value of the field.
        /// </summary>
        /// <param name="ordinal">The ordinal.</param>
        /// <returns></returns>
        public override object GetValue(int ordinal)
        {
            if (_closed) throw new InvalidOperationException("Invalid attempt to read data when reader is closed");
            // IsDBNull is called only after this check, so subclasses get an ordinal in range.
            if (ordinal < 0 || ordinal >= FieldCount) throw new IndexOutOfRangeException("ordinal was outside FieldCount");
            //zero-based representation of the column

            if (!IsDBNull(ordinal))
            {
                string s = GetRawValue(ordinal);
                string type = (string)_currentSchema.Rows[ordinal][_currentSchema.TypeColumn];

                //convert the code from XML into an appropriate CLR type
                if (String.Compare(type, "Calculated", StringComparison.Ordinal) == 0)
                    return ConvertToCalculatedType(s);
                else if(String.Compare(type,"AverageRating",StringComparison.Ordinal)==0||
                    String.Compare(type, "Rating_x0020__x0028_0_x002d_5_x0029_", StringComparison.Ordinal) == 0 ||
                    String.Compare(type, "Rating_x0020__x0028_0_x002d_5_x0", StringComparison.Ordinal) == 0)
                    return ConvertToType(typeof(Double), s);
                else
                {
                    //get the column as a CLR type via ADO.NET
                    Type targetType = (Type)_currentSchema.Rows[ordinal][_currentSchema.DataTypeColumn];

                    return ConvertToType(targetType, s);
                }
            }
            // Null, not DBNull.Value, marks a missing value; the typed getters depend on this.
            return null;
        }

        /// <summary>
        /// Gets values within collection
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        public override int GetValues(object[] values)
        {
            if (values == null) throw new ArgumentNullException("values cannot be null");

            for (var i = 0; i < values.Length && i < FieldCount; i++)
                values[i] = GetValue(i);

            // Returns how many entries were filled, the smaller of the array size and FieldCount.
            return values.Length < FieldCount ? values.Length : FieldCount;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has rows.
        /// </summary>
        public override bool HasRows
        {
            get { return _rowCount > 0; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is closed.
        /// </summary>
        public override bool IsClosed
        {
            get { return _closed; }
        }

        /// <summary>
        /// Advances the reader to the next result when reading the results of a batch of statements.
        /// </summary>
        /// <returns></returns>
        public override bool NextResult()
        {
            return false;
        }

        /// <summary>
        /// Gets the records affected.
        /// </summary>
        public override int RecordsAffected
        {
            // -1 follows the ADO.NET convention for a reader that changes no rows.
            get { return -1; }
        }

        /// <summary>
        /// Indexers the specified columnName.
        /// </summary>
        /// <param name="name">Name of the column.</param>
        /// <returns></returns>
        public override object this[string name]
        {

            get { return GetValue(GetOrdinal(name)); }
        }

        /// <summary>
        /// Indexers the specified value.
        /// </summary>
        /// <param name="ordinal">The value.</param>
        /// <returns></returns>
        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public virtual void Reset()
        {
            _closed = false;
        }


        #region ICollection Members
        void ICollection.CopyTo(Array array, int index)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        int ICollection.Count
        {
            // Count gives the reported ItemCount, not the number of rows Read can reach.
            get { return _rowCount; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }
        #endregion


    }
}
