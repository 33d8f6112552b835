using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    /*
     * This class represent a special kind of Taxonomy field, which
     * is added by the custom taxonomy field support feature of the product.
     * 
     * It cannot be distinguished from a Taxonomy (Term Store) field
     * by its XML definition, since it is custom (or technically speaking - Lookup multi) value
     * that has a HiddenField where we add term ids custom information such as `Keywords`.
     */
    class SPCustomTaxonomyValue : SPTaxonomyValue, CustomTaxonomyValue
    {
        private volatile ICustomTerm[] _values;

        public SPCustomTaxonomyValue(FieldDefinition definition, VFMetadataItem impl) : base(definition, impl) { }

        public override ITerm[] getValue()
        {
            return getCustomValue();
        }

        public ICustomTerm[] getCustomValue()
        {
            // The field is read once so a concurrent write between the check and the return cannot
            // yield null.
            ICustomTerm[] vals = _values;
            if (vals == null)
            {
                // Concurrent first reads may each compute; the last assignment wins.
                vals = _values = computeValues();
            }
            return vals;
        }

        private ICustomTerm[] computeValues()
        {
            // Parse the term values, and extract the term ids
            var hiddenVal = this.getStringValue();
            // Parse the pseudo value, for term 'pseudonyms' (with only 2 segments: Pseudonym -1;# TermName)
            string[] pseudos = (_impl.getStringValue(_name) ?? string.Empty).Split(new[] { Separator }, StringSplitOptions.None);

            // Used for fallback on the value field, in order to find the TermSet /best/ matching terms by label
            var ts = this.FieldDefinition.getTermSet();
            // In case we have lost our 'hidden value'
            if (string.IsNullOrEmpty(hiddenVal))
            {
                // Try to parse it from the 2nd segment (the pseudo)
                ITerm[] m = pseudos.Length == 2 && CultureUtils.NotEmpty(pseudos[1])
                    ? ts.getTermsByLabel(pseudos[1], MatchOptions.ExactMatch, int.MaxValue)
                    : null;
                // No terms, or more than 1 => we're not sure enough
                return (Coll.notEmpty(m) && m.Length == 1)
                    ? new ICustomTerm[] { (ICustomTerm)m[0] }
                    : new ICustomTerm[0];
            }
            else
            {
                string[] terms = hiddenVal.Split(';');
                List<ICustomTerm> list = new List<ICustomTerm>();

                for (int j = 0; j < terms.Length; j++)
                {
                    // Each entry is "label|id". Extra parts are ignored, and entries without an id
                    // are dropped.
                    string[] vals = terms[j].Split('|');
                    // Skip field if it doesn't have an id
                    if (vals.Length < 2) continue;
                    try
                    {
                        // Parse or lookup (fallback)
                        ICustomTerm t = ts.getTerm(vals[1]) as ICustomTerm;

                        // Attempt to find the matching pseudo, or fallback on the first element
                        string pseudo = null;
                        // Pseudo segments alternate id and label, so term j's label is at index
                        // 2j+1. For example, [-1, A, -1, B] gives B for j = 1. This only lines up
                        // if the hidden entries and the pseudo pairs are in the same order.
                        if (pseudos.Length > j * 2 + 1) pseudo = pseudos[j * 2 + 1];
                        // Null only when the pseudo list is too short. An empty label segment is
                        // kept as is.
                        if (pseudo == null) pseudo = vals[0];

                        // Pull out the "term id" part
                        list.Add(t ?? new SPCustomTerm(SPTermSet.toGuid(vals[1]), pseudo));
                    }
                    catch (Exception e)
                    {
                        // We always fallback on label matching
                        Logger.Debug(e, "Failed to parse '{0}|{1}' for terms. Using fallback", vals[0], vals[1]);
                        ITerm[] m = ts.getTermsByLabel(vals[0], MatchOptions.ExactMatch, int.MaxValue);
                        // Only a single exact label match is accepted, so the result may hold
                        // fewer terms than there are hidden entries.
                        if (m != null && m.Length == 1) list.Add((ICustomTerm)m[0]);
                    }
                }
                // Never null, so the cache in getCustomValue stays filled once computed.
                return list.ToArray();
            }
        }
        public override void setValue(ITerm[] val)
        {
            // Set the actual values
            _values = val as ICustomTerm[];
            // Build the value to update the server
            string newSpVal = BuildUpdateServerValue(val, false);

            // Prevent updating to an empty value when terms were given
            if (val != null && val.Length > 0 && string.IsNullOrEmpty(newSpVal)) return;
            _impl.setValue(ContentFieldName, newSpVal);

            // 'As is' from the original term value
            // We should not attempt to build this value by ourselves
            string pseudoVal = _impl.getLibrary().getString("library.settings.CustomTaxonomyPseudoValue");
            // The format is used only when no pseudo value setting exists.
            string fieldFormat = _impl.getLibrary().getString("library.settings.CustomTaxonomyPseudoFormat");
            // We found the ""pseudo value"", use it
            setNodeValue(pseudoVal ?? BuildPseudoLookupValue(val, fieldFormat));
        }

        protected static string BuildPseudoLookupValue(ITerm[] terms, string format)
        {
            // Null or no terms gives an empty string.
            if (terms == null || terms.Length == 0) return string.Empty;

            //  [Opaque FieldName] = [TermName];#
            //  [Opaque MultiFieldName] = [FieldName1];#[FieldName2];#...[FieldNameN];#

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < terms.Length; i++)
            {
                if (i > 0) sb.Append(Separator);
                // Placeholders: {0} label, {1} term id, {2} Separator. The default "-1{2}{0}"
                // omits the id. Terms A and B give -1,A,-1,B joined by Separator, which matches
                // the pairs read in computeValues.
                sb.AppendFormat(format ?? "-1{2}{0}", terms[i].getLabel(), terms[i].getTermId(), Separator);
            }
            return sb.ToString();
        }
    }
}
