namespace com.daltedor.utils
{
	/// <summary>
	/// Named properties that can be listed, read and set; setters return the bag for chaining.
	/// </summary>
	public interface IProperties : IPropertiesBase
	{
		string[] getPropertyNames();
		object getProperty(string propertyName);
		IProperties setProperty(string propertyName, object value);
		IProperties addPropertySource(IProperties source);
	}
}
