/*
 * Contract a module implements to connect a server: it reports its server type, browses for and
 * creates locations, is told when the target location changes, exposes its uploading service, and
 * rewrites an item's attachments from their names and HTML files.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Daltedor.Harmony
{
	/// <summary>
	/// This is the main interface that modules should implement for providing connectivity and services for Harmony
	/// </summary>
	public interface IAttachmentsService
	{
		bool	CanSelectLocation { get; }
		bool BeforeSend(IOutlookItem item);
		ILocation	Browse(Control mainWindowAccess);
		ILocation	CreateAttachmentsLocation(string user, string serializedLocation);
		string	ConversionLinksHeader { get; }
		/// <summary>
		/// Obsolete without the error flag only raises a warning, so every implementer must still
		/// supply this member.
		/// </summary>
		[Obsolete("Not used in our code, kept here for SxS with an older version module")]
		IList<ILocation>	FixedLocations { get; }
		IModule	Module { get; }
		string	ServerTypeName { get; }
		string	GetSelectLocationItemText(bool multipleAddins);
		[Obsolete("Not used in our code, kept here for SxS with an older version module")]
		bool	IsEnabled(Microsoft.Office.Interop.Outlook.Attachment attachment);
		bool	TargetLocationChanged(ILocation location);
		IAttachmentsUploadingService	UploadingService { get; }
		string ReplaceAttachments(IOutlookItem olItem, string[] attNames, string[] htmlFiles, bool isReadOnly);
	}
}
