namespace com.daltedor.utils
{
	/// <summary>
	/// The host's cache handed to a social site when it is initialized.
	/// </summary>
	public interface IHostCache
	{
	}
}
