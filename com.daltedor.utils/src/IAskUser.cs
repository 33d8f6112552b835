namespace com.daltedor.utils
{
	/// <summary>
	/// Lets a validator ask the user about the value it checks; handed through IValidator.isValid.
	/// </summary>
	public interface IAskUser
	{
	}
}
