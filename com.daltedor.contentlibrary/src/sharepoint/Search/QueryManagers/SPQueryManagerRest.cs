/*
 * Runs SharePoint searches through a site connection's REST search service and turns the XML
 * responses into search items and user profiles. GetSearchItems builds a query string with
 * FormatQuery, which narrows the query by library id, folder URLs or web id depending on the kind
 * of content node. It sends that string through the end site's connection and hands the response
 * text to a new SearchQueryResult. SearchQueryResult parses the XML into a primary list and
 * per-block secondary lists of ResultItem key/value maps, then maps those rows to SearchItem or
 * UserProfile objects. Its lists only grow with each parse, and the callers here create a new
 * instance for every response.
 */
namespace com.daltedor.contentlibrary.sharepoint.Search.QueryManagers
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Xml;
    using com.daltedor.contentlibrary.sharepoint.Search.QuerySyntaxtBuilder;
    using com.daltedor.contentlibrary.search;
    using com.daltedor.sharepoint.services;
    using static com.daltedor.sharepoint.services.SharePointConnection;
    using com.daltedor.utils;
    using com.daltedor.utils.log;
    using com.daltedor.configurations;

    #endregion

    internal class SPQueryManagerRest : SPQueryManager
	{
		#region Instance members
		internal SPQueryManagerRest(SPSite rootSite) : base(rootSite)
		{
		}

		#region Overrides of SPQueryManager

		public override bool initOnline()
		{
			// The REST service is checked first; because && short-circuits, base.initOnline is not
			// called when the service reports offline.
			return _rootSite.getConnection(true).SearchRestService.IsOnline() && base.initOnline();
		}

		protected override SearchItem[] GetSearchItems(ContentNode contentNode, string[] urls, SPQuery query, bool includeSubSites)
		{
			try
			{
				string formattedUrls = null;
				// formattedUrls stays null for a null or empty array and is used only in the log
				// text.
				if (urls != null && urls.Length != 0)
				{
					formattedUrls = string.Join(", ", urls);
				}
				using (new BlockBorderLog("GetSearchItems({0}) with query context {1}", formattedUrls, query.getQueryContext()))
				{
					string httpResponseStr = string.Empty;
					// The query goes through the content node's own site connection, not _rootSite
					// as in initOnline and peopleSearch.
					SPSite endSite = (SPSite)contentNode.getSite();
					string queryURL = FormatQuery(contentNode, urls, query, includeSubSites);
					SearchRest searchRest =  endSite.getConnection(true).SearchRestService;
					httpResponseStr = searchRest.Query(queryURL);
					SearchQueryResult SearchResult = new SearchQueryResult();
				    // ProcessDocuments returns null for an empty response, which is why the item
				    // count below is guarded.
				    SearchItem[] searchItems = SearchResult.ProcessDocuments(httpResponseStr, endSite);

					Logger.Debug("GetSearchItems : {0} items found", searchItems != null ? searchItems.Length : 0);
					return searchItems;
				}
			}
            catch (Exception e)
            {
                // Every failure, including XML parse errors, is logged with the node's site name
                // and then rethrown as the exception built by
                // SPUtils.createContentLibraryException.
                Logger.Error("GetSearchItems({0}) for library or site {1} failed", query.getQueryContext(), ((ContentNode)contentNode.getSite()).getName());
                throw SPUtils.createContentLibraryException(e);
            }
		}

		private string FormatQuery(ContentNode contentNode, string[] urls, SPQuery query, bool includeSubSites)
		{
			string sFormatedQuery = String.Empty;
			
			// The branches are tested in this order: library, folder, site without subsites, then
			// everything else. The library and site branches add elements to the caller's query
			// object itself rather than to a copy.
			if (contentNode is ContentLibrary)
			{
				ContentLibrary parentLibrary = (ContentLibrary)contentNode;
				// Library scope is a text match of ListId against the library's id, so no URLs are
				// passed to FormatQuery.
				query.addTextMatchElement(new SearchMetadata("ListId", String.Empty, true, true, "System.Guid"), parentLibrary.getId(), false);
				sFormatedQuery = query.FormatQuery(null, true);
			}
			else if (contentNode is Folder)
				sFormatedQuery = query.FormatQuery(urls, true);
			else if (contentNode is SPSite && !includeSubSites)
			{
				// Uses the node's site and converts its RequestWebUUID to JSON GUID form for an
				// equality match on WebId.
				SPSite rootSite = (SPSite)contentNode.getSite();
				string site_url = ExtJson.toJsonGuid(rootSite.getString("site.RequestWebUUID"));
				query.addEqualsElement(new SearchMetadata("WebId", String.Empty, true, true, "System.Guid"), site_url);
				sFormatedQuery = query.FormatQuery(null, false);
			}
			else
			{
				// Covers a site searched with subsites, whose scope comes from the URLs. For that
				// case the site-location override below supplies the site URL as the only entry.
				sFormatedQuery = query.FormatQuery(urls, false);
			}

			return sFormatedQuery;
			
		}

		protected override string GetSearchLocation(SPLibrary library, Folder folder)
		{
			// Only the folder URL sets the scope; the library argument is not read.
			return folder.getUrl();
		}

	    protected override string[] GetSearchLocation(SPSite site, bool includeSubsites)
	    {
	        // Without subsites this returns null, which leaves the scoping to the WebId
	        // restriction that FormatQuery adds for a site.
	        if (includeSubsites)
	            return new string[] { site.getUrl() };
	        return null;
	    }

	    public override ContentQuery createQuery(String description, QueryLanguage queryLang, bool useEnterpriseSearch)
		{
            // queryLang is ignored; every query this manager creates is an SPKeywordRestQuery
            // bound to the root site.
            return new SPKeywordRestQuery(_rootSite, description, useEnterpriseSearch);
		}

	    protected override UserProfile[] peopleSearch(ContentSite siteArg, ContentQuery queryArg)
	    {
	        // The base call's return value is discarded.
	        base.peopleSearch(siteArg, queryArg);

	        // Formats from a clone of the caller's query; the cast throws InvalidCastException if
	        // the clone is not an SPKeywordRestQuery.
	        SPKeywordRestQuery query = (SPKeywordRestQuery)((SPQuery)queryArg).CloneQuery();
	        SearchRest searchRestServices = _rootSite.getConnection(true).SearchRestService;
	        string queryUrl = query.FormatPeopleQuery(true);
	        string httpResponseStr = searchRestServices.Query(queryUrl);
	        SearchQueryResult SearchResult = new SearchQueryResult();
            var searchResults = SearchResult.ProcessPeople(httpResponseStr, siteArg);
	        // searchResults is never null, because ProcessPeople always returns an array.
	        Logger.Debug("peopleSearch : {0} items found", searchResults.Length);
	        return registerSearchProfiles(searchResults);
	    }
		#endregion
		#endregion

		/// <summary>
		/// Represents a single search result
		/// </summary>
		public class ResultItem : Dictionary<string, string>
        {
			/// <summary>
			/// Keys are compared case-insensitively, so a cell named "rank" is found by the lookup
			/// "Rank".
			/// </summary>
			public ResultItem()
				: base(StringComparer.OrdinalIgnoreCase)
			{
			}

			/// <summary>
			/// Returns null for a missing key instead of throwing KeyNotFoundException.
			/// ProcessDocuments relies on this for optional cells, but it only applies when the
			/// object is accessed as a ResultItem.
			/// </summary>
			public new string this[string key]
			{
				get
				{
					string value;
					if (TryGetValue(key, out value))
						return value;
					return null;
				}
				set { base[key] = value; }
			}
        }

        public class RefinerResult : List<RefinementItem>
        {
            public string Name { get; set; }
        }

        public class RefinementItem
        {
            public long Count { get; set; }
            public string Name { get; set; }
            public string Token { get; set; }
            public string Value { get; set; }
        }

		/// <summary>
		/// Parsing class for Query XML result
		/// </summary>
		public class SearchQueryResult
		{
		    /// <summary>
		    /// Filled by ProcessXml with one ResultItem per row of the primary relevant-results
		    /// table.
		    /// </summary>
		    readonly List<ResultItem> _primaryQueryResult = new List<ResultItem>();
            /// <summary>
            /// Holds one inner list per secondary result element, in document order.
            /// </summary>
            readonly List<List<ResultItem>> _secondaryQueryResults = new List<List<ResultItem>>();
		    								
			public SearchItem[] ProcessDocuments(string httpResponseStr, SPSite site)
			{
				if (CultureUtils.isEmpty(httpResponseStr))
					return null;

				ProcessXml(httpResponseStr);

                var items = new List<SearchItem>();
			    var results = new List<List<ResultItem>>();
			    results.Add(_primaryQueryResult);

			    // Secondary results are added only when the configuration flag is set, and always
			    // after the primary rows.
			    if (GlobalSitesConfiguration.EnableSecondarySearchResults.isTrue())
			        results.AddRange(_secondaryQueryResults);

				foreach (var list in results)
				{
				    foreach (var resultItem in list)
				    {
                        // Rows without a path name are skipped, so empty rows from ProcessXml
                        // never become items.
                        string name = resultItem[SPQueryManager.PathField.name];
                        if (CultureUtils.isEmpty(name))
                            continue;
                        
                        double rank = 0;
                        // If the modified time is missing or unparsable, the item falls back to
                        // the current time.
                        DateTime lmDate = DateTime.Now;
                        long size = 0;

                        CultureUtils.InvTryParse(resultItem["Rank"], out rank);
                        // A missing LastModifiedTime cell reads as null, the parse fails, and the
                        // date falls back to DateTime.Now.
                        if (!CultureUtils.InvTryParse(resultItem["LastModifiedTime"], out lmDate))
                            lmDate = DateTime.Now;
                        CultureUtils.InvTryParse(resultItem["Size"], out size);

                        int iID = 0;
                        // A missing or non-numeric DocId gives an item id of -1.
                        if (!CultureUtils.InvTryParse(resultItem["DocId"], out iID))
                            iID = -1;

                        bool isdoc = Utils.IsTrue(resultItem["isDocument"]);
                        bool isContainer = Utils.IsTrue(resultItem["IsContainer"]);
                        // Example: when IsContainer is false and Size is "1024", isFile is true.
                        // When IsContainer is true, isDocument is false and Size is "0", isFolder
                        // is true. With no Size cell, isFile is false.
                        bool isFile = !isContainer && resultItem["Size"] != null && size >= 0;
                        bool isFolder = isContainer && !isdoc && size == 0;
                        // The whole ResultItem is passed along, so cells not mapped to parameters
                        // are still reachable from the SearchItem.
                        items.Add(new SearchItem(resultItem["Author"], iID, resultItem["Title"], name, resultItem["Description"],
                                                resultItem["HitHighlightedSummary"], rank, size, resultItem["FileType"],
                                                lmDate, isdoc, isFile, isFolder, resultItem["ContentClass"], 
                                                resultItem["UniqueId"], resultItem["SPSiteUrl"], resultItem));
				    }
				}
			    return items.ToArray();
			}

	        public UserProfile[] ProcessPeople(string httpResponseStr, ContentSite site)
            {                
                ProcessXml(httpResponseStr);

                // The capacity matches the primary row count, but duplicates can make the result
                // shorter; secondary results are never used for people.
                var list = new List<UserProfile>(_primaryQueryResult.Count);

                // Profiles are de-duplicated by getId(), and the first occurrence is kept.
                var seenUserAccounts = new Dictionary<string,bool>();
                foreach (var resultItem in _primaryQueryResult)
                {
                        
                    var profile = new SPSearchResultUserProfile(site, resultItem);
                    if(seenUserAccounts.ContainsKey(profile.getId()))
                        continue;

                    seenUserAccounts[profile.getId()] = true;
                    list.Add(profile);
				}
                return list.ToArray();
            }

			void ProcessXml(string httpResponseStr)
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, the parser does not fetch external DTDs or entities referenced
				// by the response.
				doc.XmlResolver = null;
				doc.LoadXml(httpResponseStr);

				XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
				// Every XPath query below uses the "d" prefix, so only elements in this data
				// services namespace match.
				nsmgr.AddNamespace("d", "http://schemas.microsoft.com/ado/2007/08/dataservices");
				
				XmlElement root = doc.DocumentElement;

				if (root != null && root.HasChildNodes) {
					XmlNode propertiesNode = root.SelectSingleNode("d:Properties", nsmgr);

					string querytext = null;
					if (propertiesNode != null && propertiesNode.HasChildNodes) {
						var propertyNodes = propertiesNode.SelectNodes("d:element", nsmgr);

						foreach (XmlNode node in propertyNodes) {
							if (node != null && node.SelectSingleNode("d:Key", nsmgr) != null) {
								if (node.SelectSingleNode("d:Key", nsmgr).InnerText == "SerializedQuery") {
									querytext = node.SelectSingleNode("d:Value", nsmgr).InnerText;
									break;
								}
							}
						}
					}

					// Each step is null-checked, so a response without a primary table adds no
					// rows.
					var primaryNode = root.SelectSingleNode("d:PrimaryQueryResult", nsmgr);
					if (primaryNode != null) {
						XmlNode relevantNode = primaryNode.SelectSingleNode("d:RelevantResults", nsmgr);
						if (relevantNode != null) {
							XmlNode tableNode = relevantNode.SelectSingleNode("d:Table", nsmgr);
							if (tableNode != null && tableNode.HasChildNodes) {
								XmlNode rowsNode = tableNode.SelectSingleNode("d:Rows", nsmgr);
								if (rowsNode != null && rowsNode.HasChildNodes) {
									var elementNodes = rowsNode.SelectNodes("d:element", nsmgr);
									
									foreach (XmlNode node in elementNodes) {
										ResultItem collection = new ResultItem();
                            
										if (node.SelectSingleNode("d:Cells", nsmgr) != null && node.SelectSingleNode("d:Cells", nsmgr).HasChildNodes) {
											var nodes = node.SelectSingleNode("d:Cells", nsmgr).SelectNodes("d:element", nsmgr);

											foreach (XmlNode cellNode in nodes) {
												// Each cell needs both Key and Value children; a
												// repeated key, in any letter case, overwrites the
												// earlier value.
												collection[cellNode.SelectSingleNode("d:Key", nsmgr).InnerText] = cellNode.SelectSingleNode("d:Value", nsmgr).InnerText;
											}
										}

										// A row without cells still adds an empty ResultItem,
										// which ProcessDocuments later skips because it has no
										// name.
										_primaryQueryResult.Add(collection);
									}
								}
							}
						}

					}

					XmlNode secondaryNode = root.SelectSingleNode("d:SecondaryQueryResults", nsmgr);
					if (secondaryNode != null && secondaryNode.HasChildNodes) {
						var elements = secondaryNode.SelectNodes("d:element", nsmgr);
						foreach (XmlNode element in elements) {
                            // A list is created for every secondary element, even one without a
                            // table.
                            List<ResultItem> resCollecttion = new List<ResultItem>();
							XmlNode relevantNode = element.SelectSingleNode("d:RelevantResults", nsmgr);
							if (relevantNode != null) {
								XmlNode tableNode = relevantNode.SelectSingleNode("d:Table", nsmgr);
								if (tableNode != null && tableNode.HasChildNodes) {
									XmlNode rowsNode = tableNode.SelectSingleNode("d:Rows", nsmgr);
									if (rowsNode != null && rowsNode.HasChildNodes) {
										var elementNodes = rowsNode.SelectNodes("d:element", nsmgr);

										foreach (XmlNode node in elementNodes) {
											ResultItem collection = new ResultItem();

											if (node.SelectSingleNode("d:Cells", nsmgr) != null && node.SelectSingleNode("d:Cells", nsmgr).HasChildNodes) {
												var nodes = node.SelectSingleNode("d:Cells", nsmgr).SelectNodes("d:element", nsmgr);

												foreach (XmlNode cellNode in nodes) {
													collection[cellNode.SelectSingleNode("d:Key", nsmgr).InnerText] = cellNode.SelectSingleNode("d:Value", nsmgr).InnerText;
                                    }
                                }

                                resCollecttion.Add(collection);
							}
						}
    }
						}
						// The empty list is still added, so _secondaryQueryResults has one entry
						// per secondary element.
						_secondaryQueryResults.Add(resCollecttion);
					}
                    }
				}
			}
		}
    }
}
