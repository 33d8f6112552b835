namespace com.daltedor.sharepoint.sidebar.social
{
	/// <summary>
	/// Source of a person's picture: its address, a way to download it to a local file, a key for
	/// the picture cache and the resource shown while there is no picture.
	/// </summary>
	public interface IDownloader
	{
		string getUrl();

		string downloadToFile();

		string getUniqueId();

		string getDefaultResourceId();
	}
}
