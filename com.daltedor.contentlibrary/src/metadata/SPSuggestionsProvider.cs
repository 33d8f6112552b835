/*
 * Fetches managed-metadata term suggestions and term details from a SharePoint site over JSON
 * requests. Every term it parses is registered into a term set shared through a static cache,
 * keyed by term set id plus site URL. GetAllTerms posts a suggestions request for a prefix and
 * caches the last result per prefix under a lock. ResolveTermIDs fetches terms by id and keeps
 * only those belonging to this term set. protectedAddTerms creates a term, then clears the cache
 * and runs a fresh suggestions query to find the created term and return it.
 */
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.obvaro.data;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace com.daltedor.contentlibrary.metadata {
    internal class SPSuggestionsProvider : SPTermsProviderBase {

        /// <summary>
        /// Static, so every provider for the same term set and site URL looks up the same SPTermSet
        /// entry for the life of the process.
        /// </summary>
        private static readonly LookupDictionary<String, SPTermSet> TermSetsCache = new LookupDictionary<String, SPTermSet>();

        private readonly SPSite _root;
        private readonly SPTermSet _termSet;
        private readonly String _termSetId;
        private readonly String _termSetKey;
        /// <summary>
        /// Reused across calls. GetAllTerms overwrites its start field, and that field doubles as
        /// the key for _termsCache.
        /// </summary>
        private SuggestionsRequest _request;
        /// <summary>
        /// Holds the result for the last start string only; null forces the next GetAllTerms to
        /// query the server.
        /// </summary>
        private ITerm[] _termsCache;

        #region Constructors
        public SPSuggestionsProvider(ContentSite root, string termStoreId, string termSetId)
            : this(root, termStoreId, termSetId, "00000000-0000-0000-0000-000000000000") {
        }

        /// <summary>
        /// Throws when root is not an SPSite. The request's language id is taken from the culture
        /// current at construction, not at query time.
        /// </summary>
        public SPSuggestionsProvider(ContentSite root, String termStoreId, String termSetId, String anchorId)
            : base(root) {
            if (!(root is SPSite)) {
                throw new Exception("Not an SPSite");
            }
            _root = (SPSite)root;
            _termSetId = termSetId;

            _termSetKey = "SuggestionsTermSets-" + termSetId + "-" + root.getUrl();

            _termSet = TermSetsCache.getValue(_termSetKey, (x) => new SPTermSet());

            _request = new SuggestionsRequest();
            _request.sspList = termStoreId;
            _request.termSetList = termSetId;
            _request.anchorId = anchorId;

            _request.lcid = CultureInfo.CurrentCulture.LCID;
            _request.isAddTerms = false;
            _request.excludedTermset = Guid.Empty.ToString();
        }
        #endregion

        /// <summary>
        /// Serialized on the instance, because _request.start and _termsCache are shared state. The
        /// matchOptions and limit arguments take no part in the request or the cache check.
        /// </summary>
        public override ITerm[] GetAllTerms(String startString, MatchOptions matchOptions, int limit) {
            lock (this) {
                // A repeat call with the same start string returns the cached array without a
                // network call.
                if (_termsCache != null && startString.Equals(_request.start)) {
                    return _termsCache;
                }
                _termsCache = null;
                List<ITerm> terms = new List<ITerm>();
                _request.start = startString;
                try {
                    IDictionary<String, Object> response = _root.postJsonRequest(SuggestionsRequest.URL,
                            JsonSerializer.serialize<SuggestionsRequest>(_request));
                    if (response != null) {
                        SuggestionsReply reply = JsonSerializer.deserialize<SuggestionsReply>(response);
                        if (reply != null && reply.d != null && reply.d.Groups != null) {
                            foreach (Group group in reply.d.Groups) {
                                foreach (Suggestion s in group.Suggestions) {
                                    String labelId = s.Id;
                                    if (!string.IsNullOrEmpty(labelId)) {
                                        String[] labelIdSplit = labelId.Split('|');
                                        // Keeps the text after the last '|' in lower case. For
                                        // example, "a|B-12" becomes "b-12"; an id without '|' is
                                        // just lower-cased.
                                        labelId = labelIdSplit[labelIdSplit.Length - 1].ToLower();
                                    }
                                    String path = s.Paths != null ? s.Paths[0] : string.Empty;
                                    String pathAncestorIds = string.Empty;
                                    if (!String.IsNullOrEmpty(path)) {
                                        // Worked example: ";abc:Fruit:Apple;" becomes
                                        // "abc:Fruit:Apple", pathAncestorIds becomes "abc", d goes
                                        // from 3 to 4, and path becomes "Fruit:Apple". With no ':'
                                        // present, path ends up empty.
                                        path = path.Substring(1, path.Length - 2); // strip leading and ending ";"
                                        pathAncestorIds = path;
                                        pathAncestorIds = pathAncestorIds.Split(':')[0]; // remove label from path
                                        int d = pathAncestorIds.Length;
                                        if (d < path.Length) d++; // remove "termSet" + ";"
                                        path = path.Substring(d);
                                    }

                                    // Registers the term in the shared term set and uses the
                                    // instance returned by addTerm, not a new one, for both the
                                    // synonyms and the result.
                                    ITerm term = (ITerm)_termSet.addTerm(pathAncestorIds, labelId,
                                            s.DefaultLabel, path, s.Description, true);
                                    // Synonyms arrive as one ';'-separated string; a null string
                                    // becomes an empty list.
                                    _termSet.setSynonyms((ITermData)term, s.Synonyms == null ? new String[0] : s.Synonyms.Split(';'));
                                    terms.Add(term);
                                }
                            }
                        }
                    }
                } catch (Exception e) {
                    Logger.Error(e, "Failed getting suggestions");
                    // On failure, the terms parsed so far are returned and _termsCache stays null,
                    // so the next call with the same prefix retries the server.
                    return terms.ToArray();
                }
                _termsCache = terms.ToArray();
                return _termsCache;
            }
        }

        public override ITermSet GetLabelsCache() {
            return _termSet;
        }

        public override ISPTermSet GetTermSet(bool refresh) {
            return _termSet;
        }

        public override string GetTermSetSuggestionsKey() {
            return _termSetKey;
        }

        /// <summary>
        /// An empty id array returns an empty result without any request. Errors are logged and
        /// yield whatever terms were collected before the failure.
        /// </summary>
        public override ITerm[] ResolveTermIDs(string[] ids) {

            var terms = new LinkedList<ITerm>();
            if (ids.Length > 0) {
                try {
                    CSOMGetTerm getTerm = new CSOMGetTerm(ids);

                    Object[] results = ExtJson.readJsonArray(((RESTConnection)_root.getConnection(true)).postRestRequest(_root.getUrl() +
                        "/_vti_bin/client.svc/ProcessQuery", false, getTerm.toXML()));
                    if (results != null) {
                        foreach (var result in results.OfType<IDictionary<String, Object>>()) {
                            TermsCollection terms1 = JsonSerializer.deserialize<TermsCollection>(result);
                            if (CultureUtils.EqualsIgnoreCase(terms1._ObjectType_, "SP.Taxonomy.TermCollection")) {
                                foreach (CSOMTerm term in terms1._Child_Items_) {
                                    // Takes 36 characters starting at offset 6 of the returned id,
                                    // so it can be compared with _termSetId ignoring case.
                                    String termSetId = term.TermSet.Id.Substring(6, 36);
                                    if (!CultureUtils.EqualsIgnoreCase(termSetId, _termSetId)) { // no synchronized MMD
                                        continue;
                                    }
                                    String path = term.PathOfTerm;
                                    // Drops the term's own name from its path. For example,
                                    // "Fruit;Apple" becomes "Fruit:Apple", then "Fruit". A path
                                    // without a separator becomes empty.
                                    path = path.Replace(';', ':');
                                    int d = path.LastIndexOf(':');
                                    if (d == -1) d = 0;
                                    path = path.Substring(0, d);
                                    ITerm t = (ITerm)_termSet.addTerm(String.Empty, term.Id.Substring(6, 36),
                                            term.Name, path, term.Description, true);
                                    terms.AddLast(t);
                                }
                            }
                        }
                    }
                } catch (Exception e) {
                    Logger.Error(e, "Failed resolving term ids");
                }
            }
            return Coll.toArray<ITerm>(terms);
        }

        /// <summary>
        /// Returns an empty array both when the server reports an error and when the created term
        /// cannot be found again.
        /// </summary>
        protected override ITermData[] protectedAddTerms(string parentId, string label) {
            CreateTaxonomyItemRequest request = new CreateTaxonomyItemRequest();
            request.sspId = _request.sspList;
            request.termsetId = _termSetId;
            request.parentId = parentId;
            request.newName = label;
            request.parentType = 3;

            IDictionary<String, Object> response = _root.postJsonRequest(CreateTaxonomyItemRequest.URL,
                    JsonSerializer.serialize<CreateTaxonomyItemRequest>(request));

            ReturnObjectReply deserializedResponse = JsonSerializer.deserialize<ReturnObjectReply>(response);

            if (deserializedResponse != null) {
                if (deserializedResponse.d != null && !string.IsNullOrEmpty(deserializedResponse.d.Error)) {
                    Logger.Error("Failed to create term: " + deserializedResponse.d.Error);
                } else if (deserializedResponse.d != null &&
                    deserializedResponse.d.Content != null) {
                    // The cache is cleared first. Otherwise, GetAllTerms would return a cached
                    // result for the same start string that predates the new term.
                    lock (this) {
                        _termsCache = null;
                    }
                    ITerm[] termsStartsWith = GetAllTerms(label, MatchOptions.ExactMatch, 10);
                    foreach (ITerm term in termsStartsWith) {
                        // Matches by the id returned from the create call against the ids of the
                        // freshly queried terms, ignoring case.
                        if (CultureUtils.EqualsIgnoreCase(term.getTermId(), deserializedResponse.d.Content[0].Id)) {
                            return new ITermData[] { _termSet.addTerm(term) };
                        }
                    }
                }
            }
            return new ITermData[] { };
        }
    }
}
