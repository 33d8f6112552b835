/*
 * An immutable term record, apart from its synonym list, used both for terms loaded into a term
 * set and for terms parsed from field values. Identity comes from the Guid alone, while sorting
 * and ToString use the full path.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.obvaro.data;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
	internal class SPTerm : ITerm, IComparable, ITermData
	{
		private readonly string _label;
		private readonly Guid _id;
		private readonly string _path;
		private readonly string _description;
		private readonly string _termSetLabel;
		private readonly bool _availableForTagging;
		private String[] _synonyms = null;

		public SPTerm(string termSetName, Guid termId, string label, string path, string description, bool isAvailableForTagging)
		{
			_label = label;
			_id = termId;
			_availableForTagging = isAvailableForTagging;
			_path = path;
			_termSetLabel = termSetName;
			_description = description;
		}

		/// <summary>
		/// Used for terms parsed from stored field values: no term set, path or description, and
		/// always available for tagging.
		/// </summary>
		public SPTerm(Guid id, String label)
            : this(string.Empty, id, label, string.Empty, string.Empty, true)
		{
		}

		private static String GetFullLabel(String path, String label)
		{
			return String.IsNullOrEmpty(path) ? label : path + ":" + label;
		}

		private static String GetPlace(String termSetName, String path)
		{
			return String.IsNullOrEmpty(path) ? termSetName : termSetName + ":" + path;
		}

		public void setSynonyms(String[] synonyms)
		{
			_synonyms = synonyms;
		}

		public string getLabel()
		{
			return _label;
		}

		public string getTermId()
		{
			return SPTermSet.toString(_id);
		}

		/// <summary>
		/// Joins the raw path and label with ':'; raw path "Regions:Europe" and label "France" give
		/// "Regions:Europe:France", and an empty path yields the label alone.
		/// </summary>
		public string getPath()
		{
			return GetFullLabel(_path, _label);
		}

		public string getRawPath()
		{
			return _path;
		}
		public string getPlace()
		{
			return GetPlace(_termSetLabel, _path);
		}

		public string getDescription()
		{
			return _description ?? String.Empty;
		}

		public string[] getSynonyms()
		{
			return _synonyms ?? SPTermSet.Empty;
		}

		public int CompareTo(Object other)
		{
			// A non-term argument counts as smaller, so this term sorts after it.
			if (!(other is ITerm))
				return 1;
			return getPath().CompareTo(((ITerm)other).getPath());
		}

		public override bool Equals(Object obj)
		{
		    SPTerm other = obj as SPTerm;
			// Terms with the same id are equal even if label or path differ, which matches
			// GetHashCode.
			return other != null && _id.Equals(other._id);
		}

		public override int GetHashCode()
		{
			return _id.GetHashCode();
		}

		public override string ToString()
		{
			return getPath();
		}

		public bool isAvailableForTagging()
		{
			return _availableForTagging;
		}
	}
}
