/*
 * Turns each kind of property UI item into display text, one method per field type, so callers
 * must pick the method that matches the item they hold.
 */
namespace com.daltedor.sharepoint.sidebar.properties {

	/*
	 * format to display modified value
	 */
	public interface ValueFormatter {
		string getAttachmentsDisplayName(AttachmentsUIItem auii);
		string getChoiceDisplayName(ChoicePropertyUIItem cpuii);
		string getSingleLineDisplayName(StringPropertyUIItem spuii);
		/// <summary>
		/// Number and currency fields share NumberPropertyUIItem, so the chosen method, not the
		/// item type, decides whether currency formatting applies.
		/// </summary>
		string getNumberDisplayName(NumberPropertyUIItem npuii);
		string getCurrencyDisplayName(NumberPropertyUIItem npuii);
		string getDateAndTimeDisplayName(DateTimePropertyUIItem dtpuii);
		string getFileDisplayName(FilePropertyUIItem fpuii);
		string getURLDisplayName(HyperlinkOrPictureUIItem hopuii);
		string getManagedKeywordsDisplayName(ManagedKeywordsUIItem mkuii);
		string getManagedMetadataDisplayName(ManagedMetadataUIItem mmuii);
		string getModerationStatusDisplayName(ModerationStatusUIItem msuii);
		string getMultiLineDisplayName(MultiLinePropertyUIItem mlpuii);
		string getPersonOrGroupDisplayName(PersonOrGroupPropertyUIItem pogpuii);
		string getRatingDisplayName(RatingUIItem ruii);
		/// <summary>
		/// Lookup fields are formatted from a drop-down property item.
		/// </summary>
		string getLookupDisplayName(DropDownPropertyUIItem ddpuii);
		string getWorkflowStatusDisplayName(WorkflowStatusUIItem wsuii);
	}
}
