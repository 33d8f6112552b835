/*
 * Holds a managed-metadata field value as terms stored in one string of "label|id" entries joined
 * by ';'. getValue parses that string into lightweight terms, and BuildUpdateServerValue turns
 * terms back into the same form, dropping terms not available for tagging. setValue keeps terms
 * that carry an id, creates id-less ones through the field definition, and writes the result to
 * the definition's text field. Reads use that text field, except in a file-system library, where
 * the field's own name is used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.fileSystem;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
	internal class SPTaxonomyValue : SPValue,TaxonomyValue
	{
		public SPTaxonomyValue(FieldDefinition definition, VFMetadataItem impl)
			: base(definition, impl)
		{
			// Read once at construction; it decides whether path or label is the display part in
			// getNodeValue, comparisons and query values.
			_isPathRendered = ((TaxonomyFieldDefinition)getDefinition()).isPathRendered();
		}

		private bool _isPathRendered;

		public override bool hasValue()
		{
			return getValue().Length > 0;
		}

		public override object getNodeValue()
		{
			return BuildUpdateServerValue(getValue(), _isPathRendered);
		}

		protected override int compareToInternal(object other)
		{
			SPTaxonomyValue otherTaxonomy = other as SPTaxonomyValue;
			if (otherTaxonomy == null)
				throw new ArgumentException("The value to compare must be of type " + this.GetType());

			ITerm[] thisTerms = getValue();
			ITerm[] otherTerms = otherTaxonomy.getValue();

			String thisValue = BuildUpdateServerValue(thisTerms, _isPathRendered);
			String otherValue = BuildUpdateServerValue(otherTerms, _isPathRendered);

			// Both sides are serialized with this instance's path setting, so the two values
			// compare by their rendered strings, not by term ids alone.
			return String.Compare(thisValue, otherValue);
		}

		public override object[] getComparableValues()
		{
			ITerm[] terms = getValue();
			if (terms.isEmptyOrNull() || _impl.getLibrary() is FsLibrary)
				return terms;

			// The raw field must hold twice as many parts as there are terms, and the even-indexed
			// parts are read as lookup ids; for example, two terms need four parts and use parts 0
			// and 2. A count mismatch or an empty id falls back to the plain terms.
			string[] ids = _impl.getStringValue(_name).Split(new string[] { Separator }, StringSplitOptions.None);
			if (ids.Length != terms.Length * 2)
				return terms;

			object[] result = new object[terms.Length];
			for (int i = 0; i < terms.Length; i++)
			{
				if (String.IsNullOrEmpty(ids[i*2]))
					return terms;
				result[i] = new TermAndLookupId
				{
					Term = terms[i],
					LookupId = CultureUtils.InvParseInt(ids[i*2])
				};
			}
			return result;
		}

		protected SPFieldInfoTaxonomy FieldDefinition
		{
			get
			{
				return (SPFieldInfoTaxonomy) getDefinition();
			}
		}

		protected String ContentFieldName
		{
			get
			{
				return FieldDefinition.getTextFieldName();
			}
		}

		public override object getQueryValue()
		{
			List<string> terms = new List<string>();
			foreach (ITerm term in getValue())
				terms.Add(_isPathRendered ? term.getPath() : term.getLabel());
           
            // Unlike the server value, this joins only the display text, with Separator and no
            // ids.
            return (terms.ToArray().join(Separator));
		}

		protected static string BuildUpdateServerValue(ITerm[] terms, bool usePathAsDisplay)
		{
			return BuildUpdateServerValue(FilterUnavailableTerms(terms), (term) => (usePathAsDisplay ? term.getPath() : term.getLabel()) + "|" + term.getTermId());
		}

		private static string BuildUpdateServerValue<T>(T[] terms, Functor<T, String> formatter)
		{
			if (terms == null || terms.Length == 0)
				return String.Empty;
			StringBuilder result = new StringBuilder();
			result.Append(formatter.Invoke(terms[0]));
			for (int i = 1; i < terms.Length; i++)
				result.Append(";").Append(formatter.Invoke(terms[i]));
			return result.ToString();
		}

		private static ITerm[] FilterUnavailableTerms(ITerm[] terms)
		{
		    return terms == null ? null : Array.FindAll(terms, term => term.isAvailableForTagging());
		}

		public string getStringValue()
        {
            return _impl.getStringValue( _impl.getLibrary() is FsLibrary ? _name : ContentFieldName);
        }

		public virtual ITerm[] getValue()
		{
			String value = getStringValue();

			if(String.IsNullOrEmpty(value))
				return new ITerm[0];

			String[] terms = value.Split(new char[] {';'});
			// An entry without '|' is taken as a bare id with an empty label; otherwise the first
			// part is the label and the second the id, as in "Finance|<guid>". toGuid throws if
			// the id part is not a valid Guid.
			return terms.ConvertAll(termServerValue =>
			                        	{
                                            string[] split = termServerValue.Split(new char[] {'|'});
                                            if (split.Length < 2)
                                                return new SPTerm(SPTermSet.toGuid(split[0]), string.Empty);
                                            return new SPTerm(SPTermSet.toGuid(split[1]), split[0]);
			                        	});
		}

		public virtual void setValue(ITerm[] val)
		{
			List<ITerm> termsToSave = new List<ITerm>();
			//First, add the terms that exist in term store (Id is not null)
			var ids = new List<string>();
			foreach(ITerm term in val)
			{
				if (String.IsNullOrEmpty(term.getTermId()))
					continue;
				termsToSave.Add(term);
				ids.Add(term.getLabel());
			}

			//Then, add terms that don't exist in term store (Id is null)
			var newHashTags = new List<ITerm>();
			foreach (ITerm term in val)
			{
				if (CultureUtils.NotEmpty(term.getTermId()) || ids.Contains(term.getLabel()))
					continue;
				newHashTags.Add(term);
				ids.Add(term.getLabel());
			}
			if (newHashTags.Count > 0) 
			{
				ITerm[] unknownTerms = newHashTags.ToArray();
				String termsString = GetTermsString(unknownTerms);
				ITerm[] newTerms = FieldDefinition.addTerms(null, termsString);
				termsToSave.AddRange(newTerms);
			}
			ITerm[] terms = termsToSave.ToArray();
			// Written with labels rather than paths, whatever _isPathRendered says.
			String updateServerValue = BuildUpdateServerValue(terms, false);
            if (terms.Length > 0 && String.IsNullOrEmpty(updateServerValue))
            {
                return; //do not set empty string if terms are present
            }
            
            _impl.setValue(ContentFieldName, updateServerValue);
			setNodeValue(Separator);
		}

		private static String GetTermsString(ITerm[] terms)
		{
			StringBuilder result = new StringBuilder();
			foreach (ITerm term in terms)
			{
				if (result.Length > 0)
					result.Append(";");
				result.Append(term.getLabel());
			}
			return result.ToString();
		}
	}

}
