/*
 * Validation contract that checks a value using a user prompt and a context, then reports an error
 * message.
 */
namespace com.daltedor.utils.validation
{

	public interface IValidator
	{
		bool isValid(object value,IAskUser askUser,IProperties context);
		string getErrorMessage();
	}
}
