using System.Collections;
using com.daltedor.contentlibrary.search;
using com.daltedor.utils;
using System;

namespace com.daltedor.contentlibrary.sharepoint.Search.QuerySyntaxtBuilder
{
    /// <summary>
    /// Class used for creating SqlQuery to implement fine grained search in SharePoint using MS SQLFT search capabilities.
    /// </summary>
    internal class SPSqlQuery : SPKeywordQuery, ContentQuery
    {
        /// <summary>
        /// Inner class that represents operators and their free text.
        /// The operator is prepended before every new constructed element.
        /// </summary>
        private class OperatorContent
        {
            /// <summary>
            /// The separator (" and " or " or ") written before each element after the first in a
            /// section.
            /// </summary>
            public string Operator;
            /// <summary>
            /// Words gathered by addFreeTextElement for this section, written out as one clause on
            /// flush.
            /// </summary>
            public string FreeText;


            public OperatorContent(string op)
            {
                Operator = op;
            }

            public OperatorContent(string op, string freeText)
            {
                Operator = op;
                FreeText = freeText;
            }
            /// <summary>
            /// Eases integation with legacy code that expects operator in a string format.
            /// </summary>
            public override string ToString()
            {
                return this.Operator;
            }
        }

        private const string SharepointSearchResultsProvider = "SharepointSearch";

        /// <summary>
        /// Replaced in GetMainQuery by "defaultproperties" or "*" once the final query text is
        /// known.
        /// </summary>
        private const string PropertyNamePlaceHoleder = "--property-name-place-holder--";

        /// <summary>
        /// Represents term matching type.
        /// If <code>true</code> then Like clause will be used for {@link #addFreeTextElement}
        /// Otherwise FreeText will be used, which will result in weigted results according to relevance
        /// by the SharePoint text indexing engine.
        /// </summary>
        private readonly bool _textMatchWithLike;

        /// <summary>
        /// Used for operator management in nested elements.
        /// </summary>
        private readonly System.Collections.Generic.Stack<OperatorContent> _operators;

        public SPSqlQuery(SPSite site, bool prefersLike, string description, bool useEnterpriseSearch)
            : base(site, description, useEnterpriseSearch)
        {
            // True selects LIKE matching for text elements; false selects freetext matching.
            _textMatchWithLike = prefersLike;
            _operators = new System.Collections.Generic.Stack<OperatorContent>();
            // The whole query sits inside an outer AND section; GetMainQuery closes it by calling
            // endSection.
            beginAndSection();
        }

        #region Copy Constructor

        /// <summary>
        /// Clones all simple Query members.
        /// _operators member cloned by copying the contents.
        /// </summary>
        /// <param name="that">The query to copy.</param>
        private SPSqlQuery(SPSqlQuery that)
            : base(that)
        {
            this._textMatchWithLike = that._textMatchWithLike;
            // Copied so that the clone continues the open section exactly where the source
            // stopped.
            this._isFirstElemInSection = that._isFirstElemInSection;

            this._operators = new System.Collections.Generic.Stack<OperatorContent>();
            // ToArray lists the stack from top to bottom, so pushing in reverse order keeps the
            // original order; each entry is copied so the two queries do not share buffered free
            // text.
            OperatorContent[] tmpStack = that._operators.ToArray();

            // Copy operators naming
            for (int i = tmpStack.Length - 1; i >= 0; i--)
            {
                this._operators.Push(new OperatorContent(tmpStack[i].Operator, tmpStack[i].FreeText));
            }
        }

        #endregion Copy Constructor

        #region Query Params

        protected string AndOperator = " and ";
        protected string OrOperator = " or ";

        #endregion

        #region Extended operations

        /// <summary>
        /// Starts a basic sub query of elements joined by logical AND operators.
        /// Affect only further operations.
        /// </summary>
        /// <see cref="endSection"/>
        public override void beginAndSection()
        {
            beginSection(AndOperator);
        }

        /// <summary>
        /// Starts a basic sub query of elements joined by logical OR operators.
        /// Affect only further operations.
        /// </summary>
        /// <see cref="endSection"/>
        public override void beginOrSection()
        {
            beginSection(OrOperator);
        }

