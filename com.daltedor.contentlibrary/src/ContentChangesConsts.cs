namespace com.daltedor.contentlibrary
{
	/// <summary>
	/// Shared constants used by versioning code
	/// </summary>
	public class ContentChangesConsts
	{
		/// <summary>
		/// VersionId of the last entry fetched by an issued query equals -1
		/// </summary>
		public const int FetchedAllItems = -1;
		
		/// <summary>
		/// VersionId of the last entry fetched by an issued query equals -2
		/// </summary>
		public const int HasMoreItems = -2;
	}
}
