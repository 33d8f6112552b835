/*
 * Keeps an in-memory set of terms indexed three ways: by Guid, by lowercased label with synonyms
 * included, and by full path for nested terms. addTerm fills the id index and, for terms available
 * for tagging, the label and path indexes, and getTermsByLabel searches those indexes for exact or
 * prefix matches. Between startReadingSession and endReadingSession, cache shares one string
 * instance per distinct term-set name and path, which cuts memory while a large set is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.obvaro.data;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{

	public class SPTermSet : ISPTermSet, ITermSetData
	{
		public static String[] Empty = new String[0];
		protected static Predicate<ITerm> AllTerms = t => true;

		protected readonly IDictionary<Guid, ITerm> _terms = new Dictionary<Guid, ITerm>();
		/// <summary>
		/// Each value is either a single ITerm or, once a second term shares the label, a
		/// List&lt;ITerm&gt;; ByLabelValueAsList reads both forms.
		/// </summary>
		private readonly SortedDictionary<string, Object> _termsByLabels = new SortedDictionary<string, Object>(StringComparer.Ordinal);
		/// <summary>
		/// Keys are full paths as given, compared case-insensitively, so the lowercased query still
		/// matches; a later term with the same path replaces the earlier one.
		/// </summary>
		private readonly SortedDictionary<string, Object> _termsByPath = new SortedDictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		protected Hashtable _uniqueValues;

		public SPTermSet()
		{
		}

		public virtual string getName()
		{
			return "Keywords";
		}

		public virtual ITerm getTerm(String termId)
		{
			ITerm result;
			_terms.TryGetValue(toGuid(termId), out result);
			return result;
		}

		public ITerm getTerm(string termId, Predicate<ITerm> filter)
		{
			ITerm result = getTerm(termId);
			return result != null && filter(result) ? result : null;
		}

		public ITerm[] getTermsByLabel(String termLabel, MatchOptions options, int limit)
		{
			return getTermsByLabel(termLabel, options, limit, AllTerms);
		}

		public ITerm[] getTermsByLabel(String termLabel, MatchOptions options, int limit, Predicate<ITerm> filter)
		{
			if (string.IsNullOrEmpty(termLabel))
				return new ITerm[0];
			termLabel = termLabel.ToLower().Replace('&', '＆');
			if (options == MatchOptions.ExactMatch)
			{
				object res;
				if (_termsByLabels.TryGetValue(termLabel, out res)
					|| _termsByPath.TryGetValue(termLabel, out res))
					return ByLabelValueAsList(res).FindAll(filter).ToArray();
				else
					return new ITerm[0];
			}

			List<ITerm> terms = new List<ITerm>();

			// Keys are walked in ordinal order, and matching terms are added without duplicates.
			// The loop stops at the first non-matching key that sorts after the query. The limit
			// check runs only after a whole label group is added, so the result can exceed limit;
			// with limit 10, the loop stops once 11 or more terms are collected.
			foreach (KeyValuePair<string, object> pair in _termsByLabels)
			{
				if (pair.Key.StartsWith(termLabel, StringComparison.CurrentCultureIgnoreCase))
					terms.AddRange(ByLabelValueAsList(pair.Value).FindAll(((term) => filter(term) && !terms.Contains(term))));
				else if (string.Compare(termLabel, pair.Key, StringComparison.Ordinal) < 0)
					break;
				if (terms.Count > limit)
					break;
			}
			
			return terms.ToArray();
		}
        
		public ITerm[] GetTerms(ITermData[] termsData)
		{
			SPTerm[] result = new SPTerm[termsData.Length];
			// Every element must be an SPTerm, or the array copy throws.
			termsData.CopyTo(result, 0);
			return result;
		}

		protected virtual ITerm CreateTerm(string termSetName, Guid termId, string label, string path, String description, bool isAvailableForTagging)
		{
			return new SPTerm(termSetName, termId, label, path, description, isAvailableForTagging);
		}

		private List<ITerm> ByLabelValueAsList(Object res)
		{
		    List<ITerm> terms = res as List<ITerm>;
			if (terms == null)
			{
				terms = new List<ITerm>(2);
				terms.Add((ITerm)res);
			}
		    return terms;
		}
        
		private void AddToSortedCollection(string label, ITerm term)
		{
			// Terms not available for tagging stay reachable by id but are never found by label or
			// path.
			if (!term.isAvailableForTagging())
				return;

			label = label.ToLower();
			if (term.getPath().Contains(":"))
			    _termsByPath[term.getPath()] = term;
			Object res;
			if (!_termsByLabels.TryGetValue(label, out res))
				_termsByLabels[label] = term;
			else
			{
				List<ITerm> terms = ByLabelValueAsList(res);
				if (!terms.Contains(term))
					terms.Add(term);
				if (!(res is List<ITerm>))
					_termsByLabels[label] = terms;
			}
		}

		public virtual void startReadingSession()
		{
			_uniqueValues = new Hashtable(StringComparer.Ordinal);

			if (SidebarConfiguration.MinimizeFootprint.isTrue())
			{
				GC.Collect(2);
				com.daltedor.utils.Utils.MinimizeFootprint();
			}
		}

		public virtual void endReadingSession()
		{
			if (_uniqueValues != null)
			{
				_uniqueValues.Clear();
			}
			_uniqueValues = null;
			if (SidebarConfiguration.MinimizeFootprint.isTrue())
			{
				GC.Collect(2);
				com.daltedor.utils.Utils.MinimizeFootprint();
			}
		}

		public static Guid toGuid(string id)
		{
			// Throws on null or on text that is not in a Guid format.
			return new Guid(id);
		}

		public static string toString(Guid id)
		{
			return id.ToString();
		}

		public ITermData addTerm(ITerm term)
		{
			_terms[toGuid(term.getTermId())] = term;
			AddToSortedCollection(term.getLabel(), term);
			return (ITermData) term;
		}

		public virtual ITermData addTerm(string termSetName, String sTermId, string label, string path, string description, bool isAvailableForTagging)
		{
			Guid termId = toGuid(sTermId);
			ITerm term;
			// An id already present returns the existing term unchanged, and the new label, path
			// and flags are ignored.
			if (_terms.TryGetValue(termId, out term))
				return (ITermData)term;
			termSetName = cache(termSetName);
			path = cache(path);
			term = CreateTerm(termSetName, termId, label, path, description, isAvailableForTagging);
		    return addTerm(term);
		}

		public virtual ITermData getTermData(String termId)
		{
			ITerm result;
			_terms.TryGetValue(toGuid(termId), out result);
			return (ITermData)result;
		}

		public virtual void setSynonyms(ITermData term, String[] synonyms)
		{
			((SPTerm)term).setSynonyms(synonyms);
			// Each synonym becomes an extra label key for the same term.
			foreach (string label in synonyms)
				AddToSortedCollection(label, (ITerm)term);
		}

		public ITermSetData GetTermSetData()
		{
			return this;
		}

		protected String cache(String val)
		{
			 // Outside a reading session nothing is interned and the input is returned as is.
			 if (_uniqueValues != null)
			{
				 string cachedVal = _uniqueValues[val] as string;
				 if (cachedVal != null)
					 return cachedVal;
				 _uniqueValues[val] = val;
			}
			return val;
		}
	}
}
