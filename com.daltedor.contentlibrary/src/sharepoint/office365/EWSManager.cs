/*
 * Creates a mail document for a channel: it copies an Exchange item into the drafts folder of the
 * source mailbox, tags the copy with the channel's id and name through EWS, and wraps the copy's
 * id in a mailbox document.
 */
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.obvaro.data;
using com.daltedor.sharepoint.services.EWS;
using EWSID = com.daltedor.sharepoint.services.EWS.ExchangeWebServices.EWSID;
using com.daltedor.social;
using com.daltedor.utils;
using System;

namespace com.daltedor.contentlibrary.sharepoint.office365
{
	public class EWSManager : IEWSManager
	{
		public MailDocument createMailDocument(String sourceAddress, EWSID ewsId, String name, Folder parent, ContentType ct, IOffice365TeamChannel channel)
		{
			EWSID[] ewsIDs;
			try
			{
				ewsIDs = ExchangeWebServices.copyItem(sourceAddress, "drafts", new EWSID[] { ewsId });
			}
			catch (EWSException ex)
			{
				// A missing folder gets a hint appended to its message while keeping the error
				// code; other EWS errors propagate unchanged.
				if (ex.getCode() == "ErrorFolderNotFound")
					throw new EWSException(ex.Message + " " + com.daltedor.contentlibrary.Properties.ErrorMessages.VerifyOutlookAndObvaroAccount, ex.getCode());
				throw;
			}
			MailProperty[] updatedProps = {
						EWSProperties.CreateProperty(EWSProperties.ChannelId, channel.getId()),
						EWSProperties.CreateProperty(EWSProperties.ChannelName, channel.getDisplayName()) 
			};
			// Only the first returned id is used, since a single item was copied.
			ExchangeWebServices.updateProperties(ewsIDs[0], updatedProps);
			// ct must be an SPContentType, or the cast throws.
			return new MailboxDocument(parent, name, ewsIDs[0], (SPContentType)ct);
		}
	}
}
