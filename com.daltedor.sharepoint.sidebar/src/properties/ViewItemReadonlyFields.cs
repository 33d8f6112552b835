namespace com.daltedor.sharepoint.sidebar.properties
{
	using FieldDefinition = com.daltedor.contentlibrary.metadata.FieldDefinition;
	using FieldTypeEnum = com.daltedor.contentlibrary.metadata.FieldTypeEnum;
	using DocumentItem = com.daltedor.sharepoint.view.DocumentItem;
	using eMultipleDocs = com.daltedor.sharepoint.view.eMultipleDocs;
	using FolderItem = com.daltedor.sharepoint.view.FolderItem;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;

	/// <summary>
	/// Which fields cannot be edited for a selection: none when no selected item may be edited,
	/// fields the definition marks read-only, the file name when several items are selected, and
	/// the content type when documents and folders are mixed.
	/// </summary>
	public class ViewItemReadonlyFields : java.lang.Object, IViewItemReadonlyFields
	{
		private readonly ViewItem _item;

		protected internal ViewItemReadonlyFields(ViewItem item)
		{
			_item = item;
		}

		public static ViewItemReadonlyFields createInstance(ViewItem item)
		{
			return new ViewItemReadonlyFields(item);
		}

		public static eMultipleDocs getReadOnlyStatus(java.util.List items)
		{
			bool anyEditable = false, anyDocument = false, anyFolder = false;
			java.util.Iterator it = items.iterator();
			while (it.hasNext())
			{
				ViewItem item = (ViewItem)it.next();
				anyEditable |= item.canEdit();
				anyDocument |= item is DocumentItem;
				anyFolder |= item is FolderItem;
			}
			if (items.size() > 0 && !anyEditable)
			{
				return eMultipleDocs.AllReadOnly;
			}
			if (items.size() <= 1)
			{
				return eMultipleDocs.None;
			}
			return anyDocument && anyFolder ? eMultipleDocs.MixedDocsFolders : eMultipleDocs.MulipleDocs;
		}

		public virtual string[] getFields()
		{
			return new string[] { BasePropertyUIItem.ContentType };
		}

		public virtual bool isReadOnly(FieldDefinition fd, eMultipleDocs md)
		{
			if (md == eMultipleDocs.AllReadOnly || !fd.isEditable() || (_item != null && !_item.canEdit()))
			{
				return true;
			}
			if (md == eMultipleDocs.None)
			{
				return false;
			}
			if (fd.getFieldType() == FieldTypeEnum.File)
			{
				return true;
			}
			return md == eMultipleDocs.MixedDocsFolders && java.util.Arrays.asList(getFields()).contains(fd.getName());
		}

		public virtual string getReadonlyMessage(FieldDefinition fd)
		{
			return fd.isEditable() ? PropertyMessages.SeveralDocuments : PropertyMessages.EditPropertyOnTheServer;
		}
	}
}
