/*
 * Wraps a term set whose terms are SPCustomTerm objects and adds a root term, merged-term
 * redirects and parent links that are resolved once a reading session ends. While terms are read,
 * setParentId only queues child and parent-id pairs; endReadingSession links them after every term
 * exists, then hands off to the base class. Term lookup checks the root id first, then ids of
 * merged terms, then the base set. The nested Anchored view limits lookups to the subtree under
 * one anchor term, and re-fetches the term set through a delegate at most once per 10 ms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.obvaro.data;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.obvaro.bridge;

namespace com.daltedor.contentlibrary.sharepoint.Metadata.Public {
    public class SPCustomTermSet : SPTermSet, ICustomTermSetData {

        /// <summary>
        /// Fixed at construction and reported back by getTermSetId.
        /// </summary>
        readonly string _termSetId;
        private long _serverStamp;
        private bool _isFromServer;
        private string _name;
        private ICustomTerm _root;

        /// <summary>
        /// Maps each merged-away term id to the term that replaced it, so old ids still resolve
        /// through getTerm.
        /// </summary>
        private readonly IDictionary<Guid,ITerm> _mergedTerms = new  Dictionary<Guid,ITerm>();
        /// <summary>
        /// Flat list of alternating entries: a child term at even indexes and its parent id string
        /// at the next odd index. It is filled by setParentId and emptied by endReadingSession.
        /// </summary>
        private readonly ArrayList _tempParentsMap = new ArrayList();
        
        /// <summary>
        /// The name starts as a placeholder, which also creates a root term until setName is called
        /// with the real name.
        /// </summary>
        public SPCustomTermSet(string termSetId) {
            _termSetId = termSetId;
            setName(DisplayStrings.TermSetNotReady);
        }
        public long getServerStamp() {
            return _serverStamp;
        }
        public bool isFromServer()
        {
            return _isFromServer;
        }

        public void setFromServer()
        {
            _isFromServer = true;
        }
        public override ITermData addTerm(string termSetName, String sTermId, String label, String path, string description, bool isAvailableForTagging) {
            return base.addTerm(termSetName,sTermId,label,path,description,isAvailableForTagging);
        }
        public override void startReadingSession()
        {
            base.startReadingSession();
        }

        public override string getName() {
            return _name;
        }

        override protected ITerm CreateTerm(string termSetName, Guid termId, string label, string path, string description, bool isAvailableForTagging) {
            return new SPCustomTerm(termSetName, termId, label, path, description, isAvailableForTagging);
        }

        public  override ITerm getTerm(string termId) {
            // The all-zero id names the root term built in setName, so it never reaches the merged
            // or base lookups.
            if ("00000000-0000-0000-0000-000000000000" == termId) return _root;
            ITerm term; 
            // TryGetValue leaves term null when the id was never merged, which lets the ?? fall
            // through to the base lookup.
            _mergedTerms.TryGetValue(toGuid(termId),out term); // need to return null if not exist
            return term ?? base.getTerm(termId);
        }

        public ICustomTermData[] getTermsData() {
            var values = _terms.Values;
            // The array is typed SPCustomTerm, so every stored term must be one; the CreateTerm
            // override produces that type.
            var result = new SPCustomTerm[values.Count];
            values.CopyTo(result, 0);
            return result;
        }

        public void setName(string name) {
            _name = name;
            // Each rename replaces the root object, so parent links resolved in endReadingSession
            // attach to whichever root exists at that time.
            _root = new SPCustomTerm(Guid.Empty, _name);
        }

        
        public void setServerTimeStanp(long serverTimeStanp) {
            _serverStamp = serverTimeStanp;
        }

        public void addMergedTerm(ICustomTermData term, String oldTerm) {
            // Dictionary.Add throws if the same old id is merged twice.
            _mergedTerms.Add(toGuid(oldTerm), (ITerm)term);
        }

        public void setParentId(ICustomTermData term, String parentId) {
	        // Two entries per call keep the child-then-parent pairing that endReadingSession steps
	        // through two at a time.
	        _tempParentsMap.Add(term);
	        _tempParentsMap.Add(parentId);
        }

        public void setOrder(ICustomTermData term, int order) {
            ((SPCustomTerm) term).setOrder(order);
        }

        public String getTermSetId() {
            return _termSetId;
        }

        public long getServerTimeStanp() {
            return _serverStamp;
        }

        public MergedTermData[] getMergedTerms() {
            var mergedTerms = new List<MergedTermData>(_mergedTerms.Count);
            foreach(var pair in _mergedTerms) {
                // Each entry pairs the old id string with the id of the term that now stands for
                // it.
                mergedTerms.Add(new MergedTermData(toString(pair.Key), pair.Value.getTermId()));
            }
            return mergedTerms.ToArray();
        }

        public override void endReadingSession() {
            for (int i = 0; i < _tempParentsMap.Count; i += 2) {
                var child = _tempParentsMap[i] as SPCustomTerm;
                // Resolving through getTerm lets the parent id be the root id or a merged id. An
                // id that finds nothing leaves the child without a new parent.
                var parent = getTerm(_tempParentsMap[i + 1] as string) as SPCustomTerm;
                if (parent!=null) child.SetParent(parent);
            }
            // Clearing before the base call keeps pairs from being applied again in a later
            // session.
            _tempParentsMap.Clear();
            base.endReadingSession();
        }

        /// <summary>
        /// Read-only view of an SPCustomTermSet that exposes only the anchor term and its
        /// descendants, re-fetching the underlying set on demand.
        /// </summary>
        public class Anchored : ICustomTermSet, ISPTermSet {
            private readonly TermSetRefresher _termSetRefresher;
            private readonly String _anchorId;
            private long _lastTermSetRefresh;

            private SPCustomTermSet _baseTermSet;
            private ICustomTerm _rootTerm;


            public Anchored(String anchorId, SPCustomTermSet baseTermSet, TermSetRefresher termSetRefresher) {
                _termSetRefresher = termSetRefresher;
                _anchorId = anchorId;
                _baseTermSet = baseTermSet;
                // Runs the refresher delegate during construction, so _rootTerm is set before any
                // caller uses the view.
                getRefreshTermSet(); // calculates this._rootTerm.
            }

            public ICustomTerm getRootTerm() {
                getRefreshTermSet();
                return _rootTerm;
            }

            private SPCustomTermSet getRefreshTermSet() {
                var ticks = DateTime.Now.Ticks;
                lock (this) {
                    // Calls within 10 ms of the last refresh (100,000 ticks) reuse the current
                    // set. The time is read before the lock, so a waiting caller compares against
                    // the time it arrived.
                    if (ticks < _lastTermSetRefresh + TimeSpan.TicksPerMillisecond * 10) return _baseTermSet;
                }
                // The refresher runs outside the lock. A null result keeps the previous set.
                var newTermSet = _termSetRefresher() ?? _baseTermSet;
                bool notFound;
                lock (this) {
                    _baseTermSet = newTermSet;
                    _lastTermSetRefresh = ticks;
                    var anchorTerm = newTermSet.getTerm(_anchorId);
                    notFound = anchorTerm == null;
                    // If the anchor id is missing from the new set, the whole set's root is used
                    // instead, so the view then shows every term.
                    _rootTerm = (ICustomTerm)(anchorTerm ?? newTermSet.getTerm("00000000-0000-0000-0000-000000000000"));
                }
                if (notFound) {
                    Logger.Error("Cannot find anchor term '{0}' in termset '{1}'. Reverting to root term.",
                        _anchorId, newTermSet.getTermSetId());
                }
                return newTermSet;
            }

            public delegate SPCustomTermSet TermSetRefresher();

            public string getName() {
                return getRefreshTermSet().getName();
            }

            public ITerm getTerm(String termId) {
                return getRefreshTermSet().getTerm(termId, filter);
            }

            public ITerm[] getTermsByLabel(string termLabel, MatchOptions options, int limit) {
                return getRefreshTermSet().getTermsByLabel(termLabel, options, limit, filter);
            }

            private bool filter(ITerm term) {
                // Walks up the parent chain from the term. The anchor term itself passes, and so
                // does any term below it; a term that is not an ICustomTerm fails.
                for(var t= term as ICustomTerm; t != null; t = t.getParent()) {
                    if (t == _rootTerm) return true;
                }
                return false;
            }

            public ITermSetData GetTermSetData() {
                return getRefreshTermSet();
            }

            public ITerm[] GetTerms(ITermData[] termsData) {
                var sortedTermIds = new List<ITerm>(termsData.Length);

                // Output keeps input order. Ids that are unknown or outside the anchor's subtree
                // are dropped, so the result can be shorter than the input.
                foreach (ITermData termData in termsData) {
                    var term = getTerm(termData.getTermId());
                    if (term != null)
                        sortedTermIds.Add(term);
                }
  
                return sortedTermIds.ToArray();
            }
        }
    }
}
