/*
 * Reports the mail integration's attachments action as a text code, and marks that action usable
 * in the shared configuration before the first answer.
 */
using IKVM.Attributes;
using com.daltedor.sharepoint.sidebar.messaging;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	public class GetReplacedAttachmentsSettingsOperation : DirectMessage
	{
		[LineNumberTable(14)]
		public GetReplacedAttachmentsSettingsOperation() : base()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 66, 106, 135, 108, 149, 135, 135, 
			135
		})]
		protected internal override string handle(string[] msgParams)
		{
			// The static flag is shared by all instances, so the configuration is changed only
			// until the first call completes it.
			if (!GetReplacedAttachmentsSettingsOperation._handledConfig)
			{
				setAttachmentActionUsable();
			}
			// Codes 0, 1 and 2 map to their codes, and any other value falls back to the same
			// answer as 0.
			switch (MailIntegrationConfiguration.getMailIntegrationConfiguration().getAttachmentsAction())
			{
			case 0:
				return "ATTACHMENTES_DO_NOT_REPLACE";
			case 1:
				return "ATTACHMENTES_ASK_TO_REPLACE";
			case 2:
				return "ATTACHMENTES_REPLACE_AUTO";
			default:
				return "ATTACHMENTES_DO_NOT_REPLACE";
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 130, 103, 105, 110
		})]
		private void setAttachmentActionUsable()
		{
			MailIntegrationConfiguration mailIntegrationConfiguration = MailIntegrationConfiguration.getMailIntegrationConfiguration();
			mailIntegrationConfiguration.setAttachmentActionUsable(true);
			// The flag is set only after the configuration change.
			GetReplacedAttachmentsSettingsOperation._handledConfig = true;
			System.Threading.Thread.MemoryBarrier();
		}

		private static volatile bool _handledConfig;
	}
}
