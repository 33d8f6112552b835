/*
 * Turns one SharePoint managed-metadata field's schema row into a field definition, and serves
 * that field's terms to the rest of the library. The constructor reads the field's Customization
 * XML into a term store id, term set id, anchor and flags. It then picks a terms provider: a
 * built-in keyword provider, a suggestions provider, or a custom provider that also adds a
 * validator. Most term calls on the field go straight to that provider. The custom provider shares
 * term sets across instances through a static cache. It loads from the database bridge, then from
 * the server, then updates in the background. Helper types pair a term with its lookup id, match
 * terms by prefix, and stand in a taxonomy service that returns nothing.
 */
using System;
using System.Xml;
using com.daltedor.utils;
using com.daltedor.utils.validation;
using System.Data;
using com.daltedor.obvaro.data;
using com.daltedor.obvaro.bridge;
using com.daltedor.utils.log;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.Properties;
using System.Collections.Generic;
using com.daltedor.configurations;
using com.daltedor.sharepoint.services;
using com.daltedor.contentlibrary.sharepoint.Metadata.Public;
using System.Threading;
namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
	/// <summary>
	/// This class represent one field in sharepoint for row source root
	/// </summary>
	internal class SPFieldInfoTaxonomy : SPFieldDefinition, TaxonomyFieldDefinition, VFFieldDefinition
	{
		#region private members
		/// <summary>
		/// Set from the "SspId" customization property and passed only to the custom and
		/// suggestions providers.
		/// </summary>
		private string _termStoreId;
		private string _termSetId;
        private bool _isPathRendered;
        private bool _open;
		/// <summary>
		/// Set as the inverse of "IsKeyword". It stays false when the property is absent, which
		/// leads to the built-in keyword provider.
		/// </summary>
		private bool _isCustom;
        /// <summary>
        /// Read from the schema row's MultColumn before any customization parsing, so it is set
        /// even when the constructor returns early.
        /// </summary>
        private readonly bool _multValues;
        /// <summary>
        /// Chosen at the end of the constructor. Term lookups, term additions, refreshes and
        /// suggestion keys on this field all go through it.
        /// </summary>
        private readonly SPTermsProviderBase _termsProvider;
        ///  the "AnchorId" attribute for field's term set
        ///  used when added new term in the field above (Is optional)
        ///////////////////////////////////////////////////////
        private string _anchorId;
        /// <summary>
        /// Cache for the name behind TextFieldId, filled on first successful lookup in
        /// getTextFieldName.
        /// </summary>
        private string _textFieldName;
        /// <summary>
        /// Only custom fields load their term set eagerly. For the custom provider this builds the
        /// shared base entry from the database or the server on first use.
        /// </summary>
        public void init()
        {
            if (isCustom())
				getTermSet();
        }
        /// <summary>
        /// For the custom provider this drops its anchored term set and asks for it again with
        /// refresh set, so a background server update starts.
        /// </summary>
        public void refresh()
        {
            _termsProvider.StartTermSetRefresh();
        }
        #endregion

        #region public members

        /// <summary>
        /// Comes from the "TextField" property. While it is empty, isHidden reports the field as
        /// hidden and getTextFieldName returns null.
        /// </summary>
        public string TextFieldId { get; private set; }

		#endregion


		#region FieldDefinition members implementation

        /// <summary>
        /// A null result is never cached. When the id is empty or the library has no field with
        /// that id, the lookup runs again on every call.
        /// </summary>
        public string getTextFieldName()
        {
            if (_textFieldName == null && TextFieldId.NotEmpty())
            {
                var textField = _library.getFieldDefinitionById(TextFieldId);
                if (textField != null)
                    _textFieldName = textField.getName();
            }
            return _textFieldName;
        }

        #endregion

        #region private methods
		
        /// <summary>
		/// This method take the value taken from metadata and fill the variables
		/// </summary>
		/// <param name="name">name of metadata param</param>
		/// <param name="value">Value of metadata param</param>
		private void Fill(string name, string value)
		{
			// Unknown property names are ignored, and a repeated name overwrites the earlier
			// value. Boolean values that fail to parse count as false. So an "IsKeyword" of
			// "False" or of unreadable text makes the field custom, and "True" keeps it a keyword
			// field.
			switch (name)
			{
				case "SspId":
					_termStoreId = value;
					break;
				case "TermSetId":
					_termSetId = value;
					break;
				case "AnchorId":
					_anchorId = value;
					break;
				case "IsPathRendered":
                    _isPathRendered = GetBooleanValue(value);                    
					break;
                case "Open":
                    _open = GetBooleanValue(value);
                    break;
				case "TextField":
					TextFieldId = value; 
					break;
                case "IsKeyword":
                    _isCustom = !GetBooleanValue(value);
                    break;
			}
		}
        #endregion

        #region constructors
		/// <summary>
		/// constructor
		/// </summary>
        /// <param name="tbl">raw data for field</param>
		/// <param name="row">The row</param>
		/// <param name="library"> The Library</param>
		public SPFieldInfoTaxonomy(SharePointListSchemaTable tbl, System.Data.DataRow row, VFContentLibrary library, ContentType contentType)
            : base(tbl, row, library, contentType)
        {
            // The column read here uses a default of false when the row has no usable value.
            _multValues = GetBooleanValue(row, tbl.MultColumn, false);

            // Returning here leaves every customization value at its default and skips choosing a
            // provider.
            XmlNode custom = SelectNode(tbl, row, "Customization");
			if (custom == null)
                return;

            XmlElement properties = custom["ArrayOfProperty"];
            if (properties == null)
                return;

			// Each child must carry both a Name and a Value element. Entries missing either one
			// are skipped without notice.
			foreach (XmlNode prop in properties)
			{
				if (null == prop)
					continue;

				XmlElement name = prop["Name"];
				if (name == null)
					continue;
				string nameStr = name.InnerText;

				XmlElement value = prop["Value"];
				if (value == null)
					continue;
				string valueStr = value.InnerText;

				Fill(nameStr, valueStr);
			}
            // Provider choice: a custom field whose term set is listed for suggestions gets
            // SPSuggestionsProvider and no validator. Any other custom field gets
            // SPCustomTermsProvider plus a TaxonomyValidator for its single or multi setting. A
            // keyword field gets the built-in provider, given only the term set id.
            ContentSite root = library.getSite();
            if(isCustom())
            {
                if(useTermSuggestionsForTermSet(_termSetId))
                {
                    _termsProvider = new SPSuggestionsProvider(root, _termStoreId, _termSetId, _anchorId);
                } else
                {
                    _termsProvider = new SPCustomTermsProvider(root, _termStoreId, _termSetId, _anchorId);
                    _validator.Add(new TaxonomyValidator(_multValues));                    
                }
            }
            else
                _termsProvider = new SPBuiltinTermsProvider(root, _termSetId);                
        }
        #endregion

        #region Utility

        /// <summary>
        /// Boolean.TryParse ignores case, so "true" and "TRUE" both give true. Empty, null or other
        /// text gives false.
        /// </summary>
        private static bool GetBooleanValue(string value)
        {
            bool bValue;
            Boolean.TryParse(value, out bValue);
            return bValue;
        }

	    public override bool IsEmpty(object value)
	    {
	        // Any value that is not an ITerm[] counts as empty, the same as a zero-length array.
	        ITerm[] arr = value as ITerm[];
	        return arr == null || arr.Length == 0;
	    }

	    public bool isCustom()
	    {
	        return _isCustom;
	    }

        public override bool isHidden()
        {
            // The field is hidden when the base rules hide it, or when it has no companion text
            // field id.
            return base.isHidden() || string.IsNullOrEmpty(TextFieldId);
        }

        public override bool isFilterable()
        {
            // Filterable unless the base schema explicitly set it to false.
            return _isFilterable.GetValueOrDefault(true);
        }

        public override bool isSortable()
	    {
	        return true;
	    }

	    public ITerm[] resolveTermIDs(string[] ids)
	    {
	        return _termsProvider.ResolveTermIDs(ids);
	    }

	    public ITermSet getTermSet()
	    {
	        return _termsProvider.GetTermSet();
	    }

	    public bool isMulti()
	    {
	        return _multValues;
	    }

	    public FieldTypeEnum getSingleQueryType()
	    {
	        return FieldTypeEnum.SingleString;
	    }

	    public bool isPathRendered()
	    {
	        return _isPathRendered;
	    }

	    public ITerm[] addTerms(string parentId, string label)
	    {
	        return _termsProvider.AddTerms(parentId, label);
	    }

	    public ITerm[] getTerms(string startString, int matchOptions, bool fromServer)
	    {
	        // The integer is cast to MatchOptions without a range check.
	        return _termsProvider.GetTerms(startString, (MatchOptions) matchOptions, fromServer);
	    }

        public string getTermSetKey()
        {
            return _termsProvider.GetTermSetSuggestionsKey();
        }

        public FieldTypeEnum getSimpleQueryType()
	    {
	        return FieldTypeEnum.SingleString;
	    }

	    /// <summary>
	    /// There are three output shapes. A bare ITerm filters the text field by its term id. Any
	    /// other tag is cast to TermAndLookupId, which throws for other types. With
	    /// UseTextInTermFilters on, the field's own name is matched against the term's path or its
	    /// label, following IsPathRendered. Otherwise the filter uses the lookup id.
	    /// </summary>
	    public override string formatFieldAndValue(object tag)
	    {
	        if (tag is ITerm)
	        {
                return FieldAndValueFormat.format(getTextFieldName(), "Text", ((ITerm)tag).getTermId());
	        }
	        if (SPSiteConfiguration.UseTextInTermFilters.isTrue())
	        {
                ITerm term = ((TermAndLookupId)tag).Term; 
                string value = _isPathRendered? term.getPath(): term.getLabel();
	            return FieldAndValueFormat.xmlFormat(getName(), "Text", value);
	        }
            return FieldAndLooupIdFormat.format(getName(), ((TermAndLookupId)tag).LookupId);
	    }

        /// <summary>
        /// The default is written to the companion text field, not to this field. The value then
        /// read back through this field as a TaxonomyValue is assigned to itself.
        /// </summary>
        internal override void applyDefaultValue(MetadataItemImpl meta)
        {
            if (getDefaultValue() != null)
            {
                meta.setValue(getTextFieldName(), getDefaultValue());
                TaxonomyValue metaValue = meta.getFieldValue(this) as TaxonomyValue;
                metaValue.setValue(metaValue.getValue());
            }
        }

        /// <summary>
        /// A null value is valid, and so is an empty array. A value of another type is invalid and
        /// leaves the previous error message in place. For example, two terms on a single-valued
        /// field fail with SingleTermAllowed. Any term with an empty id fails with
        /// NoValidTermsExist.
        /// </summary>
        internal class TaxonomyValidator : IValidator
        {
            readonly bool _multValues;
            private string _errorMessage;

            public TaxonomyValidator(bool isMulti)
            {
                _multValues = isMulti;
            }
            
            public bool isValid(object value, com.daltedor.utils.IAskUser askUser, IProperties context)
            {
                if (value == null)
                    return true;

                ITerm[] value1 = value as ITerm[];
                if (value1 == null)
                    return false;

                if (!_multValues && value1.Length > 1)
                {
                    _errorMessage = ErrorMessages.SingleTermAllowed;
                    return false;
                }

                foreach (ITerm term in value1)
                {
                    if (string.IsNullOrEmpty(term.getTermId()))
                    {
                        _errorMessage = ErrorMessages.NoValidTermsExist;
                        return false;                    
                    }
                }
                return true;
            }
            public string getErrorMessage()
            {
                return _errorMessage;
            }
        }

        /// <summary>
        /// The configured list is parsed once per process into static fields. For example, "g1; g2"
        /// marks term sets g1 and g2 for suggestions. An entry ending in "true" (any case) turns
        /// suggestions on for all term sets and stops the parse. Entries that are not GUIDs are
        /// logged and skipped. A term set id that is empty gives false, and one that is not a GUID
        /// is logged and also gives false.
        /// </summary>
        private static bool useTermSuggestionsForTermSet(string termSetId)
        {
            if (CultureUtils.isEmpty(termSetId))
                return false;

            if (_largeTermSets == null)
            {
                _largeTermSets = new Dictionary<Guid, bool>();
                foreach (var s in SidebarConfiguration.UseTermSuggestions.getValue(string.Empty).Split(';'))
                {
                    var key = s.Trim();
                    if (string.IsNullOrEmpty(key))
                        continue;
                
                    if (key.EndsWithIgnoreCase("true"))
                    {
                        _allTermSets = true;
                        break;
                    }
                    try
                    {
                        _largeTermSets[new Guid(key)] = true;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(string.Format("Bad term set Id in registry: \"{0}\"", s), ex);
                    }
                }
            }

            try
            {
                bool useSuggestions;
                return _allTermSets || (_largeTermSets.TryGetValue(new Guid(termSetId), out useSuggestions) && useSuggestions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to check suggestion for term set {0}", termSetId);
                return false;
            }
        }

        /// <summary>
        /// Null until the first check builds it. Shared by every taxonomy field in the process.
        /// </summary>
        private static Dictionary<Guid, bool> _largeTermSets = null;
        private static bool _allTermSets;
      
        public bool isOpen()
        {
            return _open;
        }

        public bool useTermSuggestion()
        {
            return useTermSuggestionsForTermSet(_termSetId);
        }
        #endregion
    }

    /// <summary>
    /// Adapts a terms provider to a generic item-suggestion service. Empty input returns no items.
    /// Items are keyed by their lower-cased term id. Matching accepts a label or any synonym that
    /// starts with the text, using the current culture and ignoring case.
    /// </summary>
    internal class SortedStartsWithService: IService<ITerm>
    {
        private readonly SPTermsProviderBase _termProvider;

        internal SortedStartsWithService(SPTermsProviderBase termProvider)
        {
            _termProvider = termProvider;
        }
        public ITerm[] GetItems(string text, int limit)
        {
            if (string.IsNullOrEmpty(text))
                return new ITerm[0];
            // Prefix search goes through the provider's local or server search and is capped by
            // limit.
            return _termProvider.GetAllTerms(text, MatchOptions.StartsWith, limit);
        }

        public string GetKey(ITerm item)
        {
            return item.getTermId().ToLowerInvariant();
        }

        public string CacheKey
        {
            get
            {
                return _termProvider.GetTermSetSuggestionsKey();
            }
        }

        public bool IsMatch(ITerm item, string text)
        {
            if (item.getLabel().StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                return true;

            foreach (string synonym in item.getSynonyms())
            {
                if (synonym.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                    return true;
            }
            return false;
        }

    }

    /// <summary>
    /// Every member returns an empty array or zero and touches no server.
    /// </summary>
    class EmptyTaxonomyService : SharePointConnection.ITaxonomyService
    {

        public ITermData[] GetKeywordTermsByGuids(ITermSetData termSetData, string[] termIds)
        {
            return new ITermData[0];
        }

        public ITermData[] GetTermsByLabel(ITermSetData termSetData, string label)
        {
            return new ITermData[0];
        }

        public ITermData[] GetTermsByLabel(ITermSetData termSetData, string label, StringMatchOption matchOption, int resultCollectionSize, string termId, bool addIfNotFound)
        {
            return new ITermData[0];            
        }

        public ITermData[] AddTerm(ICustomTermSetData termSetData, string sharedServiceId, string newTerm, string parentTermId)
        {
            return new ITermData[0];
        }

        public int GetTermSets(ICustomTermSetData termSetData, string termStoreId, bool isNew)
        {
            return 0;
        }
    }

	/// <summary>
	/// Serves keyword terms for a term set keyed by id and site URL. All providers with the same
	/// key share one SPTermSet from a static cache. For example, id X on site URL U gives the key
	/// "EnterpriseKeywords-X-U".
	/// </summary>
	class SPBuiltinTermsProvider : SPTermsProviderBase
    {
        private readonly SPTermSet _termSet;
        private readonly string _termSetId;
        private readonly string _termSetKey;

        public override int GetManagedKeywordsMaxResultSize()
        {
            // Caps result size when reading the predefined terms of the enterprise keywords term
            // set.
            return 20; // limited when get predefined terms of enterprise keywords termset
        }

        /// <summary>
        /// Uses the all-zero id. GetAllTerms then sends no term set id to the service.
        /// </summary>
        public SPBuiltinTermsProvider(ContentSite root)
            : this(root, "00000000-0000-0000-0000-000000000000")
        {
        }

        static readonly LookupDictionary<string, SPTermSet> TermSetsCache = new LookupDictionary<string, SPTermSet> ();
        public SPBuiltinTermsProvider(ContentSite root, string termSetId)
            : base(root)
        {
            _termSetId = termSetId;
            _termSetKey = "EnterpriseKeywords-" + termSetId + "-" + root.getUrl();
            _termSet =
                TermSetsCache.getValue(_termSetKey, key => new SPTermSet());
        }

        /// <summary>
        /// Creates nothing itself. It searches the service by label, and parentId is not used.
        /// </summary>
        protected override ITermData[] protectedAddTerms(string parentId, string label)
        {
            return TaxonomyService.GetTermsByLabel(_termSet, label);
        }

        public override ISPTermSet GetTermSet(bool refresh)
        {
            return _termSet;
        }

        public override ITermSet GetLabelsCache()
        {
            return _termSet;
        }

        public override string GetTermSetSuggestionsKey()
        {
            return _termSetKey;
        }

        public override ITerm[] GetAllTerms(string startString, MatchOptions matchOptions, int limit)
        {
            // StartsWith maps to a prefix search, and every other match option maps to an exact
            // match. The last argument asks the service not to add missing labels.
            ITermData[] terms = TaxonomyService.GetTermsByLabel(_termSet, startString, matchOptions == MatchOptions.StartsWith ? StringMatchOption.StartsWith : StringMatchOption.ExactMatch, limit, "00000000-0000-0000-0000-000000000000".Equals(_termSetId) ? null : _termSetId, false);
            return _termSet.GetTerms(terms);
        }

        public override ITerm[] ResolveTermIDs(string[] ids)
        {
            return ResolveTermIDs(ids, _termSet, true);
        }
    }

    /// <summary>
    /// Loads a custom term set once per cache key and shares it across providers. It tries the
    /// database bridge first, then the server, and keeps the shared copy current with background
    /// incremental updates.
    /// </summary>
    class SPCustomTermsProvider: SPTermsProviderBase
    {
        private ISPTermSet _termSet;
        private readonly string _termStoreId;
        private readonly string _termSetId;
        private readonly string _anchorId;
        private readonly string _termSetCacheKey;
        private readonly string _termSetSuggestionsKey;
        private readonly string _siteKey = string.Empty;

        public SPCustomTermsProvider(ContentSite root, string termStoreId, string termSetId)
            : this(root, termStoreId, termSetId, "00000000-0000-0000-0000-000000000000")
        {
        }

        static readonly LookupDictionary<string, SPCustomTermSet> TermSetsCache = new LookupDictionary<string, SPCustomTermSet> ();
        /// <summary>
        /// The site key comes from the sharing scope: Host uses the URL's root site plus '/',
        /// RootSite uses the site URL plus '/', and any other scope uses nothing. For example, with
        /// RootSite, URL U, term set T and anchor A, the cache key is "U/T" and the suggestions key
        /// is "U/A". An empty anchor falls back to the all-zero id, so the suggestions key then
        /// equals the cache key.
        /// </summary>
        public SPCustomTermsProvider(ContentSite root, string termStoreId, string termSetId, string anchorId)
            : base(root)
        {
            _termStoreId = termStoreId;
            _termSetId = termSetId;
            _anchorId = anchorId.NotEmpty()? anchorId: "00000000-0000-0000-0000-000000000000";

            if (TermSetsSharingScope.fromSettings() == TermSetsSharingScope.Host)
                _siteKey = root.getUrl().getRootSite() + '/';
            else if (TermSetsSharingScope.fromSettings() == TermSetsSharingScope.RootSite)
                _siteKey = root.getUrl() + '/';
            else _siteKey = string.Empty;
         
            _termSetCacheKey = _siteKey + _termSetId;
            _termSetSuggestionsKey = _anchorId == "00000000-0000-0000-0000-000000000000"
                                         ? _termSetCacheKey
                                         : _siteKey + anchorId;
        }
        
        protected override ITermData[] protectedAddTerms(string parentId, string label)
        {
            return TaxonomyService.AddTerm((ICustomTermSetData)GetTermSetData(), _termStoreId, label, parentId);                
        }

        /// <summary>
        /// The UI culture name keys database rows, so saved term sets are kept per culture.
        /// </summary>
        private string getExternalKeyForDB()
        {
            return System.Globalization.CultureInfo.CurrentUICulture.Name;
        }
        /// <summary>
        /// Once built, the anchored set is returned as-is and refresh has no effect until
        /// StartTermSetRefresh clears it. The shared "&lt;key&gt;.Base" entry is built once. It
        /// comes from the database if rows exist, else a full server read (stamp 0, new), else an
        /// empty set. The anchored wrapper reads the base entry through a delegate, so later swaps
        /// made by the background update are seen. A base set not yet confirmed by the server
        /// triggers an update.
        /// </summary>
        public override ISPTermSet GetTermSet(bool refresh)
        {
            if (_termSet != null)
                return _termSet;

            Logger.Debug("Initialize term set '{0}'.", _termSetCacheKey);

            var baseKey = _termSetCacheKey + ".Base";
            var rootTermSet = TermSetsCache.getValue(baseKey, key =>
            {
                var termSetSaver = BridgeContainer.GetBridge<IViewItemPersister>();
                if (termSetSaver != null)
                {
                    try
                    {
                        Logger.Debug("Read term set '{0}' from DB.", _termSetCacheKey);
                        var termSetData = new SPCustomTermSet(_termSetId);

                        bool termSetExists = termSetSaver.readTerms(termSetData, _siteKey, getExternalKeyForDB());

                        Logger.Debug("End read term set '{0}' from DB with result: {1}.", _termSetCacheKey, termSetExists);

                        if (termSetExists)
                            return termSetData;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "DB reader failed for termset '{0}'.", _termSetCacheKey);
                    }
                }
                return getNewTermsetFromServer(0, true) ?? new SPCustomTermSet(_termSetId);
            });
            
            _termSet = new SPCustomTermSet.Anchored(_anchorId, rootTermSet, () => TermSetsCache.getValue(baseKey));            
            if (refresh || !rootTermSet.isFromServer())
                AsyncUpdateTermSet(rootTermSet, baseKey);
            return _termSet;
        }


	  /// <summary>
	  /// The previous value of the update key is captured before the thread starts. In the thread
	  /// it is removed only if missing or still equal to the root set, so a newer fetch is not
	  /// thrown away. The factory fetches changes since the root's server stamp. Only the thread
	  /// that swaps the base entry from rootTermSet to the new set clears expired caches.
	  /// </summary>
	  private void AsyncUpdateTermSet(SPCustomTermSet rootTermSet, string baseKey)
	  {
            Logger.Debug("Update term set '{0}'.", _termSetCacheKey);
            var prevVal = TermSetsCache.getValue(_termSetCacheKey);

	        Localize.StartThread(delegate
	        {
	            if (prevVal == null || prevVal == rootTermSet)
                    TermSetsCache.compareRemoveValue(_termSetCacheKey, prevVal);

                Logger.Debug("Fetching term set '{0}'.", _termSetCacheKey);
                var newRtsVal = TermSetsCache.getValue(_termSetCacheKey, key => getNewTermsetFromServer(rootTermSet.getServerStamp(), false));
                if (newRtsVal != null)
                {
                    if (ReferenceEquals(rootTermSet, TermSetsCache.compareExchangeValue(baseKey, newRtsVal, rootTermSet)))
                    {
                        Logger.Debug("Finished updating term set '{0}',", _termSetCacheKey);
                        
                        ClearExpireCache();
                    }
                    else
                    {
                        Logger.Debug("Another thread updated term set '{0}',", _termSetCacheKey);
                    }
                }
                else if (!rootTermSet.isFromServer())
                {
                    // No changes in server updated by DB only 
                    rootTermSet.setFromServer();
                    Logger.Debug("No server update for term set '{0}',", _termSetCacheKey);
                }
	        });            
      }

        /// <summary>
        /// A result of 0 means unchanged only for an incremental read (isNew false), and then null
        /// is returned. A full read returns the set even with 0. Exceptions are logged and give
        /// null. A set that comes back is marked from-server and saved to the database on another
        /// thread.
        /// </summary>
        protected virtual SPCustomTermSet getNewTermsetFromServer(long timeStamp, bool isNew)
        {
            Logger.Debug("Get term set '{0}' from server", _termSetCacheKey);
            var kts = new SPCustomTermSet(_termSetId);
            kts.setServerTimeStanp(timeStamp);
            try
            {
                int result = TaxonomyService.GetTermSets(kts, _termStoreId, isNew);
                if (result == 0 && !isNew)
                {
                    Logger.Debug("termSetData '{0}' is up-to-date", _termSetCacheKey);
                    return null;
                }
            } catch (Exception ex)
            {
                Logger.Error(ex, "Reading termset '{0}' from server failed.", _termSetCacheKey);
                return null;
            }
            Logger.Debug("End get term set '{0}' from server", _termSetCacheKey);
            
            kts.setFromServer();
            asyncSaveToDB(kts);
            return kts;
        }

	  /// <summary>
	  /// Nothing is saved when no persister bridge is registered. The save runs on its own thread
	  /// under the same site key and culture used for reading.
	  /// </summary>
	  private void asyncSaveToDB(ICustomTermSetData termSetData)
        {
            ThreadStart saveWorker = null;
            var termSetSaver = BridgeContainer.GetBridge<IViewItemPersister>();
            if (termSetSaver != null)
            {
                Logger.Debug("Begin save term set '{0}' to DB", _termSetCacheKey);
                if(saveWorker == null) saveWorker = () => termSetSaver.saveTerms(termSetData, _siteKey, getExternalKeyForDB());
                Localize.StartThread(saveWorker);
            }
        }

        public override void StartTermSetRefresh()
        {
            StartTermSetRefresh(false);
        }

        /// <summary>
        /// With removeFromStaticCache, the base entry and the update entry are removed if they
        /// still hold the values just read. The next GetTermSet then reloads from the database or
        /// the server. Either way the anchored set is dropped and rebuilt with refresh set, which
        /// starts a background update before the base refresh runs.
        /// </summary>
        public void StartTermSetRefresh(bool removeFromStaticCache)
        {
            if (removeFromStaticCache)
            {
                string baseKey = _termSetCacheKey + ".Base";
                var oldRtsVal = TermSetsCache.getValue(baseKey);
                if (oldRtsVal != null)
                    TermSetsCache.compareRemoveValue(baseKey, oldRtsVal);

                oldRtsVal = TermSetsCache.getValue(_termSetCacheKey);
                if (oldRtsVal != null)
                    TermSetsCache.compareRemoveValue(_termSetCacheKey, oldRtsVal);
            }

            _termSet = null;
            GetTermSet(true);
            base.StartTermSetRefresh();
        }

        public override ITermSet GetLabelsCache()
        {
            return GetTermSet();
        }

        public override string GetTermSetSuggestionsKey()
        {
            return _termSetSuggestionsKey;
        }

        public override ITerm[] GetAllTerms(string startString, MatchOptions matchOptions, int limit)
        {
            // Searches only the locally held term set, which may still be the database copy while
            // an update runs.
            return GetTermSet().getTermsByLabel(startString, matchOptions, limit);
        }

        public override ITerm[] ResolveTermIDs(string[] ids)
        {
            return ResolveTermIDs(ids, GetTermSet(), false);
        }
    }

    /// <summary>
    /// Pairs a term with its list lookup id for filter formatting. Comparison, equality and hashing
    /// use the Term alone, so two entries with different LookupId values but equal terms are equal.
    /// CompareTo accepts either a TermAndLookupId or a bare ITerm. Any other type throws on the
    /// cast.
    /// </summary>
    internal class TermAndLookupId : IComparable
    {
        public int LookupId;
        public ITerm Term;

        public int CompareTo(object obj)
        {
            var term = (obj is TermAndLookupId) ? ((TermAndLookupId)obj).Term : (ITerm)obj;
            return Term.CompareTo(term);
        }
        public override string ToString()
        {
            return Term.ToString();
        }
        public override bool Equals(object obj)
        {
            return CompareTo(obj) == 0;
        }
        public override int GetHashCode()
        {
            return Term.GetHashCode();
        }


    }
}
