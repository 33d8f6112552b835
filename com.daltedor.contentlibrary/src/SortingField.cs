/*
 * Holds one sort criterion, a field name and a direction that defaults to ascending; two criteria
 * are equal when their names match ignoring case and their directions match.
 */
using com.daltedor.utils;
using System;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// Abstraction of a sorting criteria for views, queries, et.
    /// </summary>
    public class SortingField
    {
        public static readonly SortingField Id = new SortingField("ID");

        public const string PseudoPathFieldName = "---pseudopathfield---";

        /// <summary>
        /// Mutable and public; changing it on an instance used as a hash key changes its hash.
        /// </summary>
        public string fieldName;
        public bool ascending;

        public SortingField(string fieldName)
            : this(fieldName, true) { }

        public SortingField(string fieldName, bool ascending)
        {
            this.fieldName = fieldName;
            this.ascending = ascending;
        }

        public SortingField[] asArray()
        {
            return new SortingField[] { this };
        }

       

        public override int GetHashCode()
        {
            // Hashes only the name, ignoring case, so equal criteria always share a hash.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(fieldName);
        }

        public override bool Equals(object obj)
        {
            return (obj is SortingField) &&
                ascending == ((SortingField)obj).ascending &&
                CultureUtils.EqualsIgnoreCase(fieldName, ((SortingField)obj).fieldName);
        }
    }


}
