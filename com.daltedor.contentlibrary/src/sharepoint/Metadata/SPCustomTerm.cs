/*
 * Represents a taxonomy term that also sits in a parent/child tree. SetParent links a term to its
 * parent and also registers it as a child of that parent. getChildren returns the children sorted
 * by order and then by label. The sorted array is built lazily and cached, and any AddChild drops
 * the cache so the next read sorts again.
 */
using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.obvaro.data;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
	internal class SPCustomTerm : SPTerm, ICustomTerm, ICustomTermData
	{
		public SPCustomTerm (Guid id, string name) : base (id, name)
		{
		}
		
		public SPCustomTerm(String termSetName, Guid termId, string label, string path, String description, bool isAvailableForTagging)
            : base(termSetName, termId, label, path, description, isAvailableForTagging)
		{
		}
		
		#region CustomTerms
		
		private ICustomTerm[] _sortedArray = null;
		private List<ICustomTerm> _children = null;
		private ICustomTerm _parent = null;
		/// <summary>
		/// getOrder reads -1 as no order and maps it to Int32.MaxValue, so such terms sort after
		/// every ordered sibling; for example, orders 2, -1, 1 sort as 1, 2, -1.
		/// </summary>
		private int _order;

		public ICustomTerm[] getChildren ()
		{
			if (_children == null)
				return new ICustomTerm[0];
			else
			{
				lock (this)
				{
					if (_sortedArray == null)
					{
						_sortedArray = _children.ToArray();
						Array.Sort (_sortedArray, Compare);
					}
					// The cached array itself is returned, so every caller shares one instance
					// until the next AddChild.
					return _sortedArray;
				}
			}
		}

		private static int Compare (ICustomTerm t1, ICustomTerm t2)
		{
			int res = t1.getOrder().CompareTo (t2.getOrder ());
			if (res != 0)
				return res;
			else
				return t1.getLabel().CompareTo (t2.getLabel());
		}

		public void SetParent(SPCustomTerm parent)
		{
			_parent = parent;
			parent.AddChild(this);
		}

		public void AddChild (ICustomTerm term)
		{
			lock (this)
			{
				_sortedArray = null;
				if (_children == null)
					_children = new List<ICustomTerm> (1);
				_children.Add (term);
			}
		}

		public ICustomTerm getParent ()
		{
			return _parent;
		}

		public int getOrder ()
		{
			return _order == -1 ? Int32.MaxValue : _order;
		}

		public void setOrder (int order)
		{
			_order = order;
		}
		
		public virtual String getParentId()
		{
			return _parent != null ? _parent.getTermId() : "00000000-0000-0000-0000-000000000000";
		}
		#endregion
	}
}
