/*
 * Builds a SharePoint keyword search request as an XML query packet. Callers add conditions one at
 * a time, and each call appends to the shared _queryText buffer. prependOperator puts the
 * enclosing section's operator between siblings, while beginSection and endSection nest groups in
 * parentheses, tracked on the _sectionOperators stack. FormatQuery or FormatPeopleQuery then add
 * the fixed content-class and path conditions. They wrap the text, the selected and sort
 * properties and the remaining query options into the packet, and subclasses change the output
 * format by overriding the encode and format hooks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.contentlibrary.sharepoint.Search.QueryManagers;
using com.daltedor.contentlibrary.sharepoint.Utils;
using com.daltedor.contentlibrary.search;
using com.daltedor.utils;
using com.daltedor.configurations;

namespace com.daltedor.contentlibrary.sharepoint.Search.QuerySyntaxtBuilder
{
	class SPKeywordQuery : SPQuery
	{
		#region Consts
		private static readonly Regex Underscore = new Regex("_", RegexOptions.Compiled);
		private static readonly Regex Space = new Regex("\\s", RegexOptions.Compiled);
        private static readonly Regex Number = new Regex("^[\\d_]*$", RegexOptions.Compiled);
        private static readonly Regex Word = new Regex(@"\w+", RegexOptions.Compiled);
		#endregion

		#region Fields

		/// <summary>
		/// Operator of each open section, innermost on top; prependOperator peeks it to join
		/// siblings, and Peek throws on an empty stack, so a section must be open whenever a
		/// non-first element is added.
		/// </summary>
		protected readonly Stack<string> _sectionOperators;
		/// <summary>
		/// True until the first element of the current section is written, so no operator is put
		/// before that element.
		/// </summary>
		protected bool _isFirstElemInSection;
		/// <summary>
		/// Set while consecutive free-text words are appended, so they are joined by a space
		/// instead of the section operator; any other element or endSection clears it.
		/// </summary>
		protected bool _addingFreeText;

		#endregion

		#region Constructor

		protected SPKeywordQuery(SPKeywordQuery that) : base(that)
		{
			_isFirstElemInSection = that._isFirstElemInSection;

			_sectionOperators = new Stack<string>();
			// Stack.ToArray lists items from top to bottom, so pushing them back from the last
			// index rebuilds the source stack in the same order.
			string[] items = that._sectionOperators.ToArray();
			// we need to preserve the order
			for (int i = items.Length - 1; i >= 0; i--)
				_sectionOperators.Push(items[i]);
		}

		public SPKeywordQuery(SPSite site, string description, bool useEnterpriseSearch) : base(site, description, useEnterpriseSearch)
		{
			_sectionOperators = new Stack<string>();
			// The outermost section is an AND section with no opening parenthesis, since
			// beginSection only writes '(' when another section is already open.
			beginAndSection();
		}

		#endregion

		#region SPQuery Members

		public override void beginOrSection()
		{
			beginSection(OrOperator);
		}

		public override void beginAndSection()
		{
			beginSection(AndOperator);
		}

		public override void endSection()
		{
			// Once the stack is empty, further endSection calls do nothing.
			if (_sectionOperators.Count > 0)
			{
				_sectionOperators.Pop();
				_queryText.Append(")");
				_addingFreeText = false;
			}
		}

		public override void addFreeTextElement(string text)
		{
			// Example: calls with 'annual' and then 'report' write the operator if needed, then
			// 'annual', a space and 'report'; free text is never quoted because encodeValue gets
			// no field.
			if (_addingFreeText)
				_queryText.Append(encodeValue(null, " ", false));
			else
			{
				prependOperator();
				_addingFreeText = true;
			}
			_queryText.Append(encodeValue(null, text, false));
		}

		public override void flushFreeTextElement()
		{
            
		}

		public override void addTextMatchElement(SearchMetadata field, string value, bool valueIsPrefix)
		{
			string escapedValue = value;
			// Makes a prefix match only once: 'rep' becomes 'rep*', while 'rep*' is left
			// unchanged.
			if (valueIsPrefix && !escapedValue.EndsWith("*"))
			{
				escapedValue += "*";
			}
			addFormattedValue("{0}:{1}", field, escapedValue, removeQuotesFromTextMatchElement());
		}

		public override void addFieldEqualsElement(SearchMetadata field, string value)
		{
			addEqualsElement(field, value);
		}

		/// <summary>
		/// The comparison operators are escaped so '&lt;' and '&gt;' stay valid inside the XML
		/// packet.
		/// </summary>
		protected virtual string encodeOperator(string op)
		{
			return op.xmlEscape();
		}

		protected override void addPathContainsElement(string value)
		{
			addFormattedValue("{0}:{1}", SPQueryManager.PathField, value, true);
		}

		public override void addEqualsElement(SearchMetadata field, string value)
		{
			addFormattedValue("{0}={1}", field, value);
		}

		public override void addNotEqualsElement(SearchMetadata field, string value)
		{
			addFormattedValue("-{0}={1}", field, value);
		}

		public override void addLessThanElement(SearchMetadata field, string value)
		{
			addFormattedValue(encodeOperator("{0}<{1}"), field, value);
		}

		public override void addBiggerThanElement(SearchMetadata field, string value)
		{
			addFormattedValue(encodeOperator("{0}>{1}"), field, value);
		}

		public override void addEqualsOrLessThanElement(SearchMetadata field, string value)
		{
			addFormattedValue(encodeOperator("{0}<={1}"), field, value);
		}

		public override void addEqualsOrBiggerThanElement(SearchMetadata field, string value)
		{
			addFormattedValue(encodeOperator("{0}>={1}"), field, value);
		}		

		public override SPQuery CloneQuery()
		{
			return new SPKeywordQuery(this);
		}

        protected override string QueryType
        {
            get { return "Keywords"; }
        }

		protected override string CreateBasicQuery(Int32 rangeMax, string resultsProvider, string[] resultProps, string[] sortBy, bool useDefaultProperties)
		{
			// A RowLimit query option overrides the requested range.
			rangeMax = getIntOption(SPQueryOptions.RowLimit, rangeMax);
			string queryText =
				"<QueryPacket xmlns='urn:Microsoft.Search.Query'>\r\n" +
				"                <Query>\r\n" +
				"                  <SupportedFormats>\r\n" +
				"                    <Format>urn:Microsoft.Search.Response.Document.Document</Format>\r\n" +
				"                  </SupportedFormats>\r\n" +
				"                  <ResultProvider>{0}</ResultProvider>\r\n" +
				"                    {1}\r\n" +
				"                  <Range> <StartAt>1</StartAt> <Count>{2}</Count> </Range>\r\n" +
				"                  {3}\r\n" +
				"                </Query></QueryPacket>";
			// Placeholders are: {0} the result provider, {1} the context, properties and sort list
			// from GetMainQuery, {2} the row count and {3} the extra options as XML elements.
			return string.Format(queryText, resultsProvider, GetMainQuery(useDefaultProperties, resultProps, sortBy), rangeMax, getSearchOptions(_queryOptions));
		}

		protected bool isInternalOption(string option)
		{
			SPQueryOptions? spOption = ParseSPOption(option);
			return spOption.HasValue && isInternalOption(spOption.Value);
		}

		/// <summary>
		/// These options are already written elsewhere in the packet: Culture as the language
		/// attribute, RowLimit as Count, and SelectProperties and SortList as property lists.
		/// getSearchOptions skips them so they are not written twice.
		/// </summary>
		protected virtual bool isInternalOption(SPQueryOptions option)
		{
			switch (option)
			{
				case SPQueryOptions.Culture:
				case SPQueryOptions.RowLimit:
				case SPQueryOptions.SelectProperties:
				case SPQueryOptions.SortList:
					return true;
				default:
					return false;
			}
		}

		protected virtual string getSearchOptions(IProperties queryOptions)
		{
			StringBuilder sb = new StringBuilder(1000);
			string option,  value;
			foreach (string name in queryOptions.getPropertyNames())
			{
				// Names containing a dot, empty values and internal options are skipped; each
				// remaining option goes through formatOption, e.g. EnableStemming with 'true'
				// becomes <EnableStemming>true</EnableStemming>.
				if (name.IndexOf(".") != -1)
					continue;

				option = name;
				value = queryOptions.getString(name);
				if (value.NotEmpty() && !isInternalOption(option))
					sb.Append(formatOption(option, value));
			}

			return sb.ToString();
		}

		protected virtual string formatOption(string option, string val)
		{
			return string.Format("\t\t  <{0}>{1}</{0}>\n", option, val);
		}

		protected string FormatLanguage()
		{
			// The Culture option wins over the site language, and a numeric value is taken as an
			// LCID, e.g. '1033' becomes 'en-US'.
			string lang = getStringOption(SPQueryOptions.Culture) ?? _site.GetLang();
			if (string.IsNullOrEmpty(lang))
				return string.Empty;
			int lcid;
			if (int.TryParse(lang, out lcid))
				lang = CultureInfo.GetCultureInfo(lcid).Name;
			return string.Format(" language=\"{0}\"", lang);
		}

		public override string FormatPeopleQuery(bool useDefaultProperties)
		{
			initializeQueryOptions(true);
			flushFreeTextElement();
			// Restricts results to people by adding a content-class equality to the current
			// section.
			addEqualsElement(SPQueryManager.ContentClassField, "urn:content-class:SPSPeople");
			return CreateBasicQuery(RangeCount, ResultsProvider, PeopleProperties, PeopleSortByProperties, useDefaultProperties);
		}

		protected override void addContentClassCondition()
		{
			string excludedItem;
			// Each excluded list and list-item content class becomes a negated ContentClass
			// equality, joined by the current section's operator.
			foreach (string excluded in SPListTemplateTypeHandler.getExcludedListContentClasses())
			{
				excludedItem = excluded;
                addNotEqualsElement(SPQueryManager.ContentClassField, excludedItem);
			}

			foreach (string excluded in SPListTemplateTypeHandler.getExcludedListItemContentClasses())
			{
				excludedItem = excluded;
                addNotEqualsElement(SPQueryManager.ContentClassField, excludedItem);
			}
		}

		public override string FormatQuery(string[] urls, bool useLibrarySearch)
		{
			initializeQueryOptions(false);

			flushFreeTextElement();
            
			// Content-class exclusions are added first, then the path restriction unless
			// enterprise search is used; both join the root AND section before the text is
			// wrapped.
			if (!useLibrarySearch)
				addContentClassCondition();

			if (!UseEnterpriseSearch)
				addPathQuery(urls);

			return CreateBasicQuery(RangeCount, ResultsProvider, DocumentProperties, DocumentSortByProperties, true);
		}

		protected override string GetMainQuery(bool useDefaultProperties, string[] resultProps, string[] orderByProps)
		{
			// The given result properties are merged into the SelectProperties option and read
			// back, so properties set earlier by callers are kept; orderByProps is passed as the
			// fallback for SortList.
			addToOption(SPQueryOptions.SelectProperties, resultProps);
			resultProps = getStringsOption(SPQueryOptions.SelectProperties);
            orderByProps = getStringsOption(SPQueryOptions.SortList, orderByProps);

            var q = string.Format("<Context><QueryText type=\"STRING\" {0}>{1}</QueryText></Context>{2}{3}", FormatLanguage(), _queryText, getProperties(resultProps), getSortByProperties(orderByProps));
            // The property-name placeholder is swapped for 'defaultproperties' or '*' only after
            // the whole string is assembled.
            return q.Replace(PropertyNamePlaceHolder, useDefaultProperties ? "defaultproperties" : "*");
		}

		private static bool IsRelativeUrl(string url)
		{
			return !url.StartsWithIgnoreCase("http://") && !url.StartsWithIgnoreCase("https://");
		}

        protected override void addPathQuery(string[] urls)
		{
			if (urls == null || urls.Length == 0)
				return;

			bool useFullUrl = SPSiteConfiguration.UseFullUrlForPathQuery.isTrue();
			// All URLs share one OR section, so a result matches when its path contains any of
			// them.
			beginOrSection();
			string url;
			foreach (string url_ in urls)
			{
				// With UseFullUrlForPathQuery on, a relative URL gets the connection's root site
				// and a slash put in front; absolute URLs are used as given.
				url = useFullUrl && IsRelativeUrl(url_) ? ((RESTConnection)_site.getConnection(false)).RootSite + "/" + url_ : url_;

				if (string.IsNullOrEmpty(url)) continue;

				addPathContainsElement(url);

				// A URL with underscores is added a second time, with the underscores inside words
				// replaced by spaces. Example: 'sites/my_docs/file_2.txt' has the words 'sites',
				// 'my_docs', 'file_2' and 'txt', and becomes 'sites/my docs/file 2.txt'. A word
				// made only of digits and underscores, such as '2_3', is copied unchanged.
				if (!Underscore.IsMatch(url)) continue;

				MatchCollection mc = Word.Matches(url);
				StringBuilder sb = new StringBuilder();
				int lastIndex = 0;
				foreach (Match m in mc)
				{
					if (Number.IsMatch(m.Value) || !Underscore.IsMatch(m.Value)) continue;

					// Copies the text between the previous rewritten word and this one, so
					// separators and skipped words are kept verbatim.
					sb.Append(url.Substring(lastIndex, m.Index - lastIndex));
					sb.Append(Underscore.Replace(m.Value, " "));
					lastIndex = m.Index + m.Length;
				}
				// Appends whatever follows the last rewritten word.
				if (url.Length > lastIndex) sb.Append(url.Substring(lastIndex));

				addPathContainsElement(sb.ToString());
			}
			endSection();
		}

        protected virtual string encodeValue(SearchMetadata field, string value, bool removeQuotes)
        {
            // Quotes are stripped before escaping when requested. The value is then trimmed and
            // wrapped in double quotes unless there is no field or the field is a DateTime, Int64
            // or bool; e.g. Title with ' Q1 ' gives "Q1", while a date value stays bare.
            if (removeQuotes) value = value.Replace("\"", "");
            value = value.xmlEscape();
            if (field != null && field.type != typeof(DateTime).FullName && field.type != typeof(Int64).FullName && field.type != typeof(bool).FullName)
                value = "\"" + value.Trim() + "\"";
            return value;
        }

        protected virtual bool removeQuotesFromTextMatchElement()
        {
            return true;
        }
        #endregion

        #region Private Methods

        private void beginSection(string op)
        {
            // This guard is needed because the base constructor may call beginAndSection before _sectionOperators
            // is assigned.
            if (_sectionOperators == null) return;
            // Only nested sections are joined to their siblings and opened with '('; the root
            // section pushed by the constructor writes nothing.
            if (_sectionOperators.Count > 0)
            {
                prependOperator();
                _queryText.Append("(");
            }

            _sectionOperators.Push(op);
            _isFirstElemInSection = true;
        }

        private void addFormattedValue(string format, SearchMetadata field, string value)
        {
            addFormattedValue(format, field, value, false);
        }

        private void addFormattedValue(string format, SearchMetadata field, string value, bool removeQuotes)
        {
            prependOperator();
            // The field name fills {0} and the encoded value fills {1}, e.g. '{0}={1}' with Title
            // and 'Q1' gives Title="Q1" in this class.
            _queryText.AppendFormat(format, encodeFieldName(field.name), encodeValue(field, value, removeQuotes));
        }
        #endregion

        protected virtual string encodeFieldName(string name)
        {
            return name;
        }

		private void prependOperator()
		{
			// The operator goes before every element except the first in its section: A, B and C
			// in an AND section become A, the AND operator, B, the AND operator, C.
			if (!_isFirstElemInSection)
				_queryText.Append(_sectionOperators.Peek());
			_isFirstElemInSection = false;
            _addingFreeText = false;
		}

		private static string getProperties(string[] propNames)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<Properties>");
			foreach (string prop in propNames)
				sb.AppendFormat("<Property name=\"{0}\"/>", prop.ToUpperInvariant());
			sb.Append("</Properties>");
			return sb.ToString();
		}

		private static string getSortByProperties(string[] propNames)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<SortByProperties>");
			foreach (string prop in propNames)
				sb.AppendFormat("<SortByProperty name=\"{0}\" direction=\"{1}\"/>", prop, prop.Equals("rank", StringComparison.CurrentCultureIgnoreCase) ? "Descending" : "Ascending");
			sb.Append("</SortByProperties>");
			return sb.ToString();
		}
	}
}
