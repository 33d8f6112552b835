/*
 * Internal contract for any object that returns a single string value on request.
 */
namespace com.daltedor.configurations
{
    internal interface IValueProvider
    {
        string GetValue();
    }
}
