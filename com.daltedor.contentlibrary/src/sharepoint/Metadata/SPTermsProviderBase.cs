/*
 * Provides the shared term lookup and term creation flow for SharePoint taxonomy providers.
 * Subclasses supply the term set, server queries and the actual creation step. Prefix queries go
 * through a SuggestionsManager built over a SortedStartsWithService for this provider, while exact
 * queries go to GetAllTerms or the labels cache. AddTerms wraps the subclass's creation step,
 * turning the returned data into terms of the term set and removing their labels and synonyms from
 * the suggestions manager.
 */
using com.daltedor.contentlibrary.metadata;
using com.daltedor.obvaro.data;
using static com.daltedor.sharepoint.services.SharePointConnection;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System;
using System.Collections.Generic;

namespace com.daltedor.contentlibrary.sharepoint.Metadata {

    internal abstract class SPTermsProviderBase {

        protected abstract ITermData[] protectedAddTerms(string parentId, string label);

        private readonly SuggestionsManager<ITerm> _startsWithManager;
        private ITaxonomyService _TaxonomyService;

        /// <summary>
        /// Throws on a null root. A non-SharePoint root gets an EmptyTaxonomyService.
        /// GetManagedKeywordsMaxResultSize is virtual and called here, so an override runs before
        /// the derived constructor body.
        /// </summary>
        protected SPTermsProviderBase(ContentSite root) {
            if (root == null) throw new ArgumentException("root cannot be null!");
            TaxonomyService = ((root is SPSite) ? ((SPSite)root).getConnection(false).Taxonomy : new EmptyTaxonomyService());
            _startsWithManager = new SuggestionsManager<ITerm>(new SortedStartsWithService(this), GetManagedKeywordsMaxResultSize(), 1);
        }

        #region

        public ITerm[] AddTerms(string parentId, string label) {
            ITermData[] termsdata = protectedAddTerms(parentId, label);

            // Converts the created term data into terms of the current term set before the
            // suggestions are updated.
            var terms = GetTermSet().GetTerms(termsdata);

            foreach (var item in terms) {
                RemoveSuggestions(item);
            }
            return terms;
        }

        #endregion

        /// <summary>
        /// Removes the label and each synonym from the starts-with manager, so suggestions for
        /// those strings no longer include old entries.
        /// </summary>
        private void RemoveSuggestions(ITerm term) {
            _startsWithManager.RemoveFromSuggestions(term.getLabel());

            string[] synmsArray = term.getSynonyms();
            foreach (string item in synmsArray) {
                _startsWithManager.RemoveFromSuggestions(item);
            }
        }

        #region

        public ISPTermSet GetTermSet() {
            return GetTermSet(false);
        }

        public ITermSetData GetTermSetData() {
            return GetTermSet().GetTermSetData();
        }

        public virtual void StartTermSetRefresh() {
            ClearExpireCache();
        }

        public abstract ITerm[] ResolveTermIDs(string[] ids);

        /// <summary>
        /// Ids already in termSet come first in the result, followed by any fetched from the
        /// server, so the order can differ from ids. Without fromServer, missing ids are simply
        /// left out.
        /// </summary>
        protected ITerm[] ResolveTermIDs(String[] ids, ISPTermSet termSet, Boolean fromServer) {
            List<ITerm> terms = new List<ITerm>();
            List<String> missing = new List<String>();
            foreach (String id in ids) {
                ITerm t = termSet.getTerm(id);
                if (t != null) {
                    terms.Add(t);
                } else {
                    missing.Add(id);
                }
            }
            if (fromServer && missing.Count > 0) {
                ITermData[] terms_ = TaxonomyService.GetKeywordTermsByGuids(GetTermSetData(), missing.ToArray());
                terms.AddRange(GetTermSet().GetTerms(terms_));
            }
            return terms.ToArray();
        }

        public abstract ISPTermSet GetTermSet(Boolean refresh);

        /// <summary>
        /// providers can return the term set instance that is maintained by the provider
        /// to expose a generic way to add terms to it
        /// </summary>
        public abstract ITermSet GetLabelsCache();

        /// <summary>
        /// Any option other than StartsWith is handled as an exact match. The cached prefix path
        /// returns an empty array rather than null when nothing is cached.
        /// </summary>
        public ITerm[] GetTerms(string startString, MatchOptions matchOptions, bool fromServer) {
            if (matchOptions == MatchOptions.StartsWith) {
                if (fromServer)
                    return _startsWithManager.GetSuggestions(startString, GetManagedKeywordsMaxResultSize());
                else
                    return _startsWithManager.GetCachedSuggestions(startString) ?? new ITerm[0];
            } else {
                if (fromServer)
                    return GetAllTerms(startString, MatchOptions.ExactMatch, GetManagedKeywordsMaxResultSize());
                else
                    return GetLabelsCache().getTermsByLabel(startString, MatchOptions.ExactMatch, GetManagedKeywordsMaxResultSize());
            }
        }

        public abstract string GetTermSetSuggestionsKey();

        public abstract ITerm[] GetAllTerms(string startString, MatchOptions matchOptions, int limit);

        /// <summary>
        /// cache clearing has to be triggered externally e.g. from a singleton when a site property does change
        /// </summary>
        protected void ClearExpireCache() {
            _startsWithManager.ClearExpireCache();
        }

        #endregion

        protected ITaxonomyService TaxonomyService {
            get { return _TaxonomyService; }
            private set { _TaxonomyService = value; }
        }

        /// <summary>
        /// Caps the size of the suggestions manager and every server or cache query made through
        /// GetTerms.
        /// </summary>
        public virtual int GetManagedKeywordsMaxResultSize() {
            return 50;
        }
    }
}
