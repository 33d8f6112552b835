/*
 * Wraps a lookup field's stored value, which the item holds as one string alternating ids and
 * display texts separated by Separator. getValueIds parses that string once, caching ids in _idx
 * and filling _vals with the display texts, so it must run before _vals is read; getValue relies
 * on this. When the field points at another library, display values come from that library
 * instead, filtered to the parsed ids. Writing goes the other way: setValue maps texts to choice
 * indexes, and setValueByIndex turns those into a server string and clears both caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using com.daltedor.utils;
using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    internal class SPLookupValue : SPValue, LookupValue
    {
        /// <summary>
        /// Cached parsed ids; null until getValueIds runs, and reset by setValue and
        /// setValueByIndex.
        /// </summary>
        private string[] _idx;
        /// <summary>
        /// Display texts parsed together with the ids, taken from the odd positions of the stored
        /// string.
        /// </summary>
        private readonly List<string> _vals = new List<string>();

        public SPLookupValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {
        }

        protected SPFieldInfoLookup FieldDefinition
        {
            get { return (SPFieldInfoLookup) getDefinition(); }
        }

        public override object getQueryValue()
        {
            // Multi fields ask for formatted strings and join them with Separator; single fields
            // return only the first value, e.g. {"Red"} gives "Red".
            var values = getValue(FieldDefinition.isMulti());
            if (values.isEmptyOrNull()) return null;

            return FieldDefinition.isMulti() ?
                values.join(Separator) : values[0];
        }

        public override object getNodeValue()
        {
            var ids = getValueIds();
            // The node value is the ids, not the display texts, joined with Separator; with no ids
            // the result is null.
            return ids != null && ids.Length > 0 ? ids.join(Separator) : null;
        }

        public override object[] getComparableValues()
        {
            return getValue();
        }

		/// <summary>
		/// Returns values and ids as parallel lists: a pair is kept only if its value is non-null
		/// with non-empty text, so ids[i] always belongs to returned item i.
		/// </summary>
		public static List<object> getInnerValues(bool asSttring, List<KeyValuePair<FieldValue,string>> values, 
			out List<string> ids) {

			var ret = new List<object>();
			ids = new List<string>();
			foreach (var keyValuePair in values)
			{
				var val = (VFFieldValue)keyValuePair.Key;
		        object v = null;
                // Formatted text is used only when asked for and available; otherwise, or when it
                // is null, the raw node value is used.
                if (asSttring && val.hasValue() && val is ValueWithFormat)
                    v = (( ValueWithFormat)val).getFormattedValue();
                if (v == null) v = val.getNodeValue();
                if (v != null && CultureUtils.NotEmpty(v.ToString()))
				{
					ret.Add(v);
					ids.Add(keyValuePair.Value);
				}
			}
			return ret;
		}

        private List<KeyValuePair<FieldValue, string>> getValueFromLookup()
        {
            var lib = FieldDefinition.getLibraryForLookup();
	        if (lib != null)
            {
                // The owning item's library does the lookup, keeping only entries whose id is
                // among this value's parsed ids.
                var refLibrary = (SPLibrary) _impl.getLibrary();
                return refLibrary.getLookupValues(
                    FieldDefinition.getLibraryForLookup(),
	                FieldDefinition.getFieldForLookup(), 
                    (val => Array.Exists(getValueIds(), innerval => innerval == val)));
            }

	        return null;
        }
        
		public object[] getValue()
        {
            return getValue(false);
        }

		protected virtual object[] getValue(bool asString)
		{
			// Called partly for its side effect: parsing fills _vals, which the fallback below
			// returns.
			var ids = getValueIds();
			var forLookup = getValueFromLookup();
		    if (forLookup != null)
            {
                List<string> ids1;
                return getInnerValues(asString,forLookup, out ids1).ToArray();
            }
		    return _vals.Count > 0 ? _vals.ToArray() : new string[0];
		}

        public virtual string[] getValueIds()
        {
            if (_idx != null) return _idx;

            // An alternate field supplies the ids from its own SPLookupValue on the same item; if
            // that field's value is not an SPLookupValue, the cast throws.
            var alternateField = FieldDefinition.getAlternateField();
            if (alternateField != null)
            {
                _idx = ((SPLookupValue) ((MetadataItem) _impl).getField(alternateField.getName(), true).getValue()).getValueIds();
                return _idx;
            }

            string val = getStringValue();
            var arr = val.Split(new[] {Separator}, StringSplitOptions.None);
            // Empty stored text returns no ids and leaves _idx null, so the text is parsed again
            // on the next call.
            if (arr.Length == 0 || string.IsNullOrEmpty(arr[0]))
                return new string[0];

            var ids = new List<string>();
            // Even positions are ids and odd positions are display texts: "3", Separator, "Alpha",
            // Separator, "7", Separator, "Beta" gives ids {3,7} and texts {Alpha,Beta}. Empty
            // texts are dropped, but ids are kept.
            for (int i = 0; i < arr.Length; i++)
            {
                if (i % 2 == 0)
                {
                    //id=lookupid;#display
                    ids.Add(arr[i]);
                }
                else
                    if(CultureUtils.NotEmpty(arr[i]))_vals.Add(arr[i]);
            }
            _idx = ids.ToArray();

            return _idx;
        }
        

        private string getStringValue()
        {
            return _impl.getStringValue(_name);
        }

        protected override int compareToInternal(object other)
        {
            if(!(other is SPLookupValue))throw new ArgumentException("The value to compare must be of type " + GetType());
            if (FieldDefinition.getValuesType() != ((SPLookupValue)other).FieldDefinition.getValuesType()) throw new ArgumentException("The value to compare must be of type " + GetType());

            object[] val = getValue();
            // SingleString values compare ignoring case in the current culture; other value types
            // use IComparable.
            if (FieldDefinition.getValuesType() == FieldTypeEnum.SingleString)
                return compareStringArray(val,((SPLookupValue)other).getValue());

            return compareIComparablesArray(val, ((SPLookupValue) other).getValue());
        }

        /// <summary>
        /// Compares element by element; when one array is a prefix of the other, the longer one is
        /// greater, e.g. {1,2} against {1} gives 1. A null element sorts before a non-null one.
        /// </summary>
        private int compareIComparablesArray(object[] arr1, object[] arr2)
        {
            for (int i = 0; i < arr1.Length; i++)
            {
                if (arr2.Length <= i) return 1;
                if (arr1[i] == null && arr2[i] == null) continue;
                if (arr1[i] == null) return -1;
                if (arr2[i] == null) return 1;

                int result = ((IComparable) arr1[i]).CompareTo(arr2[i]);
                if (result != 0)
                    return result;
            }

            if (arr2.Length > arr1.Length) return -1;

            return 0;
        }

        private int compareStringArray(object[] arr1, object[] arr2)
        {
            for (int i = 0; i < arr1.Length; i++)
            {
                if (arr2.Length <= i) return 1;
                int result = string.Compare((string) arr1[i], (string) arr2[i],StringComparison.CurrentCultureIgnoreCase);
                if (result != 0)
                    return result;
            }
            if (arr2.Length > arr1.Length) return -1;

            return 0;
        }

        public class ToStringCompare : IComparer<object>
        {
            private readonly IComparer<string> _comparer;

            public ToStringCompare(IComparer<string> comparer)
            {
                _comparer = comparer;
            }

            /// <summary>
            /// Null sorts first. Otherwise text is compared: when x is a string, y is turned into
            /// one with ToString; when x is not a string, y is cast and must be a string.
            /// </summary>
            public int Compare(object x, object y)
            {
                if (x == null) return y == null ? 0 : -1;
                if (y == null) return 1;

                if (x is string) return _comparer.Compare((string) x, y.ToString());

                return _comparer.Compare(x.ToString(), (string) y);
            }
        }

        public virtual void setValue(object[] val)
        {
            _idx = null;
            val = val ?? new string[0];
            var idx = new int[val.Length];
            var cnt = 0;

            foreach (string item in val)
            {
                // A lone empty item clears the value: for val {""} the index list becomes empty
                // and the server value is an empty string.
                if (string.IsNullOrEmpty(item) && idx.Length == 1)
                {
                    idx = new int[0];
                    break;
                }

                // Finds the item's position in getChoices(true), matching ignoring case; an
                // unknown text throws before anything is changed.
                int i = FieldDefinition.getChoices(true).IndexOf(item, new ToStringCompare(StringComparer.CurrentCultureIgnoreCase));
                if (i == -1) throw new InvalidOperationException("SPLookupValue.setValue failed for value: "+item);
                idx[cnt++] = i;
            }
            setValueByIndex(idx);
        }
      
        public virtual void setValueByIndex(int[] idx)
        {
            _idx = null;
            _vals.Clear();
            // Clearing both caches makes the next getValueIds parse the stored value again.
            setNodeValue(BuildServerValue(idx));
        }

        public string BuildServerValue(int[] idx)
        {
            if (idx == null || idx.Length == 0)
                return string.Empty;

            var sb = new StringBuilder();
            AppendServerValue(sb, idx[0]);
            for (int i = 1; i < idx.Length; i++)
            {
                sb.Append(Separator);
                AppendServerValue(sb, idx[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Indexes map to entries through GetFileSelected, and an empty entry is skipped. For multi
        /// fields each entry also gets a trailing Separator, so {2,5} yields entry2, Separator,
        /// Separator, entry5, Separator.
        /// </summary>
        private void AppendServerValue(StringBuilder stringBuilder, int idx)
        {
            string item = FieldDefinition.GetFileSelected(idx);
            if (string.IsNullOrEmpty(item)) return;

            if (FieldDefinition.isMulti())
                stringBuilder.AppendFormat("{0}{1}", item, Separator);
            else
                stringBuilder.AppendFormat("{0}", item);
        }

        public override bool hasValue()
        {
            return getValue().notEmpty();
        }
    }
}
