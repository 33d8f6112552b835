using System;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.favorites;
using org.eclipse.core.runtime;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.view
{
	/// <summary>
	/// Base of every entry shown in the sidebar lists and trees: identity (id, type, urls), labels,
	/// column values and their sort keys, and string properties.
	/// </summary>
	public abstract partial class BaseViewItem : java.lang.Object, IAccessibleItem, com.daltedor.utils.IPropertiesBase, IAdaptable
	{
		private java.util.Map _data;

		public abstract string getName();

		public abstract string getFullUrl();

		public abstract string getId();

		public abstract ViewItemType getType();

		protected internal abstract int protectedHashCode();

		public virtual string getAccessUrl()
		{
			return getFullUrl();
		}

		public virtual string getAccessUrl(bool external)
		{
			return getAccessUrl();
		}

		public virtual Image getImage(ImgType type)
		{
			return null;
		}

		public virtual string getTitle()
		{
			return getName();
		}

		public virtual string getToolTipText()
		{
			return getName();
		}

		/// <summary>
		/// The item's URL without query string, fragment or trailing slash, for walking its
		/// location upwards (e.g. into breadcrumbs).
		/// </summary>
		public virtual string getCleanSearchResultUrl()
		{
			string url = com.daltedor.common.JTextUtil.nullToEmpty(getFullUrl());
			int end = url.IndexOfAny(new char[] { '?', '#' });
			return com.daltedor.common.JFileUtil.removeTrailingSlash(end < 0 ? url : url.Substring(0, end));
		}

		/// <summary>
		/// Link shown in the item's tooltip (e.g. a preview); none by default.
		/// </summary>
		public virtual com.daltedor.common.TableTooltip.RunnableWithText getTooltipLink(org.eclipse.swt.widgets.Shell previewParent)
		{
			return null;
		}

		public virtual string getTextDesc()
		{
			return getName();
		}

		public virtual string getAccessibleType()
		{
			return "";
		}

		public virtual bool isContainer()
		{
			return false;
		}

		public virtual bool canOpen()
		{
			return false;
		}

		public virtual bool canRefresh()
		{
			return false;
		}

		/// <summary>
		/// Numeric form of the id; -1 when the id is not a number.
		/// </summary>
		public virtual int getIdAsInt()
		{
			return internalGetIdAsInt(getId());
		}

		public static int internalGetIdAsInt(string id)
		{
			int value;
			return id != null && int.TryParse(id, out value) ? value : -1;
		}

		/// <summary>
		/// Key that identifies the item in saved expansion and selection state.
		/// </summary>
		public virtual object getPathKey()
		{
			return getId();
		}

		public virtual SortingField getAllowableSortColumn(SortingField userOrderBy)
		{
			return userOrderBy ?? new SortingField(ListVisibleColumns.NAME_COLUMN);
		}

		public virtual string getString(string property)
		{
			return null;
		}

		public virtual bool isTrue(string property)
		{
			return JTextUtil.isTrue(getString(property));
		}

		public virtual bool isFalse(string property)
		{
			return !isTrue(property);
		}

		public virtual object getAdapter(java.lang.Class adapter)
		{
			if (adapter != null && adapter.isInstance(this))
			{
				return this;
			}
			return Platform.getAdapterManager().getAdapter(this, adapter);
		}

		/// <summary>
		/// Value kept on the item under the name (the root of the tree it was listed in ...).
		/// </summary>
		public virtual object getData(string name)
		{
			return _data == null ? null : _data.get(name);
		}

		public virtual void setData(string name, object value)
		{
			if (_data == null)
			{
				_data = new java.util.HashMap();
			}
			_data.put(name, value);
		}

		public static bool isNameField(string name, bool includeAlternates)
		{
			if (ListVisibleColumns.NAME_COLUMN.Equals(name) || JTextUtil.nullEquals(ListVisibleColumns.NameFieldName, name))
			{
				return true;
			}
			return includeAlternates && (ListVisibleColumns.SPAlternateNameFieldName.Equals(name) || ListVisibleColumns.SPAlternateNameFieldName2.Equals(name) || ListVisibleColumns.SPAlternateNameFieldName3.Equals(name));
		}

		public static bool isTitleField(string name, bool includeAlternates)
		{
			if (ListVisibleColumns.TITLE_COLUMN.Equals(name) || JTextUtil.nullEquals(ListVisibleColumns.TitleFieldName, name))
			{
				return true;
			}
			return includeAlternates && (ListVisibleColumns.LinkTitleFieldName.Equals(name) || ListVisibleColumns.SPAlternateTitleFieldName.Equals(name));
		}

		public virtual string getValueForColumn(TableVisibleColumn column)
		{
			return getValueForColumn(column.getName(), column.getFieldName());
		}

		public virtual string getValueForColumn(string columnName, string fieldName)
		{
			return getValueForColumn(columnName);
		}

		/// <summary>
		/// Text of the columns every item has: its name and its title; null for other columns.
		/// </summary>
		protected internal virtual string getValueForColumn(string columnName)
		{
			if (isNameField(columnName, true))
			{
				return getName();
			}
			if (isTitleField(columnName, true))
			{
				return getTitle();
			}
			return null;
		}

		public virtual string getValueForField(string fieldName, bool allContentTypes, bool checkHasValue, bool getLibRatingVal)
		{
			return "";
		}

		/// <summary>
		/// Image of the icon column (Type): the item's own image; none for other columns.
		/// </summary>
		public virtual Image getImageForColumn(string columnName)
		{
			return ListVisibleColumns.TYPEICON_COLUMN.Equals(columnName) ? getImage(ImgType.General) : null;
		}

		public virtual StyleRange[] getStyleRanges(string columnName)
		{
			return null;
		}

		protected internal virtual IComparable getComparableValueForBaseColumns(string columnName)
		{
			if (isNameField(columnName, true))
			{
				return new IgnoreCaseSringComparable(getName());
			}
			if (isTitleField(columnName, true))
			{
				return new IgnoreCaseSringComparable(getTitle());
			}
			return null;
		}

		public virtual IComparable getComparableValueForColumn(string columnName, string fieldName)
		{
			IComparable cmp = getComparableValueForBaseColumns(columnName);
			return cmp ?? new IgnoreCaseSringComparable(getValueForColumn(columnName, fieldName));
		}

		public virtual object[] getComparableValuesForColumn(TableVisibleColumn column)
		{
			return new object[] { getComparableValueForColumn(column.getName(), column.getFieldName()) };
		}

		public override int hashCode()
		{
			return protectedHashCode();
		}

		public override string toString()
		{
			return getName();
		}

		/// <summary>
		/// Sort key over a metadata field value; a missing value sorts first.
		/// </summary>
		public class FieldValueComparable : java.lang.Object, IComparable
		{
			private readonly FieldValue _value;

			public FieldValueComparable(FieldValue value)
			{
				_value = value;
			}

			public virtual int CompareTo(object obj)
			{
				FieldValue other = ((FieldValueComparable)obj)._value;
				bool hasThis = _value != null && _value.hasValue();
				bool hasOther = other != null && other.hasValue();
				if (!hasThis || !hasOther)
				{
					return (hasThis ? 1 : 0) - (hasOther ? 1 : 0);
				}
				return java.lang.Comparable.__Helper.compareTo(com.daltedor.common.collections.JColl.firstOrDefault(_value.getComparableValues()), com.daltedor.common.collections.JColl.firstOrDefault(other.getComparableValues()));
			}
		}

		/// <summary>
		/// Sort key over text, compared without regard to case; null sorts first.
		/// </summary>
		public class IgnoreCaseSringComparable : java.lang.Object, IComparable
		{
			private readonly string _value;

			public IgnoreCaseSringComparable(string value)
			{
				_value = value;
			}

			public virtual int CompareTo(object obj)
			{
				string other = obj is IgnoreCaseSringComparable ? ((IgnoreCaseSringComparable)obj)._value : (string)obj;
				if (_value == null || other == null)
				{
					return (_value == null ? 0 : 1) - (other == null ? 0 : 1);
				}
				return java.lang.String.instancehelper_compareToIgnoreCase(_value, other);
			}

			public override string toString()
			{
				return _value;
			}
		}

		/// <summary>
		/// A location that is no SharePoint node (all sites, favorites, teams ...): it is reached by
		/// navigating to it and loads its own children.
		/// </summary>
		public abstract class VirtualBaseViewItem : BaseViewItem
		{
			public abstract string getTaskName();

			public abstract IFavorite.FavoriteType getFavoriteType();

			public override bool isContainer()
			{
				return true;
			}

			public override bool canOpen()
			{
				return true;
			}

			public virtual void loadChildren(IProgressMonitor monitor)
			{
			}
		}

		/// <summary>Accepts the objects that are view items.</summary>
		public class PredInstOfBaseViewItem : java.lang.Object, com.daltedor.common.collections.Predicate
		{
			public virtual bool evaluate(object obj)
			{
				return obj is BaseViewItem;
			}
		}
	}
}
