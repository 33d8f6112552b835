/*
 * Validator that can also produce a corrected version of a given value.
 */
namespace com.daltedor.utils.validation
{

	public interface IFixValidator : IValidator
	{
		object getFixedValue(object value);
	}
}
