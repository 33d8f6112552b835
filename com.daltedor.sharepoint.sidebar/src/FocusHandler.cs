/*
 * Declares a single parameterless setFocus method for types that can be asked to take focus.
 */
namespace com.daltedor.sharepoint.sidebar
{
	public interface FocusHandler
	{
		void setFocus();
	}
}
