/*
 * Picks the e-mail wording for the save warnings and the default answer for continuing with
 * checked-out items. getMessage turns the message key into a case number through
 * messageKeySwitchMap. For keys that depend on a reason, it also turns the reason into 1, 2 or 3
 * through reasonSwitchMap. Both tables are built on first use and cached in the static fields. Any
 * key or reason this class does not handle goes to DefaultTaxonomyContext.getMessage.
 * continueCheckedOutResponse returns No, where the base class returns Yes.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.daltedor.sharepoint.sidebar.taxonomy
{
	/// <summary>
	/// E-mail texts for the save warnings. Keys or reasons it does not map fall back to the base
	/// document texts.
	/// </summary>
	public class EMailMessageTaxonomyContext : DefaultTaxonomyContext
	{
		/// <summary>
		/// Cached reason table, null until reasonSwitchMap first runs; a zero entry means the
		/// reason is unmapped.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static)]
		private static int[] reasonMap;

		[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static)]
		private static int[] messageKeyMap;

		[LineNumberTable(7)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EMailMessageTaxonomyContext()
			: base()
		{
		}

		[LineNumberTable(new byte[]
			{
				159, 140, 162, 159, 14, 70, 189, 135, 103, 134, 189, 135, 167, 135, 135, 70, 189, 135,
				167
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getMessage(TaxonomyDialogUtil.MessageKey messageKey, TaxonomyDialogUtil.RequiredDialogType reason)
		{
			// For example, DocumentNotReadyForCheckinWarning maps to 1, which has no case below,
			// so it takes the default and returns the base document text.
			switch (messageKeySwitchMap()[messageKey.ordinal()])
			{
			default:
				return base.getMessage(messageKey, reason);
			case 3:
				// Missing input and BOTH share the missing-properties text. A reason outside the
				// table falls to the e-mail check-in text.
				switch (reasonSwitchMap()[reason.ordinal()])
				{
				case 2:
					return TaxonomyMessages.ContinueWithEMailPropertiesFailingValidation;
				case 1:
				case 3:
					return TaxonomyMessages.ContinueWithEMailMissingRequiredProperties;
				default:
					return TaxonomyMessages.EMailNeedCheckIn;
				}
			// A reason outside the table still returns the singular EMailNeedCheckIn text here,
			// not EMailsNeedCheckIn.
			case 4:
				switch (reasonSwitchMap()[reason.ordinal()])
				{
				case 2:
					return TaxonomyMessages.ContinueWithEMailsPropertiesFailingValidation;
				case 1:
				case 3:
					return TaxonomyMessages.ContinueWithEMailsMissingRequiredProperties;
				default:
					return TaxonomyMessages.EMailNeedCheckIn;
				}
			case 6:
				return TaxonomyMessages.EMailNeedCheckIn;
			case 5:
				return TaxonomyMessages.EMailsNeedCheckIn;
			case 7:
				// Reasons not handled here break out to the base text for deleted documents.
				switch (reasonSwitchMap()[reason.ordinal()])
				{
				case 2:
					return TaxonomyMessages.EmailValidationFailedWillBeDeleted;
				case 1:
				case 3:
					return TaxonomyMessages.EmailEmptyRequiredWillBeDeleted;
				}
				break;
			}
			return base.getMessage(messageKey, reason);
		}

		[LineNumberTable(46)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TaxonomyDialogUtil.DialogResponse continueCheckedOutResponse()
		{
			// Overrides the base Yes, so callers asking for the default answer on checked-out
			// e-mails get No.
			return TaxonomyDialogUtil.DialogResponse.No;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(7)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Static)]
		internal static int[] messageKeySwitchMap()
		{
			// Built lazily without a lock; concurrent first calls may each build a table, but
			// every build has the same content.
			if (messageKeyMap != null)
			{
				return messageKeyMap;
			}
			// Must mirror the case numbers used in this class's getMessage. This class keeps its
			// own copy, separate from the base class table.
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

		[Modifiers(Modifiers.Static | Modifiers.Synthetic | Modifiers.Private)]
		[LineNumberTable(7)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int[] reasonSwitchMap()
		{
			if (reasonMap != null)
			{
				return reasonMap;
			}
			// Zero marks an unmapped reason, so only these three reasons reach a reason-specific
			// e-mail text; any other reason takes each switch's default or breaks out.
			int[] array = new int[TaxonomyDialogUtil.RequiredDialogType.values().Length];
			array[TaxonomyDialogUtil.RequiredDialogType.MissingRequiredProperties.ordinal()] = 1;
			array[TaxonomyDialogUtil.RequiredDialogType.PropertiesFailingValidation.ordinal()] = 2;
			array[TaxonomyDialogUtil.RequiredDialogType.RequiredAndUnsubmittedProperties.ordinal()] = 3;
			reasonMap = array;
			return array;
		}
	}
}
