namespace Daltedor.Native
{
	/// <summary>
	/// Where a navigation comes from.
	/// </summary>
	public enum UrlContext
	{
		Browser
	}
}
