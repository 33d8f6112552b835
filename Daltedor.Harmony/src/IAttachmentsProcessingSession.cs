/*
 * Session state for processing an item's attachments: the attachment services, the current and
 * refreshed location lists, the target location, and flags that govern prompting, saving and
 * sending. Callers ask which uploadables are supported, then pass the item, the uploadables and
 * their replacement contexts to ReplaceAttachments, which returns a string. BeforePrompting is
 * raised around the BeforePrompt call, and ReplaceAttachmentsStarted and
 * ReplaceAttachmentsFinished are separate calls beside the read-only InReplaceAttachments flag.
 */
using System;
using System.Collections.Generic;

namespace Daltedor.Harmony
{
	public interface IAttachmentsProcessingSession
	{
		event EventHandler<BeforePromptingArgs> BeforePrompting;

		IAttachmentsService ActiveService { get; }
		IAttachmentsUploadingService ActiveUploadingService { get; }
		bool	AddNewVersion { get; set; }
		bool	DontPromptAboutSaveMessage { get; set; }
		bool	HasMultipleServices { get; }
		bool	InReplaceAttachments { get; }
		bool	IsPromptAboutReplaceAtts { get; }
		bool	IsPromptAboutReplaceAttsReadOnly { get; }
		bool	IsSending { get; set; }
		IAttachmentsLocations	Locations { get; }
		IList<ILocation>	LocationsList { get; }
        IList<ILocation> FavoritesList { get; }
		IWidgetHost	MainWindow { get; }
		bool	PromptAboutReplaceAtts { get; set; }
		IList<ILocation>	RefreshedLocationsList { get; }
		bool	SaveMessage { get; set; }

        bool ProcessingLinks { get; set; }

		/// <summary>
		/// Services is a mutable List, so code can change the set of services directly as well as
		/// through AddAttachmentsService.
		/// </summary>
		List<IAttachmentsService>	Services { get; }
		bool	ServicesAreAvailabe { get; }
		ILocation	TargetLocation { get; set; }

		void	AddAttachmentsService(IAttachmentsService service);
		void	AddLocation(ILocation location);
		void	BeforePrompt(BeforePromptingArgs beforePromptArgs);
		bool	BeforeSend(IOutlookItem item);
		/// <summary>
		/// GetSupportedUploadables returns an array, while HasSupportedUploadables returns only a
		/// bool.
		/// </summary>
		IUploadable[] GetSupportedUploadables(IUploadable[] uploadables);
        bool HasSupportedUploadables(IUploadable[] uploadables);
        bool IsEnabled(IUploadable uploadable, ILocation location);

		void	ReplaceAttachmentsFinished();
		void	ReplaceAttachmentsStarted();
		void	RestoreSettings(bool update);
		void	SavePromptAboutReplaceAtts(bool value);
		void	WaitUntilInitialized();
		/// <summary>
		/// Unlike IAttachmentsService.ReplaceAttachments, which takes name and HTML file arrays,
		/// this overload works on uploadables and AttachmentReplacementContext values.
		/// </summary>
		string ReplaceAttachments(IOutlookItem item, IUploadable[] uploadables,
			IEnumerable<AttachmentReplacementContext> replacements, bool isReadOnly);	

	}
}
