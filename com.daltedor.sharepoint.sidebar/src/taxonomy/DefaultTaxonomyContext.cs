/*
 * Supplies the default wording and the default answer for taxonomy dialogs about documents whose
 * properties hold up check-in. getMessage maps the message key through messageKeySwitchMap to a
 * case number from 1 to 7. For most keys it also maps the reason through reasonSwitchMap to 1, 2
 * or 3, then returns a string from PropertyMessages or SideBarMessages. Both tables are built on
 * first use and cached in static fields. AttachmentsTaxonomyContext overrides getMessage and calls
 * back here for the cases it leaves alone.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.sharepoint.sidebar.properties;


namespace com.daltedor.sharepoint.sidebar.taxonomy
{
	public class DefaultTaxonomyContext : java.lang.Object
	{
		/// <summary>
		/// Cache for reasonSwitchMap, null until a message path first needs the reason.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static)]
		private static int[] reasonMap;

		/// <summary>
		/// Cache for messageKeySwitchMap, null until the first getMessage call.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static)]
		private static int[] messageKeyMap;

		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DefaultTaxonomyContext()
		{
		}

		/// <summary>
		/// Returns Yes unconditionally; the method is virtual so a subclass can return a different
		/// DialogResponse.
		/// </summary>
		[LineNumberTable(71)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TaxonomyDialogUtil.DialogResponse continueCheckedOutResponse()
		{
			return TaxonomyDialogUtil.DialogResponse.Yes;
		}

		[LineNumberTable(new byte[]
			{
				159, 139, 162, 159, 22, 70, 157, 135, 135, 103, 134, 157, 135, 135, 103, 134, 157, 135,
				135, 103, 134, 157, 135, 135, 167, 135, 135, 70, 157, 135, 135, 167
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getMessage(TaxonomyDialogUtil.MessageKey messageKey, TaxonomyDialogUtil.RequiredDialogType reason)
		{
			// An unmapped key reads 0 and returns an empty string. For example,
			// DocumentsNotReadyForCheckinWarning maps to 2, and with reason
			// PropertiesFailingValidation, which also maps to 2, the result is
			// PropertiesSessionDocumentsWithPropertiesFailingValidation.
			switch (messageKeySwitchMap()[messageKey.ordinal()])
			{
			default:
				return "";
			// Cases 1 to 4 cover the singular and plural warning and continue prompts. Each has
			// three reason-specific texts. An unmapped reason (0) falls back to the generic
			// single-document check-in text, even for the plural keys 2 and 4.
			case 1:
				switch (reasonSwitchMap()[reason.ordinal()])
				{
				default:
					return SideBarMessages.DocumentNeedCheckIn;
				case 1:
					return PropertyMessages.PropertiesSessionMissingRequiredProperties;
				case 2:
					return PropertyMessages.PropertiesSessionPropertiesFailingValidation;
				case 3:
					return PropertyMessages.PropertiesSessionRequiredPropertiesFailingValidation;
				}
			case 2:
				switch (reasonSwitchMap()[reason.ordinal()])
				{
				default:
					return SideBarMessages.DocumentNeedCheckIn;
				case 1:
					return PropertyMessages.PropertiesSessionDocumentsWithMissingRequiredProperties;
				case 2:
					return PropertyMessages.PropertiesSessionDocumentsWithPropertiesFailingValidation;
				case 3:
					return PropertyMessages.PropertiesSessionDocumentsWithRequiredPropertiesFailingValidation;
				}
			case 3:
				switch (reasonSwitchMap()[reason.ordinal()])
				{
				default:
					return SideBarMessages.DocumentNeedCheckIn;
				case 1:
					return PropertyMessages.PropertiesSessionContinueWithMissingRequiredProperties;
				case 2:
					return PropertyMessages.PropertiesSessionContinueWithPropertiesFailingValidation;
				case 3:
					return PropertyMessages.PropertiesSessionContinueWithRequiredPropertiesFailingValidation;
				}
			case 4:
				switch (reasonSwitchMap()[reason.ordinal()])
				{
				default:
					return SideBarMessages.DocumentNeedCheckIn;
				case 1:
					return PropertyMessages.PropertiesSessionContinueWithDocumentsMissingRequiredProperties;
				case 2:
					return PropertyMessages.PropertiesSessionContinueWithDocumentsPropertiesFailingValidation;
				case 3:
					return PropertyMessages.PropertiesSessionContinueWithDocumentsRequiredPropertiesFailingValidation;
				}
			// The check-in keys do not read the reason, so a null reason is accepted only on these
			// two paths; on the others, reading its ordinal throws.
			case 6:
				return SideBarMessages.DocumentNeedCheckIn;
			case 5:
				return SideBarMessages.DocumentsNeedCheckIn;
			// Removal is the only mapped key whose unmapped reason yields an empty string rather
			// than the check-in text.
			case 7:
				switch (reasonSwitchMap()[reason.ordinal()])
				{
				default:
					return "";
				case 1:
					return PropertyMessages.DocumentsWillBeDeletedMissingRequiredProperties;
				case 2:
					return PropertyMessages.PropertiesValidationFailedWillBeDeleted;
				case 3:
					return PropertyMessages.DocumentsWillBeDeletedRequiredPropertiesValidationFailed;
				}
			}
		}

		[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int[] messageKeySwitchMap()
		{
			// The table is built once and then reused. Without locking, two threads racing on the
			// first call may each build a table, but both hold identical entries.
			if (messageKeyMap != null)
			{
				return messageKeyMap;
			}
			// Sized by the enum's constant count so any key's ordinal is a valid index. The seven
			// listed keys get 1 to 7, and every other slot stays 0, which selects the empty-string
			// default.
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
		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int[] reasonSwitchMap()
		{
			if (reasonMap != null)
			{
				return reasonMap;
			}
			// Only three reasons get case numbers. Any other RequiredDialogType constant reads 0
			// and takes each reason switch's default branch.
			int[] array = new int[TaxonomyDialogUtil.RequiredDialogType.values().Length];
			array[TaxonomyDialogUtil.RequiredDialogType.MissingRequiredProperties.ordinal()] = 1;
			array[TaxonomyDialogUtil.RequiredDialogType.PropertiesFailingValidation.ordinal()] = 2;
			array[TaxonomyDialogUtil.RequiredDialogType.RequiredAndUnsubmittedProperties.ordinal()] = 3;
			reasonMap = array;
			return array;
		}
	}
}
