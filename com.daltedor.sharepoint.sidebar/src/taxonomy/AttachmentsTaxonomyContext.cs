/*
 * Chooses the prompt text for attachments in the taxonomy dialogs by overriding getMessage from
 * DefaultTaxonomyContext. Each call turns the message key and the reason into small case numbers
 * through two lookup tables that are built on first use. It then picks an attachment-specific
 * string from TaxonomyMessages. Keys and reason combinations it does not handle go back to the
 * base class, whose own tables use the same numbering.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.daltedor.sharepoint.sidebar.taxonomy
{
	public class AttachmentsTaxonomyContext : DefaultTaxonomyContext
	{
		/// <summary>
		/// Cache for reasonSwitchMap; it stays null until the first lookup that needs a reason.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static)]
		private static int[] reasonMap;

		/// <summary>
		/// Cache for messageKeySwitchMap, filled on the first getMessage call.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static)]
		private static int[] messageKeyMap;

		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AttachmentsTaxonomyContext()
			: base()
		{
		}

		[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int[] messageKeySwitchMap()
		{
			// The table is built once and then reused. There is no locking, so two threads racing
			// on the first call may each build one, but both tables hold the same entries.
			if (messageKeyMap != null)
			{
				return messageKeyMap;
			}
			// Sized by the enum's constant count so every ordinal has a slot. Constants not set
			// below stay 0 and reach the default branch of getMessage; for example,
			// DocumentsWillBeRemoved reads 7, while any unlisted key reads 0.
			int[] array = new int[TaxonomyDialogUtil.MessageKey.values().Length];
			array[TaxonomyDialogUtil.MessageKey.ContinueWithCheckedOutDocument.ordinal()] = 3;
			array[TaxonomyDialogUtil.MessageKey.ContinueWithCheckedOutDocuments.ordinal()] = 4;
			array[TaxonomyDialogUtil.MessageKey.DocumentNeedCheckIn.ordinal()] = 6;
			array[TaxonomyDialogUtil.MessageKey.DocumentNotReadyForCheckinWarning.ordinal()] = 1;
			array[TaxonomyDialogUtil.MessageKey.DocumentsNeedCheckIn.ordinal()] = 5;
			array[TaxonomyDialogUtil.MessageKey.DocumentsNotReadyForCheckinWarning.ordinal()] = 2;
			array[TaxonomyDialogUtil.MessageKey.DocumentsWillBeRemoved.ordinal()] = 7;
			messageKeyMap = array;
			return array;
		}

		[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int[] reasonSwitchMap()
		{
			if (reasonMap != null)
			{
				return reasonMap;
			}
			// Three reasons get 1 to 3; any other reason constant reads 0.
			int[] array = new int[TaxonomyDialogUtil.RequiredDialogType.values().Length];
			array[TaxonomyDialogUtil.RequiredDialogType.MissingRequiredProperties.ordinal()] = 1;
			array[TaxonomyDialogUtil.RequiredDialogType.PropertiesFailingValidation.ordinal()] = 2;
			array[TaxonomyDialogUtil.RequiredDialogType.RequiredAndUnsubmittedProperties.ordinal()] = 3;
			reasonMap = array;
			return array;
		}

		[LineNumberTable(new byte[]
			{
				159, 140, 130, 159, 14, 70, 189, 135, 103, 134, 189, 135, 167, 135, 135, 70, 189, 135,
				167
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getMessage(TaxonomyDialogUtil.MessageKey messageKey, TaxonomyDialogUtil.RequiredDialogType reason)
		{
			// A null messageKey throws here when its ordinal is read. Keys mapped to 1 and 2, the
			// not-ready-for-checkin warnings, have no case here and reach the default, so the base
			// class supplies their text.
			switch (messageKeySwitchMap()[messageKey.ordinal()])
			{
			default:
				return base.getMessage(messageKey, reason);
			case 3:
				// Failing validation (2) gets its own text, while missing required (1) and
				// required-and-unsubmitted (3) share one. An unmapped reason reads 0 and falls
				// back to the single-attachment check-in text.
				switch (reasonSwitchMap()[reason.ordinal()])
				{
				case 2:
					return TaxonomyMessages.ContinueWithPropertiesFailingValidation;
				case 1:
				case 3:
					return TaxonomyMessages.ContinueWithMissingRequiredProperties;
				default:
					return TaxonomyMessages.AttachmentNeedCheckIn;
				}
			case 4:
				switch (reasonSwitchMap()[reason.ordinal()])
				{
				case 2:
					return TaxonomyMessages.ContinueWithAttachmentsPropertiesFailingValidation;
				case 1:
				case 3:
					return TaxonomyMessages.ContinueWithAttachmentsMissingRequiredProperties;
				default:
					// The plural key also falls back to the singular check-in text here.
					return TaxonomyMessages.AttachmentNeedCheckIn;
				}
			// The plain check-in keys never read the reason, so a null reason passes through these
			// two cases.
			case 6:
				return TaxonomyMessages.AttachmentNeedCheckIn;
			case 5:
				return TaxonomyMessages.AttachmentsNeedCheckIn;
			case 7:
				switch (reasonSwitchMap()[reason.ordinal()])
				{
				case 2:
					return TaxonomyMessages.AttachmentsValidationFailedWillBeDeleted;
				case 1:
				case 3:
					return TaxonomyMessages.AttachmentsEmptyRequiredWillBeDeleted;
				}
				// An unmapped reason leaves the switch, and the base class supplies the text; for
				// this key that is an empty string.
				break;
			}
			return base.getMessage(messageKey, reason);
		}
	}
}
