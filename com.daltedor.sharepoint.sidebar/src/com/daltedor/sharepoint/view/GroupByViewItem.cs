/*
 * Builds a tree of groups in which each GroupByViewItem node stands for one value of one grouping
 * field and sorts incoming items into child groups by their value of the next field. add works out
 * an item's value for the child field. On first sight of that value it creates the child group,
 * taking the next field name off a copy of the remaining-groups list, then hands the item on
 * through addToChildGroup. At the last level, items are stored under BY_ID plus their id. refresh
 * checks an item against each ancestor's value, and remove prunes groups that become empty,
 * working up the parent chain.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.settings;
using org.eclipse.jface.viewers;
using java.lang;
using java.util;
using com.daltedor.sharepoint.sidebar;

namespace com.daltedor.sharepoint.view
{
	public class GroupByViewItem : ContainerViewItem
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.util.logging.Logger Log;
		
		/// <summary>
		/// Sentinel field name: isExcludedFolder compares _grpFldName with this literal to
		/// recognise the top node.
		/// </summary>
		public const string IamRoot = "I am the root of the Tree";
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Field _grpField;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _grpFldName;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _grpChildFldName;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private List _remainingGroups;
		
		[Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Final)]
		internal static bool assertionsDisabled;
		
		[SpecialName]
		private static CallerID callerID;
		
		[LineNumberTable(241)]
		public virtual Field getGroupByField()
		{
			return _grpField;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 112, 104, 105, 105, 136, 
			127, 25
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/daltedor/sharepoint/view/GroupByViewItem;Lcom/daltedor/contentlibrary/meta" +
			"data/Field;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Strin" +
			"g;Ljava/util/List<Ljava/lang/String;>;Ljava/lang/String;)V")]
		public GroupByViewItem(GroupByViewItem parent, Field grpField, string grpFieldName, string grpFldDisplayName, string grpFldVal, string grpChildFldName, List remainingGroups, string groupByColName) : 
			base(parent, groupByColName, grpFldVal, grpFldDisplayName)
		{
			this._grpFldName = grpFieldName;
			this._grpChildFldName = grpChildFldName;
			this._remainingGroups = remainingGroups;
			this._grpField = grpField;
			// Runs only when assertions are on; a null field skips the check, otherwise its
			// definition name must equal the grouping field name.
			if (!GroupByViewItem.assertionsDisabled && this._grpField != null && !JTextUtil.nullEquals((object)this._grpField.getDefinition().getName(), (object)this._grpFldName))
			{
				throw new AssertionError();
			}
		}
		
		[LineNumberTable(new byte[]
		{
			159, 95, 162, 99, 105, 99, 109, 100, 
			131, 106, 103, 99, 132, 127, 11, 119, 
			115, 146, 115, 109, 110, 182, 109, 144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string getGroupByValue(string grpFldVal, string fieldName, BaseViewItem baseViewItem)
		{
			// Returns the raw text untrimmed when the item is not a ViewItem or has no metadata;
			// otherwise the text is trimmed of spaces, and for a date-time field that keeps the
			// time it is replaced by the formatted date-only part.
			string result = grpFldVal;
			if (!(baseViewItem is ViewItem))
			{
				return result;
			}
			MetadataItem metadataItem = ((ViewItem)baseViewItem).getMetadata();
			if (metadataItem == null)
			{
				return result;
			}
			Field field = metadataItem.getField(fieldName, false);
			if (field != null)
			{
				DateTimeFieldDefinition dateTimeFieldDefinition = null;
				object obj = null;
				// Covers a lookup whose values are date-time as well as a plain date-time field.
				if (field.getDefinition().getFieldType() == FieldTypeEnum.Lookup && ((LookupFieldDefinition)field.getDefinition()).getValuesType() == FieldTypeEnum.DateAndTime)
				{
					dateTimeFieldDefinition = (DateTimeFieldDefinition)((LookupFieldDefinition)field.getDefinition()).getValuesDefinition();
					object[] value = ((LookupValue)field.getValue()).getValue();
					// Only the first lookup value is used; an empty lookup leaves the text as
					// given.
					obj = ((value.Length <= 0) ? null : value[0]);
				}
				else if (field.getDefinition().getFieldType() == FieldTypeEnum.DateAndTime)
				{
					dateTimeFieldDefinition = (DateTimeFieldDefinition)field.getDefinition();
					DateTimeValue dateTimeValue = (DateTimeValue)field.getValue();
					obj = (dateTimeValue.hasValue() ? (object)dateTimeValue.getValue() : null);
				}
				if (obj != null && !dateTimeFieldDefinition.isDateOnly())
				{
					result = DateTimeConverter.formatDate(DateTimeConverter.getDateOnly(obj, false), true);
				}
			}
			return JTextUtil.trim(result, " ");
		}
		
		[LineNumberTable(new byte[]
		{
			159, 113, 98, 105, 103, 113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string getGroupByValue(ViewItem item, string fldName)
		{
			// With no child field there is no grouping level, so every item gets the empty value.
			if (JTextUtil.IsNullOrEmpty(fldName))
			{
				return "";
			}
			// Null becomes empty, so items with no value share the "" group key.
			string text = JTextUtil.nullToEmpty(item.getValueForField(fldName, true, true, true));
			return GroupByViewItem.getGroupByValue(text, fldName, item);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 85, 98, 117, 57
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isExcludedFolder(ViewItem viewItem, string grpFldVal)
		{
			// True only for a folder at the top node with an empty group value while the exclude
			// setting is on; add then stores it directly instead of in the empty group.
			return viewItem is FolderItem && JTextUtil.isTrue((ISettingsEnum)ViewConfiguration.ExcludeFoldersFromEmptyGroup) && this._grpFldName == "I am the root of the Tree" && JTextUtil.IsNullOrEmpty(grpFldVal);
		}
		
		[LineNumberTable(176)]
		public virtual string getGroupByFieldName()
		{
			return _grpFldName;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 133, 71, 150
		})]
		static GroupByViewItem()
		{
			ContainerViewItem.ClassInit();
			// Mirrors Java's assertion setting, which the constructor's check reads.
			GroupByViewItem.assertionsDisabled = !ClassLiteral<GroupByViewItem>.Value.desiredAssertionStatus();
			GroupByViewItem.Log = java.util.logging.Logger.getLogger(ClassLiteral<GroupByViewItem>.Value.getName(), GroupByViewItem.getCallerID());
		}
		
		[LineNumberTable(new byte[]
		{
			159, 126, 130, 106, 101, 127, 0, 106, 
			107, 111, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override BaseViewItem getChild(string key)
		{
			// Splits at the first colon, so the value part may hold more colons; for example
			// "Status:Open" finds the Open group if children group by a field named status,
			// ignoring case.
			int colon = key.IndexOf(':');
			if (colon == -1)
			{
				// A key with no colon is an item id; the prefix matches how add and refresh store
				// items.
				return getChildByKey(BY_ID + key);
			}
			string fieldName = key.Substring(0, colon);
			string value = key.Substring(colon + 1);
			if (!string.Equals(fieldName, _grpChildFldName, StringComparison.OrdinalIgnoreCase))
			{
				return null;
			}
			return getChildByKey(value);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 123, 130, 108, 99, 104, 127, 8, 
			55
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object objRhs)
		{
			if (objRhs == null || !(objRhs is GroupByViewItem))
			{
				return false;
			}
			GroupByViewItem other = (GroupByViewItem)objRhs;
			// Equality needs the same field name, value and parent, so the same value under
			// different parents gives different nodes.
			if (!JTextUtil.nullEquals((object)_grpFldName, (object)other._grpFldName) || !JTextUtil.nullEquals((object)getGroupByFieldValue(), (object)other.getGroupByFieldValue()))
			{
				return false;
			}
			if (!JTextUtil.nullEquals((object)getParent(), (object)other.getParent()))
			{
				return false;
			}
			return true;
		}
		
		[LineNumberTable(87)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int protectedHashCode()
		{
			// Hashes the same three parts that equals compares, keeping the two consistent.
			return JTextUtil.getHashCode(new object[]
			{
				_grpFldName,
				getGroupByFieldValue(),
				getParent()
			});
		}
		
		[LineNumberTable(new byte[]
		{
			159, 119, 66, 111, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getValueForColumn(string columnName)
		{
			if (JTextUtil.nullEquals((object)getGroupByColName(), (object)columnName))
			{
				return getGroupByText();
			}
			return base.getValueForColumn(columnName);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 118, 161, 72, 111, 106, 105, 127, 
			2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getValueForField(string fieldName, bool allContentTypes, bool checkHasValue, bool getLibRatingVal)
		{
			// Answers only for its own field, matched by display name; other fields go up the
			// parent chain, and the top node throws.
			if (JTextUtil.nullEquals((object)getGroupByFieldDisplayName(), (object)fieldName))
			{
				return getGroupByFieldValue();
			}
			if (getParent() == null)
			{
				string message = "GroupByViewItem.getValueForField cannot return the value for the field " + java.lang.String.valueOf((object)fieldName);
				throw new IllegalArgumentException(message);
			}
			return getParent().getValueForField(fieldName, allContentTypes, checkHasValue, getLibRatingVal);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 115, 66, 105, 106, 121, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IComparable getComparableValueForColumn(string columnName, string fieldName)
		{
			// Without a field, every group compares on a null value.
			if (_grpField == null)
			{
				return new FieldValueComparable(null);
			}
			if (JTextUtil.nullEquals((object)fieldName, (object)_grpField.getDefinition().getName()))
			{
				return new FieldValueComparable(_grpField.getValue());
			}
			return base.getComparableValueForColumn(columnName, fieldName);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 110, 66, 110, 115, 127, 3, 195, 
			110, 103, 99, 99, 111, 114, 142, 100, 
			105, 117, 101, 170, 127, 0, 50, 135, 
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ContainerViewItem add(ViewItem viewItem)
		{
			// Computed before the null check; getGroupByValue returns "" for a null field name.
			string text = GroupByViewItem.getGroupByValue(viewItem, _grpChildFldName);
			if (this._grpChildFldName == null || isExcludedFolder(viewItem, text))
			{
				addChild(BY_ID + viewItem.getId(), viewItem);
				return this;
			}
			GroupByViewItem groupByViewItem = (GroupByViewItem)getChildByKey(text);
			if (groupByViewItem == null)
			{
				ArrayList arrayList = null;
				string childFieldName = null;
				// With no names left, the new child gets a null child field and a null list, so it
				// becomes a leaf group.
				if (_remainingGroups.size() > 0)
				{
					arrayList = new ArrayList(_remainingGroups);
					childFieldName = (string)arrayList.remove(0);
				}
				string childFieldDisplayName = null;
				// The display name stays null when there is no library or no definition for the
				// field.
				if (viewItem.getLibrary() != null)
				{
					FieldDefinition fieldDefinition = viewItem.getLibrary().getFieldDefinition(_grpChildFldName, false);
					if (fieldDefinition != null)
					{
						childFieldDisplayName = fieldDefinition.getDisplayName();
					}
				}
				groupByViewItem = new GroupByViewItem(this, (viewItem.getMetadata() == null) ? null : viewItem.getMetadata().getField(this._grpChildFldName, true), this._grpChildFldName, childFieldDisplayName, text, childFieldName, arrayList, getGroupByColName());
				addChild(text, groupByViewItem);
			}
			// Whether the child is existing or new, the item goes to it through addToChildGroup.
			return addToChildGroup(groupByViewItem, viewItem);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 102, 130, 110, 115, 131, 101, 122, 
			3, 181, 127, 3
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool refresh(ViewItem item)
		{
			string groupByValue = GroupByViewItem.getGroupByValue(item, _grpChildFldName);
			// Only a leaf group, or the top node for an excluded folder, can take the item back;
			// false tells the caller to place it elsewhere.
			if (this._grpChildFldName != null && !isExcludedFolder(item, groupByValue))
			{
				return false;
			}
			GroupByViewItem groupByViewItem2;
			// Walks up to the top node, comparing each group's value with the item's current value
			// for that group's field; for example, an item whose status changed from Open to
			// Closed fails at the Open group. The top node's own value is not compared.
			for (GroupByViewItem groupByViewItem = this; groupByViewItem.getParent() != null; groupByViewItem = groupByViewItem2)
			{
				if (JTextUtil.notEquals((object)groupByViewItem.getGroupByFieldValue(), (object)GroupByViewItem.getGroupByValue(item, groupByViewItem.getGroupByFieldName())))
				{
					return false;
				}
				groupByViewItem2 = (GroupByViewItem)groupByViewItem.getParent();
			}
			// Stored under BY_ID plus id, the same key form that add and getChild use.
			addChild(BY_ID + item.getId(), item);
			return true;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 97, 130, 110, 113, 112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TreePath remove(ContainerViewItem item)
		{
			// Removes the child by its value key; if this group is now empty and not the top node,
			// it removes itself from its parent, repeating up the chain. The path returned is that
			// of the highest group removed.
			removeChild(item.getGroupByFieldValue());
			if (getChildrenCount() == 0 && getParent() != null)
			{
				return getParent().remove(this);
			}
			return item.getTreePath();
		}
		
		[LineNumberTable(236)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getId()
		{
			// Gives "field:value", for example "Status:Open", with String.valueOf writing "null"
			// for a missing part.
			return java.lang.String.valueOf((object)this._grpFldName) + ":" + java.lang.String.valueOf((object)getGroupByFieldValue());
		}
		
		internal static CallerID getCallerID()
		{
			// Created on first use, including the first call from the static initializer that sets
			// up the logger.
			if (GroupByViewItem.callerID == null)
			{
				GroupByViewItem.callerID = new StaticCallerID();
			}
			return GroupByViewItem.callerID;
		}
		
		private sealed class StaticCallerID : CallerID
		{
			internal StaticCallerID()
			{
			}
		}
	}
}
