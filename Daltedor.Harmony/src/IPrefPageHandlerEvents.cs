/*
 * Named event sink; because of params, callers may pass no extra arguments and an empty array
 * arrives.
 */
namespace Daltedor.Harmony
{
	public interface IPrefPageHandlerEvents
	{
		void	OnEvent(string name, params object[] eParams);
	}
}
