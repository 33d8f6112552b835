/*
 * Extends the session with a delete-on-save flag and a read-only indicator for that flag.
 */
namespace Daltedor.Harmony
{
	public interface IAttachmentsProcessingSession2 : IAttachmentsProcessingSession
	{
		bool	DeleteOnSave { get; set; }
		bool	IsDeleteOnSaveReadOnly { get; }
	}
}
