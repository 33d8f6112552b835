/*
 * Turns the same condition-building calls into a JSON body for the SharePoint search REST query
 * endpoint instead of an XML packet. It keeps the parent's section and operator handling, but
 * overrides the hooks so that field names are quoted, values are JSON-encoded and comparison
 * operators are left raw. getRestType types each query option, and formatOption renders it as a
 * comma-prefixed JSON member, which GenerateHttpPostBodyPayload appends after the query text.
 * FormatQuery and FormatPeopleQuery run initializeQueryOptions first, so its defaults (client
 * type, culture, source, duplicate trimming) are in place when the body is built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using com.daltedor.utils;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.contentlibrary.sharepoint.Search.QueryManagers;
using com.daltedor.contentlibrary.sharepoint.Utils;
using com.daltedor.contentlibrary.search;

namespace com.daltedor.contentlibrary.sharepoint.Search.QuerySyntaxtBuilder
{
	class SPKeywordRestQuery : SPKeywordQuery
	{
		#region Restish parsing fields and methods
		/// <summary>
		/// Listed in the same order as RestType, so each enum value indexes its own prefix.
		/// </summary>
		private string[] RestTypePrefixes = new string[] { "bool:", "int:", "string:", "stringarray:" };
		private enum RestType { BOOL, INT, STRING, STRING_ARRAY };

        protected override string[] DocumentProperties
        {
            get { return new String[] { "Author", "Title", "Path", "Description", "Write", "Rank", "Size", "HitHighlightedSummary", "isDocument", "ContentClass",
                                        "SPSiteUrl", "SiteTitle", "WebId", "FileExtension", "FileType", "LastModifiedTime", "IsContainer", "UniqueId" }; }
        }


		/// <summary>
		/// Picks the JSON type of an option value in three steps. An explicit prefix wins and is
		/// stripped from val (e.g. 'int:10' gives INT and '10'); next comes the known type of a
		/// recognised option. Last comes the value's shape: 'True' is BOOL, '42' is INT, 'a,b' is
		/// STRING_ARRAY and anything else is STRING.
		/// </summary>
		private SPKeywordRestQuery.RestType getRestType(string option, ref string val, out SPQueryOptions? spOption)
		{
			spOption = ParseSPOption(option);
			for (SPKeywordRestQuery.RestType type = SPKeywordRestQuery.RestType.BOOL; type <= SPKeywordRestQuery.RestType.STRING_ARRAY; type++)
				if (val.StartsWithIgnoreCase(RestTypePrefixes[(int)type]))
				{
					val = val.Substring(RestTypePrefixes[(int)type].Length);
					return type;
				}

			if (spOption.HasValue)
				switch (spOption.GetValueOrDefault())
				{
					case SPQueryOptions.EnableStemming:
					case SPQueryOptions.TrimDuplicates:
					case SPQueryOptions.IgnoreAllNoiseQuery:
					case SPQueryOptions.IncludeSpecialTermResults:
					case SPQueryOptions.IncludeRelevantResults:
					case SPQueryOptions.IncludeRelevanceResults:
					case SPQueryOptions.ImplicitAndBehavior:
					case SPQueryOptions.IncludeHighConfidenceResults:
					case SPQueryOptions.CapitalizeFirstLetters:
					case SPQueryOptions.EnableSpellcheck:
					case SPQueryOptions.IncludeRefinementResults:
					case SPQueryOptions.EnableNicknames:
					case SPQueryOptions.EnablePhonetic:
					case SPQueryOptions.EnableSorting:
					case SPQueryOptions.BypassResultTypes:
					case SPQueryOptions.EnableInterleaving:
					case SPQueryOptions.EnableOrderingHitHighlightedProperty:
					case SPQueryOptions.EnableQueryRules:
					case SPQueryOptions.GenerateBlockRankLog:
					case SPQueryOptions.IgnoreSafeQueryPropertiesTemplateUrl:
					case SPQueryOptions.ProcessBestBets:
					case SPQueryOptions.ProcessPersonalFavorites:
					case SPQueryOptions.ShowPeopleNameSuggestions:
						//Boolean
						return SPKeywordRestQuery.RestType.BOOL;

					case SPQueryOptions.Culture:
					case SPQueryOptions.RowLimit:
					case SPQueryOptions.HighlightedSentenceCount:
					case SPQueryOptions.DesiredSnippetLength:
					case SPQueryOptions.HitHighlightedMultivaluePropertyLimit:
					case SPQueryOptions.MaxSnippetLength:
					case SPQueryOptions.SummaryLength:
					case SPQueryOptions.TotalRowsExactMinimum:
						//Integer
						return SPKeywordRestQuery.RestType.INT;

					case SPQueryOptions.SelectProperties:
					case SPQueryOptions.SortList:
					case SPQueryOptions.PreQuerySuggestions:
					case SPQueryOptions.HighlightQuerySuggestions:
					case SPQueryOptions.HitHighlightedProperties:
					case SPQueryOptions.RefinementFilters:
					case SPQueryOptions.Refiners:
					case SPQueryOptions.QueryTemplateParameters:
						//String array
						return SPKeywordRestQuery.RestType.STRING_ARRAY;

					case SPQueryOptions.Hint:
					case SPQueryOptions.RelevanceModel:
					case SPQueryOptions.ResubmitFlags:
					case SPQueryOptions.ClientType:
					case SPQueryOptions.HiddenConstraints:
					case SPQueryOptions.ReorderingRules:
					case SPQueryOptions.CollapseSpecifiation:
					case SPQueryOptions.TrimDuplicatesIncludeId:
					case SPQueryOptions.BlockDedupeMode:
					case SPQueryOptions.ImpressionID:
					case SPQueryOptions.QueryTag:
					case SPQueryOptions.QueryTemplate:
					case SPQueryOptions.RankingModelId:
					case SPQueryOptions.ResultsUrl:
					case SPQueryOptions.SafeQueryPropertiesTemplateUrl:
					case SPQueryOptions.SourceId:
					case SPQueryOptions.UILanguage:
						//String
						return SPKeywordRestQuery.RestType.STRING;
				}

			bool boolVal;
			long intVal;
			if (bool.TryParse(val, out boolVal)) return SPKeywordRestQuery.RestType.BOOL;
			if (long.TryParse(val, out intVal)) return SPKeywordRestQuery.RestType.INT;
			if (val.IndexOf(',') != -1) return SPKeywordRestQuery.RestType.STRING_ARRAY;
			return SPKeywordRestQuery.RestType.STRING;
		}

		protected override string formatOption(string option, string val)
		{
			SPQueryOptions? sp_option;
			SPKeywordRestQuery.RestType type = getRestType(option, ref val, out sp_option);

			// Booleans are lower-cased because JSON only accepts true and false.
			if (type == SPKeywordRestQuery.RestType.BOOL) val = val.ToLowerInvariant();

			bool asIs = type == SPKeywordRestQuery.RestType.BOOL || type == SPKeywordRestQuery.RestType.INT;

			// Example: EnableStemming with 'True' becomes ", 'EnableStemming':true"; the leading
			// comma lets each option follow the previous member of the body.
			if (asIs) return string.Format(", '{0}':{1}", option, val);
			if (type == SPKeywordRestQuery.RestType.STRING_ARRAY)
			{
				// Empty entries are dropped, so 'a,,b' gives two items.
				string[] strings = val.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				// SortList entries become objects with Direction 1 for rank and 0 otherwise, e.g.
				// 'rank,Write' gives
				// {'Property':'rank','Direction':'1'},{'Property':'Write','Direction':'0'}.
				if (sp_option == SPQueryOptions.SortList)
				{
					List<string> list = new List<string>();
					foreach (string str in strings)
					{
						int isDescendingAsInt = (isDescending(str) ? 1 : 0);
						list.Add(string.Format("{{'Property':'{0}','Direction':'{1}'}}", str, isDescendingAsInt));
					}
					return string.Format(", '{0}':{{'results':[{1}]}}", option, string.Join(",", list.ToArray()));
				}
				else
					return string.Format(", '{0}':{{'results':['{1}']}}", option, string.Join("','", strings));
			}
			// Any other value is written as a single-quoted string.
			return string.Format(", '{0}':'{1}'", option, val);
		}

		#endregion

		#region Constructors

		protected SPKeywordRestQuery(SPKeywordRestQuery that)
			: base(that)
		{
        }

		public SPKeywordRestQuery(SPSite site, string description, bool useEnterpriseSearch)
			: base(site, description, useEnterpriseSearch)
        {
        }
		#endregion

		#region Sl3 SPQuery base methods

        protected override string QueryType
        {
            get { return "REST"; }
        }

		protected override string CreateBasicQuery(Int32 rangeMax, string resultsProvider, string[] resultProps, string[] sortBy, bool useDefaultProperties)
		{
			// The requested range is only set as the RowLimit default, and the result is the JSON
			// body itself, with no surrounding packet.
			setAsDefault(SPQueryOptions.RowLimit, rangeMax);
			return GetMainQuery(useDefaultProperties, resultProps, sortBy);
        }
        

		/// <summary>
		/// Converts the site's culture name to its LCID as text, e.g. 'en-US' gives '1033'; an
		/// empty site language yields an empty string.
		/// </summary>
		private string GetSiteLanguage()
		{
			if (string.IsNullOrEmpty(_site.GetLang()))
			{
				return string.Empty;
			}
			else
			{
				string languageFormat = _site.GetLang();
	
				CultureInfo ci = CultureInfo.GetCultureInfo(languageFormat);
				TextInfo textInfo = ci.TextInfo;
				return textInfo.LCID.ToString();
			}				
		}
		/// <summary>
		/// Field equality is written as a property match field:value with no prefix wildcard.
		/// </summary>
		public override void addFieldEqualsElement(SearchMetadata field, string value)
		{
			addTextMatchElement(field, value, false);
		}
		private static bool IsGuid(string strGuid)
		{
			// The Guid constructor throws FormatException or OverflowException on bad input, and
			// either one means the text is not a GUID.
			bool isGuid = false;
			try
			{
				Guid guid = new Guid(strGuid);
				isGuid = true;

			}
			catch (FormatException )
			{ }
			catch (OverflowException )
			{ }
			return isGuid;
		}
		public override void addEqualsElement(SearchMetadata field, string value)
		{
			string val = value.Trim();
			// A Scope given as a GUID selects the result source through the SourceId option and
			// adds nothing to the query text; any other scope becomes a quoted equality.
			if (field.name == "Scope")
			{
				if (IsGuid(val))
				{
					setOption(SPQueryOptions.SourceId, val, true);
				}
				else
				{
					base.addEqualsElement(field, AddQoutes(val));
				}
			}
			else
			{
				base.addEqualsElement(field, val);
			}
		}

		/// <summary>
		/// Adds the same exclusions as the parent plus the second sets of list and list-item
		/// content classes, each as a negated ContentClass equality.
		/// </summary>
		protected override void addContentClassCondition()
		{
			string excludedItem;
            foreach (string excluded in SPListTemplateTypeHandler.getExcludedListContentClasses())
            {
                excludedItem = excluded;
                addNotEqualsElement(SPQueryManager.ContentClassField, excludedItem);
            }
            foreach (string excluded in SPListTemplateTypeHandler.getExcludedListContentClasses2013())
            {
                excludedItem = excluded;
                addNotEqualsElement(SPQueryManager.ContentClassField, excludedItem);
            }
            foreach (string excluded in SPListTemplateTypeHandler.getExcludedListItemContentClasses())
            {
                excludedItem = excluded;
                addNotEqualsElement(SPQueryManager.ContentClassField, excludedItem);
            }
            foreach (string excluded in SPListTemplateTypeHandler.getExcludedListItemContentClasses2013())
            {
                excludedItem = excluded;
                addNotEqualsElement(SPQueryManager.ContentClassField, excludedItem);
            }
		}
		#endregion Sl3


		/// <summary>
		/// Operators are written unescaped because the body is JSON, not XML.
		/// </summary>
		protected override string encodeOperator(string op)
		{
			return op;
		}

        protected override string encodeValue(SearchMetadata field, string value, bool removeQuotes)
        {
            if (field != null && field.name == "AccountName") value = SPUtils.GetCleanAccountName(value);
            // With a field, Path values are URL-normalised, their single and double quotes
            // backslash-escaped and the result wrapped in double quotes. GUID-typed values are
            // inserted unchanged, and every other value is JSON-encoded.
            if (field != null) return field == SPQueryManager.PathField ? AddQoutes(WebHelpers.normalizeUrl(value, true).Replace("'", @"\'").Replace("\"", @"\""")) :
                                        field.type == typeof(Guid).FullName ? value :
                                        com.daltedor.utils.Utils.JSONEncodeWithUnicode(value);
            // Without a field, as for free text, an already quoted phrase is JSON-encoded as it
            // is.
            if (value.StartsWith("\"") && value.EndsWith("\"")) return com.daltedor.utils.Utils.JSONEncodeWithUnicode(value);
            // A term starting with '-' or '+' that contains a dot keeps its sign outside the
            // quotes and has each dot doubled, e.g. '-file.txt' becomes '-"file..txt"' before JSON
            // encoding.
            if (value.Contains("."))
            {
                if (value.StartsWith("-"))
                {
                    value = "-" + AddQoutes(value.Substring(1).Replace(".", ".."));
                }
                else
                    if (value.StartsWith("+"))
                    {
                        value = "+" + AddQoutes(value.Substring(1).Replace(".", ".."));
                    }
            }
			if (field!=null && field.name == "AccountName")
			{
				value = SPUtils.GetCleanAccountName(value);
			}

			return com.daltedor.utils.Utils.JSONEncodeWithUnicode(value);
        }

        protected override string encodeFieldName(string name)
        {
            // Field names are double-quoted, e.g. Title becomes "Title".
            return '"' + name + '"';
        }

		private string AddQoutes(string value)
		{
			// Values already enclosed in double quotes come back unchanged, so a second call adds
			// no further pair.
			if (value.StartsWith("\"") && value.EndsWith("\""))
			{
				return value;
			}
			return "\"" + value + "\"";
		}

        protected override bool removeQuotesFromTextMatchElement()
        {
            // Unlike the parent, quotes in text-match values are kept.
            return false;
        }
			
		#region Sl3 SPQuery base methods
		public override string FormatQuery(string[] urls, bool useLibrarySearch)
		{
			initializeQueryOptions(false);

			flushFreeTextElement();

			// Unlike the parent, the path restriction is added before the content-class
			// exclusions; both join the root AND section.
			if (!UseEnterpriseSearch)
				addPathQuery(urls);

			if (!useLibrarySearch)
				addContentClassCondition();

            return CreateBasicQuery(RangeCount, ResultsProvider, DocumentProperties, DocumentSortByProperties, true);
		}

		public override string FormatPeopleQuery(bool useDefaultProperties)
		{
			initializeQueryOptions(true);
			flushFreeTextElement();
			// No content-class condition is added here; the people source comes from the SourceId
			// default set by initializeQueryOptions.
			return CreateBasicQuery(RangeCount, ResultsProvider, PeopleProperties, PeopleSortByProperties, useDefaultProperties);
        }
		protected override string GetMainQuery(bool useDefaultProperties, string[] resultProps, string[] orderByProps)
		{
			addToOption(SPQueryOptions.SelectProperties, resultProps);

			// With metadata search enabled, the provisioned search column names are added to
			// SelectProperties as well.
			if (GlobalSitesConfiguration.EnableMetadataSearch.isTrue(_site.IsOffice365))
					addToOption(SPQueryOptions.SelectProperties, ProvisionedSearchColumns.getInstance(_site.IsOffice365).getFieldNames());

			setAsDefault(SPQueryOptions.SortList, orderByProps);

            return GenerateHttpPostBodyPayload();
		}

		public override void initializeQueryOptions(bool isPeople)
		{
			base.initializeQueryOptions(isPeople);
            // The client type, culture and result source are set here as defaults on top of the
            // parent's options.
            setAsDefault(SPQueryOptions.ClientType, "Custom");
			setAsDefault(SPQueryOptions.Culture, GetSiteLanguage());
            if (isPeople)
            {
                setAsDefault(SPQueryOptions.SourceId, Settings.Default.SearchPeopleSourceId);
				setAsDefault(SPQueryOptions.TrimDuplicates, false);
            }
            else
            {
				// Duplicate trimming defaults to off for people searches and for SharePoint 2013
				// or later sites; with e-mail search on, its mail properties become the
				// SelectProperties default.
				if (_site != null && _site.IsSharePoint2013OrLater)
					setAsDefault(SPQueryOptions.TrimDuplicates, false);
				if (EmailConfiguration2.EnableEmailSearch.isTrue())
					setAsDefault(SPQueryOptions.SelectProperties, "hrmFromOWSTEXT,hrmToOWSMTXT,hrmSubjectOWSTEXT,hrmCcOWSMTXT");
                setAsDefault(SPQueryOptions.SourceId, Settings.Default.LocalSharepointResultsSearchId);
            }
           	
	   }

		#endregion
		
		protected override bool isInternalOption(SPQueryOptions option)
		{
            // Only SortList can be internal here, and only while sorting by rank is disabled, so
            // Culture, RowLimit and SelectProperties are written into the JSON body.
            return GlobalSitesConfiguration.SearchSortListByRank.isFalse() && option == SPQueryOptions.SortList;
		}


		public override SPQuery CloneQuery()
		{
			return new SPKeywordRestQuery(this);
		}

		#region Private Methods

		private bool isDescending(string sortProp)
		{
			// Rank, in any letter case, is the only property sorted descending.
			return sortProp.EqualsIgnoreCase("rank");
		}
		private string GetSortByProperties()
		{
			StringBuilder sb = new StringBuilder();
			foreach (string prop in getStringsOption(SPQueryOptions.SortList))
			{
				sb.AppendFormat("{0}:{1},", prop, isDescending(prop) ? "Descending" : "Ascending");
			}
			// Drops the trailing comma, e.g. 'rank:Descending,Write:Ascending,' loses its last
			// character; an empty list stays empty.
			return sb.ToString(0, Math.Max(0, sb.Length - 1));
		}


		#endregion

		#region Http GET/POST queries generators
		
		private Uri GenerateHttpGetUri()
		{
			StringBuilder sb = new StringBuilder();
			string webUrl = _site.getUrl();
			// The site URL gets a trailing slash if it lacks one; the query text is URL-encoded
			// into querytext and the options follow it.
			if (!com.daltedor.utils.Utils.IsNullOrWhiteSpace(webUrl))
			{
				sb.Append(webUrl);
				if (!webUrl.EndsWith("/")) sb.Append("/");
			}
			sb.AppendFormat("_api/search/query?querytext='{0}'", System.Web.HttpUtility.UrlEncode(_queryText.ToString()));
			sb.Append(getSearchOptions(_queryOptions));
			return new Uri(sb.ToString());
		}

		private string GenerateHttpPostBodyPayload()
		{
			StringBuilder sb = new StringBuilder();

			// The body opens with the query text, then each option as a comma-prefixed member,
			// then a fixed Properties entry that turns on EnableDynamicGroups, and finally closes
			// both braces.
			sb.AppendFormat(@"{{'request': {{ 'Querytext':'{0}'", _queryText);
			sb.Append(getSearchOptions(_queryOptions));

			sb.Append(",'Properties':{'results':[{'Name':'EnableDynamicGroups','Value':{'BoolVal':true, 'QueryPropertyValueTypeIndex':3}}]}");

			sb.Append("} }");

			return sb.ToString();
        }

		#endregion Http GET/POST queries generators
	}
}
