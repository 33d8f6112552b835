/*
 * Groups view items into a tree of containers. Each container holds its children in a
 * case-insensitive map keyed by strings, and removal looks leaf items up under BY_ID followed by
 * their id. Each container keeps a running count of leaf descendants, which is updated as children
 * are added or removed. A separate visible count is recomputed by getFilteredChildrenCount, which
 * applies a predicate down the tree, and resetVisibleSize restores it from the running count.
 * Removing a leaf walks up through the parents, and a container left empty is removed from its own
 * parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.configurations;
using com.daltedor.utils;
using org.eclipse.jface.viewers;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.view
{
	/// <summary>
	/// Represents a container view item.
	/// </summary>
    public abstract class ContainerViewItem : BaseViewItem
	{

		/// <summary>
		/// Makes sure the class is initialized.
		/// </summary>
		internal static void ClassInit()
		{
		}

		#region Fields
		/// <summary>
		/// Key prefix joined with a ViewItem's id to form the child key that remove(ViewItem) looks
		/// up.
		/// </summary>
		protected internal const string BY_ID = "BY_ID:";
		protected internal StyleRange[] _arrStyleRange;
		private ContainerViewItem _parent ;
		/// <summary>
		/// Keys are compared case-insensitively, so keys differing only in letter case replace one
		/// another; values are ViewItems, nested containers or BrowseUpItems.
		/// </summary>
		private java.util.Map _children;
		private string _grpFldVal;
		private string _groupByColName;
		private string _grpFldDisplayName;

		//descendents size
		private int _descendentsSize = 0;
		//don't calculate again
		private int _visibleSize = -1;
		#endregion Fields

		public ContainerViewItem(ContainerViewItem parent, String groupByColName, String grpFldVal, String grpFldDisplayName)
		{
			_children = new CaseInsensitiveHashMap(5);
			_parent = parent;
			_groupByColName = groupByColName;
			_grpFldVal = grpFldVal;
			_grpFldDisplayName = grpFldDisplayName;
		}

		#region Methods

		public override bool canOpen()
		{
			return false;
		}

		public abstract ContainerViewItem add(ViewItem vi);

        public override string getTextDesc()
        {
            // Falls back to the None message when the group value is null or empty.
            return JTextUtil.notEmpty(getGroupByFieldValue()) ? getGroupByFieldValue() : SideBarMessages.None;
        }

        public abstract bool refresh(ViewItem vi);

        public abstract BaseViewItem getChild(String str);

        protected internal virtual BaseViewItem getChildByKey(String key)
		{
			return (BaseViewItem)_children.get(key);
		}

        public abstract TreePath remove(ContainerViewItem cvi);

		/// <summary>
		/// Counts a leaf only when its key is new, so re-adding under an existing key replaces the
		/// entry without growing _descendentsSize.
		/// </summary>
		protected internal virtual void addChild(String @string, ViewItem viewItem)
		{
			if (!_children.containsKey(@string))
			{
				_descendentsSize++;
			}
			_children.put(@string, viewItem);
		}

		/// <summary>
		/// Adds the nested container's whole descendant count; unlike the leaf overload, it does
		/// not check whether the key already exists.
		/// </summary>
		protected internal virtual void addChild(String @string, ContainerViewItem viewItem)
		{
			_children.put(@string, viewItem);
			_descendentsSize += viewItem.getDescendentsSize();
		}

		/// <summary>
		/// Adds the growth of the child group's descendant count to this container's count; for
		/// example, a group going from 3 to 4 adds 1 here.
		/// </summary>
		protected internal virtual ContainerViewItem addToChildGroup(ContainerViewItem contItem, ViewItem viewItem)
		{
			int oldDescendents = contItem.getDescendentsSize();
			contItem.add(viewItem);
			_descendentsSize += contItem.getDescendentsSize() - oldDescendents;
			return contItem.add(viewItem);
		}

		public virtual ContainerViewItem getParent()
		{
			return _parent;
		}

		/// <summary>
		/// True for the root and for containers directly under it, since only having a grandparent
		/// makes an item non-top-level.
		/// </summary>
		public virtual bool isTopLevelItem()
		{
			if (_parent != null && _parent._parent != null)
				return false;
			return true;
		}

		/// <summary>
		/// Replaces any filtered count with the descendant count, on this container and on every
		/// nested container.
		/// </summary>
		public virtual void resetVisibleSize()
		{
			_visibleSize = _descendentsSize;
			java.util.Iterator it = getChildrenValues().iterator();
			while (it.hasNext())
			{
				BaseViewItem obj = (BaseViewItem)it.next();
				if (obj is ContainerViewItem)
				{
					((ContainerViewItem)obj).resetVisibleSize();
				}
			}
		}

		public virtual int getChildrenCount()
		{
			return _children.size();
		}

		public virtual java.util.Collection getChildrenValues()
		{
			return _children.values();
		}

		public virtual string getGroupByFieldValue()
		{
			return JTextUtil.nullToEmpty(_grpFldVal);
		}

		public virtual java.util.Set getViewItems()
		{
			return getViewItems(false);
		}

		/// <summary>
		/// Recomputes and caches the visible count. Each leaf counts 1 if the filter accepts it,
		/// and each nested container adds its own filtered count, which it also caches. For
		/// example, two matching leaves plus a subgroup with 3 matches gives 5; other child types
		/// count 0.
		/// </summary>
		public virtual int getFilteredChildrenCount(Predicate filter)
		{
			_visibleSize = 0;
            java.util.Iterator it = getChildrenValues().iterator();
            while (it.hasNext())
			{
                BaseViewItem obj = (BaseViewItem)it.next();
				if (obj is ContainerViewItem)
				{
					_visibleSize += ((ContainerViewItem)obj).getFilteredChildrenCount(filter);
				}

				if (obj is ViewItem)
				{
					_visibleSize += filter.evaluate((ViewItem)obj) ? 1 : 0;
				}
			}
			return _visibleSize;
		}

		public virtual int getVisibleSize()
		{
			// A negative value means no visible count has been set yet, so the descendant count is
			// used instead.
			return _visibleSize >= 0 ? _visibleSize : _descendentsSize;
		}

		/// <summary>
		/// Stored under its name and not counted in _descendentsSize.
		/// </summary>
		public virtual void add(BrowseUpItem item)
		{
			_children.put(item.getName(), item);
		}

		/// <summary>
		/// Returns null when no child has this item's id key. If this container becomes empty and
		/// has a parent, the parent removes this container and its result is returned. Otherwise
		/// each ancestor is asked to remove the item too, and the path to the removed item is
		/// returned.
		/// </summary>
		public virtual TreePath remove(ViewItem item)
		{
			if (removeChild(BY_ID + item.getId()) == null)
			{
				return null; // treePath
			}
			ContainerViewItem p = getParent();
			if (getChildrenCount() == 0 && p != null)
			{
				return getParent().remove(this);
			}
			while (p != null)
			{
				p.remove(item);
				p = p.getParent();
			}
			return getTreePath().createChildPath(item);
		}

		public virtual TreePath getTreePath()
		{
			java.util.List stack = new java.util.ArrayList();
			// Builds the path top-down by inserting at the front; the loop stops at the container
			// without a parent, so the root is not part of the path.
			for (ContainerViewItem current = this; current.getParent() != null; current = current.getParent())
			{
				stack.add(0, current);
			}
			return new TreePath(stack.toArray());
		}

		public override bool isContainer()
		{
			return getChildrenCount() > 0;
		}

		/// <summary>
		/// Searches only until one leaf is found, recursing into nested groups.
		/// </summary>
		public virtual ViewItem getFirstViewItem()
		{
            java.util.Set viewItems = getViewItems(true);
			System.Diagnostics.Debug.Assert(viewItems.size() <= 1);
			return viewItems.size() == 1 ? (ViewItem)viewItems.iterator().next() : null;
		}

		public virtual int getDescendentsSize()
		{
			return _descendentsSize;
		}

        public virtual java.util.Set getViewItems(bool firstOnly)
        {
            return ContainerViewItem.Utils.getViewItems(_children.values(), firstOnly);
        }

        /// <summary>
        /// Subtracts one for a leaf, or a nested container's whole descendant count for a
        /// container, keeping _descendentsSize in step with the children.
        /// </summary>
        protected internal virtual BaseViewItem removeChild(String groupByFieldValue)
		{
			BaseViewItem removedItem = (BaseViewItem)_children.remove(groupByFieldValue);
			if (removedItem == null || removedItem is ViewItem)
			{
				_descendentsSize--;
			}
			else
			{
				_descendentsSize -= ((ContainerViewItem)removedItem).getDescendentsSize();
			}
			return removedItem;
		}

		public virtual string getGroupByFieldDisplayName()
		{
			return _grpFldDisplayName;
		}

		public virtual string getGroupByColName()
		{
			return _groupByColName;
		}

		/// <summary>
		/// Formats the header with or without the field display name, depending on
		/// ViewConfiguration.ShowGroupFieldName, and uses the visible count. As a side effect it
		/// replaces _arrStyleRange with one bold range covering the whole text.
		/// </summary>
		public virtual string getGroupByText()
		{
			string text;
			if (JTextUtil.isTrue(ViewConfiguration.ShowGroupFieldName))
			{
				text = JTextUtil.format(SideBarMessages.GroupByItemNameFmt, new object[] { getGroupByFieldDisplayName(), JTextUtil.notEmpty(getGroupByFieldValue()) ? getGroupByFieldValue() : SideBarMessages.None, java.lang.Integer.valueOf(getVisibleSize()) });
			}
			else
			{
				text = JTextUtil.format(SideBarMessages.GroupByItemFmtNoFieldName, new object[] { JTextUtil.notEmpty(getGroupByFieldValue()) ? getGroupByFieldValue() : SideBarMessages.None, java.lang.Integer.valueOf(getVisibleSize()) });
			}
			_arrStyleRange = new StyleRange[1];
			_arrStyleRange[0] = new StyleRange(0, text.Length, null, null);
			_arrStyleRange[0].font = JUIUtil.getFontRegistry().getBold("");
			return text;
		}

		public override Image getImage(ImgType type)
		{
			return null;
		}

		public override ViewItemType getType()
		{
			return ViewItemType.Group;
		}

		/// <summary>
		/// Only a group on the Name column has a name, which is its display text; otherwise the
		/// name is null.
		/// </summary>
		public override string getName()
		{
			if ("Name".Equals(_groupByColName))
			{
				return getTextDesc();
			}
			return null;
		}

		public override string getAccessUrl()
		{
			return "";
		}

		public override string getFullUrl()
		{
			return "";
		}

		/// <summary>
		/// Ranges are returned only for the grouped column, and getGroupByText runs first so the
		/// range matches the current text length.
		/// </summary>
		public override StyleRange[] getStyleRanges(string columnName)
		{
			StyleRange[] ranges = null;
			if (JTextUtil.nullEquals(getGroupByColName(), columnName))
			{
				getGroupByText();
				ranges = _arrStyleRange;
			}
			return ranges;
		}

		public override string toString()
		{
			return getGroupByText();
		}
		#endregion Methods

		#region Inner Classes

		public class Utils
		{
			public Utils()
			{}
            /// <summary>
            /// Collects leaf items from a collection, descending into nested containers. With
            /// firstOnly set, the loop stops once the set is non-empty. Any element that is neither
            /// a leaf nor a container clears the result and ends the loop, so such a collection
            /// yields an empty set.
            /// </summary>
            public static java.util.Set getViewItems(java.util.Collection items, bool firstOnly) 
            {
				java.util.Set viewItems = new java.util.HashSet(items.size());
				java.util.Iterator it = items.iterator();
				while (it.hasNext())
				{
					Object obj = it.next();
					//if we want only the first item
					if (firstOnly && viewItems.size() > 0)
						break;
					if (obj is ViewItem)
					{
						viewItems.add((ViewItem)obj);
					}
					else if (obj is ContainerViewItem)
					{
						if (firstOnly)
						{
							viewItems.add(((ContainerViewItem)obj).getFirstViewItem());
						}
						else
						{
							viewItems.addAll(((ContainerViewItem)obj).getViewItems());
						}
					}
					else
					{
						viewItems.clear();
						break;
					}
				}
				return viewItems;
			}

		}

		#endregion Inner Classes
	}
}
