using com.daltedor.common;
using com.daltedor.contentlibrary.search;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
	/// <summary>
	/// People search fields, shown by their display name when the server gives one.
	/// </summary>
	public class PeopleSearchFieldsProvider : SearchFieldsProvider
	{
		public PeopleSearchFieldsProvider(SearchMetadata[] fields)
			: base(fields)
		{
		}

		public override string getDisplayName(SearchMetadata field)
		{
			if (field != null && JTextUtil.notEmpty(field.extDisplayName))
			{
				return field.extDisplayName;
			}
			return base.getDisplayName(field);
		}
	}
}