        /// <summary>
        /// Ends a sub query started by one of the begin*Section - beginAndSection or beginOrSection.
        /// Affects only further operations.
        /// </summary>
        /// <see cref="beginAndSection"/>
        /// <see cref="beginOrSection"/>
        public override void endSection()
        {
            // Buffered free text must be written before the closing parenthesis, or it would fall
            // outside this section.
            flushFreeTextElement();
            _operators.Pop();
            _queryText.Append(")");
        }

        /// <summary>
        /// Adds a FreeText query element that will that will match values of described in <code>text</code>
        /// to portions of strings of all properties in the repository according to SQLFT logic.
        /// Affects only further operations.
        /// </summary>
        /// <param name="text">A string to search in text contents.</param>
        public override void addFreeTextElement(String text)
        {
            OperatorContent currentContent = _operators.Peek();
            // Words are separated by a single space; for example "foo" then "bar" gives "foo bar".
            if (CultureUtils.NotEmpty(currentContent.FreeText))
                currentContent.FreeText = currentContent.FreeText + " ";
            currentContent.FreeText = currentContent.FreeText + text;
        }

        /// <summary>
        /// Flushes FreeText internal buffer into queryText member.
        /// It is nessesary to do this only in certain cases (e.g. before ending sections)
        /// </summary>
        public override void flushFreeTextElement()
        {
            OperatorContent opContent = _operators.Peek();
            // Nothing is written for an empty buffer, so a section holding no free text gains no
            // empty clause.
            if (String.IsNullOrEmpty(opContent.FreeText))
                return;
            prependOperator();
            _queryText.Append(GetFreeTextQuery(opContent.FreeText));
            // The buffer is cleared so the same words are not written twice.
            opContent.FreeText = string.Empty;
        }

        /// <summary>
        /// Creates an elemen that will match the value of the specified metadata. How this match should be done depends on implementation.
        /// Affects only further operations.
        /// </summary>
        /// <param name="field">A metadata field to match the value with</param>
        /// <param name="value">The value to match</param>
        /// <param name="valueIsPrefix"><code>true</code> if the value denotes only prefix, <code>false</code> if the value denotes full value </param>
        public override void addTextMatchElement(SearchMetadata field, String value, bool valueIsPrefix)
        {
            if (_textMatchWithLike)
            {
                // LIKE prefixes end with % and freetext prefixes end with *.
                addLikeElement(field, valueIsPrefix ? value + "%" : value);
            }
            else
                addFreeTextElement(field, valueIsPrefix ? value + "*" : value);

        }

        /// <summary>
        /// Adds a comparison element checking whether given value is sub-value of the current context path.
        /// Affect only further operations.
        /// </summary>
        /// <param name="value">A string value</param>
        protected override void addPathContainsElement(String value)
        {
            // Spaces in the path are replaced with '+' before the value is encoded.
            addFormattedValue("contains({0}, {1})", QueryManagers.SPQueryManager.PathField, value.Replace(" ", "+"));
        }

        /// <summary>
        /// Adds an equality testing element. String values will compared using RDBMS LIKE operator.
        /// Affects only further operations.
        /// </summary>
        /// <param name="field">The column name (metadata name). Can be arbitrary product of a function.</param>
        /// <param name="value">A value. Strings should not be surounded with quotes.</param>
        public override void addEqualsElement(SearchMetadata field, String value)
        {
            addFormattedValue("({0} = {1})", field, value);
        }

        /// <summary>
        /// Adds an equality testing element.
        /// Affects only further operations.
        /// </summary>
        /// <param name="field">The metadata column name</param>
        /// <param name="value">A value. Strings should not be surounded with quotes</param>
        public override void addFieldEqualsElement(SearchMetadata field, String value)
        {
            addEqualsElement(field, value);
        }

        ///<summary>Adds a non-equality testing element.
        ///Affects only further operations.</summary>
        public override void addNotEqualsElement(SearchMetadata field, String value)
        {
            // The operators are HTML entities because the query text is placed inside an XML
            // packet.
            addFormattedValue("({0} &lt;&gt; {1})", field, value);
        }

