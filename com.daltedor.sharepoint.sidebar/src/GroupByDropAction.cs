/*
 * Supplies the secondary drop action for a group-by node in the sidebar. When files are dropped on
 * it, each file's field map receives the node's editable group-by field and those of its group-by
 * ancestors, each wrapped as an internal metadata value. shouldAppear offers the action only when
 * the node's own field is editable, and the tooltip shows the node's description.
 */
using System;
using java.util;

using java.util.logging;

using ikvm.@internal;

using Obvaro.SDK;

using org.eclipse.swt.dnd;
using org.eclipse.swt.graphics;

using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar
{
	public class GroupByDropAction : java.lang.Object, ISecondaryDragDropAction
	{
		private GroupByViewItem _contextItem;
		private static Logger Log = Logger.getLogger(ClassLiteral<GroupByDropAction>.Value.getName());

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GroupByDropAction(GroupByViewItem item)
		{
			Log.fine(JTextUtil.format("Created drop action for: {0}", item));
			_contextItem = item;
		}

		/// <summary>
		/// Walks from the given node up through its parents, nearest first, keeping only fields
		/// whose definition exists and is editable. A non-editable level is skipped and does not
		/// stop the walk.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List getFieldsPath(GroupByViewItem gbViewItem)
		{
			ArrayList fieldsList = new ArrayList();

			for (GroupByViewItem curItem = gbViewItem; curItem != null; curItem = (GroupByViewItem)curItem.getParent())
			{
				if (curItem.getGroupByField() != null && curItem.getGroupByField().getDefinition() != null && curItem.getGroupByField().getDefinition().isEditable())
				{
					fieldsList.add(curItem.getGroupByField());
				}
			}

			return fieldsList;
		}

		/// <summary>
		/// Keys entries by field definition name and replaces any existing value. If two levels
		/// share a name, the later one in the list wins, which is the farther ancestor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void putFields(IUploadItemData file, List fieldsToSet)
		{
			Map map = file.Fields.GetJavaWrappedMap();
			Iterator iterator = fieldsToSet.iterator();

			while (iterator.hasNext())
			{
				Field curField = (Field)iterator.next();

				if (curField.getDefinition() != null)
				{
					String fieldInstance = curField.getDefinition().getName();

					if (map.containsKey(fieldInstance))
					{
						map.remove(fieldInstance);
					}

					map.put(curField.getDefinition().getName(), new InternalMetadataValue(curField));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getDelay()
		{
			// Scales the configured value by 1000, so a setting of 3 gives 3000.
			return SidebarConfiguration.SaveWithGroupValueDelay.getInt() * 1000;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool shouldAppear(DropTargetEvent @event)
		{
			// Only the context node's own field decides this; its ancestors are not checked.
			if (_contextItem.getGroupByField() != null && _contextItem.getGroupByField().getDefinition() != null)
				return _contextItem.getGroupByField().getDefinition().isEditable();
			else
				return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual String getToolTipText()
		{
			return _contextItem.getTextDesc();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual String getToolTipHeaderText()
		{
			return SideBarMessages.SaveWithMetaData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Image getToolTipImage()
		{
			return FabricImages.TOOLTIP_MENU_ACTION.getImage();
		}

		public virtual BaseViewItem getItem()
		{
			return _contextItem;
		}

		/// <summary>
		/// Modifies the dropped items in place and always returns true, even when no field was
		/// collected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool onDrop(SideBarViewPart sidebar, DropTargetEvent @event, List files)
		{
			Log.fine("onDrop activated");

			List fieldsToSet = getFieldsPath(_contextItem);
			Iterator iterator = files.iterator();

			while (iterator.hasNext())
			{
				IUploadItemData file = (IUploadItemData)iterator.next();
				putFields(file, fieldsToSet);
			}

			return true;
		}

    /// <summary>
    /// Carries a Field under the fixed name INTERNAL with priority 5 and no string values;
    /// getInternalValue hands the Field back.
    /// </summary>
    public class InternalMetadataValue : MetaDataValue
    {
      private Field _field;
      private const int INTERNAL_PROIRITY = 5;
      private const string INTERNAL = "INTERNAL";

			[MethodImpl(MethodImplOptions.NoInlining)]
      public InternalMetadataValue(Field field) : base(INTERNAL, (string[])null, INTERNAL_PROIRITY)
      {
				_field = field;
      }

			[MethodImpl(MethodImplOptions.NoInlining)]
      public virtual Field getInternalValue()
      {
        return _field;
      }
    }
  }
}
