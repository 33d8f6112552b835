using System;

using Document = com.daltedor.contentlibrary.Document;
using CustomListItem = com.daltedor.contentlibrary.CustomListItem;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.configurations;
using com.daltedor.utils;
using org.eclipse.jface.resource;
using org.eclipse.swt.graphics;
using DocumentGroup = com.daltedor.utils.DocumentGroup;

namespace com.daltedor.sharepoint.view
{
	/// <summary>
	/// A Document view item which is based on a CustomListItem.
	/// This viewItem gets a list of attributes instead of one document name field.
	/// </summary>
    public class CustomListItemViewItem : DocumentItem
	{

		#region Constructors

        public CustomListItemViewItem(Document doc, ISiteConfiguration configuration)
            : base(doc, configuration)
		{ }

		#endregion Constructors

		#region Methods

		public override Image getImage(ImgType type)
		{
			return FabricImages.FabricImageType.Icon.getImage(getDocument().getIcon(), type);
		}

		/// <summary>
		/// The Attachments cell text is blanked so that getImageForColumn supplies the marker for
		/// that column.
		/// </summary>
		protected internal override String getValueForColumn(String columnName)
		{
			//attachments is not displayed in the current implementation.
			if ("Attachments".Equals(columnName))
			{
				return "";
			}
			return base.getValueForColumn(columnName);
		}

		/// <summary>
		/// Rows with a listitem.DisplayName sort and group by that name in the Type column. An
		/// empty name falls back to the base comparison.
		/// </summary>
		public override object[] getComparableValuesForColumn(TableVisibleColumn column)
		{
			if ("Type".Equals(column.getName()))
			{
				String title = getString("listitem.DisplayName");
				if (JTextUtil.notEmpty(title))
				{
					return new object[] { new DocumentGroup(title) };
				}
			}
			return base.getComparableValuesForColumn(column);
		}

		public override ViewItemType getType()
		{
			return ViewItemType.CustomList;
		}

        /// <summary>
        /// With no metadata, the tooltip shows only the author and modified time.
        /// </summary>
        protected internal override String protectedGetTooltipText(bool refresh)
        {
            Document doc = getDocument();
            if (getMetadata() == null)
            {
                return JTextUtil.format(SideBarMessages.CustomItemToolTipPatternSlim,
                                        doc.getCreatedBy(),
                                        getDateTimePresentation(doc.getModified()));
            }
            return base.protectedGetTooltipText(refresh);
        }

		/// <summary>
		/// The cast assumes the content node is a CustomListItem. The Image for the descriptor is
		/// created once and shared through the JFace image registry.
		/// </summary>
		public override Image getImageForColumn(String columnName)
		{
			//show attachment icon
			if ("Attachments".Equals(columnName) && ((CustomListItem)getContentNode()).hasAttachments())
			{
				ImageDescriptor imageDescriptor = FabricImages.Attachment.getDescriptor();
				if (imageDescriptor != null)
				{
					ImageRegistry registry = JFaceResources.getImageRegistry();
					String key = "com.daltedor.sharepoint.view.CustomListItemViewItem.Attachments";
					if (registry.getDescriptor(key) == null)
					{
						registry.put(key, imageDescriptor);
					}
					return registry.get(key);
				}
			}
			return base.getImageForColumn(columnName);
		}
		#endregion Methods
	}
}
