/*
 * Uploading contract: a started processing run and per-item uploads share the operationKey string,
 * EndUploadAttachments takes the current location string, and UploadMessage handles a whole
 * message.
 */
namespace Daltedor.Harmony
{
	public interface IAttachmentsUploadingService
	{
		[System.Obsolete("Not used. Kept for backward compatibility")]
		IModule Module { get; }
		void	EndUploadAttachments(string currentLoc);
		bool StartProcessAttachments(ILocation location, string attachmentNames,
			string operationKey, bool replace, bool send);
		AttachmentReplacementContext UploadNextAttachment(
		    string operationKey, ILocation location, IUploadable uploadable);
		/// <summary>
		/// forceUniqueName is nullable, so null is a third state besides forcing unique names on or
		/// off.
		/// </summary>
		string	UploadMessage(ILocation location, IUploadable uploadable,
			bool willBeClosed, bool openApplicationPage, bool? forceUniqueName);
	}
}
