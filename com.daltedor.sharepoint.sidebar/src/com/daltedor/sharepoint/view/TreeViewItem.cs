/*
 * Groups view items into a tree by the folder that contains each item, relative to a fixed root
 * folder. Each node keeps its relative folder path as its group value. add sends an item either
 * straight to this node or to a child node keyed by root plus path, creating that child when it is
 * missing. Removing a node's last child also removes the node from its parent, which can cascade
 * upward.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;
using com.daltedor.common;
using java.lang;
using java.util.logging;
using org.eclipse.jface.viewers;
using JString = java.lang.String;
namespace com.daltedor.sharepoint.view
{
	public class TreeViewItem
	:
		ContainerViewItem
	{
		private const string GRPBY_TITLE = "Path";

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _rootFolder;

		public TreeViewItem(TreeViewItem parent, string rootFolder, string grpFldVal, string groupByColName)
		:
		base( parent, groupByColName, grpFldVal, "Path")
		{
			_rootFolder = rootFolder;
		}

		private string getGroupByValue(ViewItem item)
		{
			// The item's path is cut at its last "/". For example, "/lib/a/b/doc" with root "/lib"
			// gives "a/b", and an item sitting directly in the root gives "".
			string a = item.getContentNode().getPath();
			string b = JString.instancehelper_substring(a, 0, JString.instancehelper_lastIndexOf(a, "/"));
			if(JString.Equals(b, _rootFolder))
			{
				return "";
			}
			return JString.instancehelper_substring(b, JString.instancehelper_length(_rootFolder) + 1);
		}

		private string getId(string fldVal)
		{
			// Yields root + "/" + value, e.g. "/lib/a/b". This is the same key add uses both to
			// look up and to register child nodes.
			return (new java.lang.StringBuilder(java.lang.String.valueOf((object)_rootFolder))).append("/").append(fldVal).toString();
		}

		public override string getId()
		{
			return getId(getGroupByFieldValue());
		}

		static TreeViewItem()
		{
			Log = Logger.getLogger(ClassLiteral<TreeViewItem>.Value.getName());
		}

		public override BaseViewItem getChild(string key)
		{
			return getChildByKey(key);
		}

		public override bool equals(object o)
		{
			if(!(o is TreeViewItem))
			{
				return false;
			}
			TreeViewItem a = (TreeViewItem)o;
			if(JTextUtil.nullEquals(getGroupByFieldValue(), a.getGroupByFieldValue()) && JTextUtil.nullEquals(_rootFolder, a._rootFolder))
			return true;
			return false;
		}

		protected internal override int protectedHashCode()
		{
			return JTextUtil.getHashCode(getGroupByFieldValue(), _rootFolder);
		}

		protected internal override string getValueForColumn(string columnName)
		{
			// Both the group-by column and the pseudo path field show this node's group text.
			if(JTextUtil.nullEquals(getGroupByColName(), columnName))
			{
				return getGroupByText();
			}
			if(JTextUtil.nullEquals("---pseudopathfield---", columnName))
			{
				return getGroupByText();
			}
			return base.getValueForColumn(columnName);
		}

		public override string getValueForField(string fieldName, bool allContentTypes, bool checkHasValue, bool getLibRatingVal)
		{
			// A parentless node cannot answer field queries. Other nodes answer the pseudo path
			// field themselves and hand every other field to their parent.
			if(getParent() == null)
			{
				string d = (new java.lang.StringBuilder("TreeViewItem.getValueForField cannot return the value for the field ")).append(fieldName).toString();
				throw new IllegalArgumentException(d);
			}
			if(JString.Equals(fieldName, "---pseudopathfield---"))
			{
				return getGroupByFieldValue();
			}
			return getParent().getValueForField(fieldName, allContentTypes, checkHasValue, getLibRatingVal);
		}

		public override ContainerViewItem add(ViewItem viewItem)
		{
			// Folder items are skipped, because the tree is built only from the paths of the items
			// they contain.
			if(viewItem is FolderItem)
			{
				return this;
			}
			string a = getGroupByValue(viewItem);
			// The comparison ignores case, so "A/b" lands in the node for "a/b".
			if(a == null || JString.instancehelper_equalsIgnoreCase(a, getGroupByFieldValue()))
			{
				// Items are keyed by BY_ID plus their id, separate from child nodes, which are
				// keyed by their folder id.
				addChild((new java.lang.StringBuilder(BY_ID)).append(viewItem.getId()).toString(), viewItem);
				return this;
			}
			TreeViewItem b = (TreeViewItem)getChildByKey(getId(a));
			if(b == null)
			{
				b = new TreeViewItem(this, _rootFolder, a, getGroupByColName());
				addChild(b.getId(), (ContainerViewItem)b);
			}
			return addToChildGroup(b, viewItem);
		}

		public override bool refresh(ViewItem item)
		{
			return false;
		}

		public override TreePath remove(ContainerViewItem item)
		{
			removeChild(item.getId());
			// Emptying a non-root node removes it from its parent, and that parent's remove
			// repeats the check.
			if(getChildrenCount() == 0 && getParent() != null)
			{
				return getParent().remove(this);
			}
			return item.getTreePath();
		}
	}
}