        ///<summary>Adds a lesser than testing element.
        ///Affects only further operations.</summary>
        public override void addLessThanElement(SearchMetadata field, String value)
        {
            addFormattedValue("({0} &lt; {1})", field, value);
        }

        ///<summary>Adds a greater than testing element. Strings will sorted and compared by unicode code points.
        ///Affects only further operations.</summary>
        public override void addBiggerThanElement(SearchMetadata field, String value)
        {
            addFormattedValue("({0} &gt; {1})", field, value);
        }

        /// <summary>Adds a lesser than or equal to testing element. Strings will sorted and compared by unicode code points.
        ///Affects only further operations.</summary>
        public override void addEqualsOrLessThanElement(SearchMetadata field, String value)
        {
            addFormattedValue("({0} &lt;= {1})", field, value);
        }

        ///<summary>Adds a greater than or qeaul to testing element. Strings will sorted and compared by unicode code points.
        ///Affects only further operations.</summary>
        public override void addEqualsOrBiggerThanElement(SearchMetadata field, String value)
        {
            addFormattedValue("({0} &gt;= {1})", field, value);
        }

        /// <summary>
        /// Make a copy of this query and return it as a new <code>Query</code> object.
        /// </summary>
        /// <see cref="SPSqlQuery(SPSqlQuery that)"/>
        /// <returns>The copied query</returns>
        public override SPQuery CloneQuery()
        {
            return new SPSqlQuery(this);
        }
        #endregion

        #region Query default implementation overrides

        protected override string QueryType
        {
            get { return "SQL"; }
        }

        protected override string CreateBasicQuery(int rangeMax, string resultsProvider, string[] resultProps, string[] sortBy, bool useDefaultProperties)
        {
            string mainQuery = GetMainQuery(useDefaultProperties, resultProps, sortBy);

            // A RowLimit option, when set, replaces the requested maximum.
            rangeMax = getIntOption(SPQuery.SPQueryOptions.RowLimit, rangeMax);

            return string.Format("<QueryPacket xmlns='urn:Microsoft.Search.Query'>\r\n" +
                                "                <Query>\r\n" +
                                "                  <SupportedFormats>\r\n" +
                                "                    <Format>urn:Microsoft.Search.Response.Document.Document</Format>\r\n" +
                                "                  </SupportedFormats>\r\n" +
                                "                  <ResultProvider>{0}</ResultProvider>\r\n" +
                                "                    {1}\r\n" +
                                "                  <Range> <StartAt>1</StartAt> <Count>{2}</Count> </Range>\r\n{3}\r\n" +
                                "                </Query></QueryPacket>",
                    resultsProvider, mainQuery, rangeMax, getSearchOptions(_queryOptions));
        }

        /// <summary>
        /// Ends the outer section, so this may run only once per query; a second call would pop an
        /// empty stack.
        /// </summary>
        protected override string GetMainQuery(bool useDefaultProperties, string[] resultProps, string[] orderByProps)
        {
            resultProps = getStringsOption(SPQuery.SPQueryOptions.SelectProperties, resultProps);
            orderByProps = getStringsOption(SPQuery.SPQueryOptions.SortList, orderByProps);

            // This closes the AND section opened in the constructor and writes any buffered free
            // text.
            endSection();
            string res = string.Format("<Context><QueryText type=\"MSSQLFT\" {0}>" +
                                             "select {1} from scope() where {2} order by {3} DESC --</QueryText></Context>",
                                             FormatLanguage(), //Language
                                             string.Join(",", resultProps), //Properties to select
                                             _queryText, //Where clause
                                             string.Join(",", orderByProps) //Order by
                                             );
            // The placeholder set by GetFreeTextQuery becomes "defaultproperties" or "*" here.
            return res.Replace(PropertyNamePlaceHoleder, useDefaultProperties ? "defaultproperties" : "*");
        }
        #endregion

        protected override string ResultsProvider
        {
            get { return SharepointSearchResultsProvider; }
        }

        #region  private operations
        
