namespace com.daltedor.utils
{
	/// <summary>
	/// Read access to named string properties.
	/// </summary>
	public interface IPropertiesBase
	{
		string getString(string propertyName);
		bool isTrue(string propertyName);
	}
}
