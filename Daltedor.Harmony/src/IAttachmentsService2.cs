/*
 * Adds an IUploadable-based enable check and an initialization wait to the base service.
 */
namespace Daltedor.Harmony
{
	public interface IAttachmentsService2 : IAttachmentsService
	{
		bool	IsEnabled(IUploadable attachment);
		void	WaitUntilInitialize();
	}
}