        protected override String encodeValue(SearchMetadata field, String value, bool removeQuotes)
        {
            // Quotes are removed only for freetext and LIKE values.
            if (removeQuotes)
                value = value.Replace("\"", "");
            value = System.Web.HttpUtility.HtmlEncode(value);

            // Date, Int64 and Boolean values stay unquoted; anything else is trimmed and wrapped
            // in single quotes, with inner quotes doubled, so O'Neil becomes 'O''Neil'.
            if (field.type != "System.DateTime" && field.type != "System.Int64" && field.type != "System.Boolean")
                value = "'" + value.Trim().Replace("'", "''") + "'";
            return value;
        }

        /// <summary>
        /// Caches operator char and appends it to the query before the next element construction.
        /// </summary>
        /// <param name="op">The operator to prepend to the next element creation.</param>
        private void beginSection(string op)
        {
            // The base constructor may call beginAndSection before _operators is assigned, so the
            // call is skipped while it is null.
            if (this._operators == null)
                return;
            // A nested section is joined to what comes before it by the operator of the enclosing
            // section.
            if (_operators.Count > 0)
                prependOperator();
            _operators.Push(new OperatorContent(op));
            this._queryText.Append("(");
            // The first element in a new section takes no operator in front of it.
            this._isFirstElemInSection = true;
        }
        
        /// <summary>
        /// Creates a full-text statement and append it to input XML of SP2010 Search REST API.
        /// The created statement swill match on any word in any properties, inclusing the content of your files.
        /// The match ins't exact - results will be weighted according to the SharePoint indexing engine rules.
        /// Stemming and stop words are supported by the match.
        /// Stemming will affect the weighting - if more than one word form is specified only one of them will be relevant for the search (i.e. 'find' and 'found')
        /// Stop words are words that are not indexed, so they will be ignored by the free text search (e.g. 'at','for','on', etc). You can change behavior of this match using
        /// query options FreeTextUniformStemming, FreeTextExactStemming, FreeTextStopWords as described in Obvaro.Services.QueryPacket.QueryOptions.
        /// The default search language will apply unless specifically specified by preceeding operation. (addElementLanguage).
        /// </summary>
        /// <param name="field">The field to match against. Insead use <code>addFreeTextElement(text)</code> if match is in all columns search is desired.</param>
        /// <param name="value">A value to search in text contents. WildCard characters are replaced with their SQLFT equivalents.</param>
        private void addFreeTextElement(SearchMetadata field, String value)
        {
            addFormattedValue("freetext({0}, {1})", field, value, true);
        }

        /// <summary>
        /// Adds SQL like element using <code>field</code> as left operand and <code>value</code> as right operand.
        /// </summary>
        /// <param name="field">The RDBMS column (metadata) name.</param>
        /// <param name="value">The left operand value for the like operator. <code>field</code> will be LIKE <code>value</code> in the resulting XML</param>
        private void addLikeElement(SearchMetadata field, String value)
        {
            addFormattedValue("({0} like {1})", field, value, true);
        }

        /// <summary>
        /// Gets freetext query of the form <freetext(<metadata>, '<keyword>')>
        /// </summary>
        /// <param name="keyword">A string to sewarch for
        /// I - no stemming of the keyword is performed. Example: In the formsof(inflectional) - finding would be searched.</param>
        /// <returns>A string in string in the form: ( freetext(?, '<keyword>') ) </returns>
        private string GetFreeTextQuery(string keyword)
        {
            keyword = System.Web.HttpUtility.HtmlEncode(keyword);

            //search either in document proporties or in fileNames
            return String.Format("( freetext({0},'{1}') or (filename like '{2}.%'))", PropertyNamePlaceHoleder, keyword.Replace("'", "''"), keyword.Replace("'", "''"));
        }

        private void addFormattedValue(string format, SearchMetadata field, string value)
        {
            addFormattedValue(format, field, value, false);
        }

        private void prependOperator()
        {
            // The current section's operator is written between elements, never before the first.
            if (!_isFirstElemInSection)
                _queryText.Append(_operators.Peek());
            _isFirstElemInSection = false;
        }
        private void addFormattedValue(string format, SearchMetadata field, string value, bool removeQuotes)
        {
            //surroung metaname with double quotes
            string metaname = '\"' + field.name.Replace("'", "''") + '\"';

            prependOperator();
            _queryText.AppendFormat(format, metaname, encodeValue(field, value, removeQuotes));
        }
        #endregion
    }
}
