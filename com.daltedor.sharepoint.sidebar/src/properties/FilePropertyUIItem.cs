/*
 * A string property item that passes itself to the formatter's getFileDisplayName to get its
 * display name.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
	public class FilePropertyUIItem : StringPropertyUIItem
	{
		public FilePropertyUIItem(com.daltedor.contentlibrary.metadata.Field fieldInfo, ViewItemProperties owner) : base(fieldInfo, owner)
		{
		}

		public override string getDisplayName(ValueFormatter formatter)
		{
			return formatter.getFileDisplayName(this);
		}
	}
}
