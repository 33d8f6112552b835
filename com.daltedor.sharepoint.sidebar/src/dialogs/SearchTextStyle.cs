/*
 * Supplies the display style for the dialog's search field: no dummy color (null), a fixed text
 * style value of 2048, and the WITH_KEY cursor-setting style of the toolkit field.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class SearchTextStyle : com.daltedor.sharepoint.sidebar.toolkit.TextWithSuggestedList.Style
	{
		internal ShareDialogBase owner;

		internal SearchTextStyle(ShareDialogBase owner)
		{
			this.owner = owner;
		}

		public override org.eclipse.swt.graphics.Color getDummyColor()
		{
			return null;
		}

		public override int getTextStyle()
		{
			return 2048;
		}

		public override com.daltedor.sharepoint.sidebar.toolkit.TextWithSuggestedList.CursorSettingStyle getCursorSettingStyle()
		{
			return com.daltedor.sharepoint.sidebar.toolkit.TextWithSuggestedList.CursorSettingStyle.WITH_KEY;
		}
	}
}
