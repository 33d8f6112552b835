/*
 * Wraps a possible value as a popup list entry that shows the value's own text, counts as a
 * context item with a prompt to select an existing value, and uses the theme's in-list value
 * colour.
 */
using global::org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
	internal class PossibleValueFancyListItem : FancyListItem
	{
		public PossibleValueFancyListItem(IPossibleValue dataItem) : base(dataItem)
		{
		}
		
		public override string getText()
		{
			// The cast holds because the constructor accepts only an IPossibleValue as the data
			// item.
			return ((IPossibleValue)getDataItem()).getText();
		}
		
		public override bool isContextItem()
		{
			return true;
		}
		
		public override string getContextPromptText()
		{
			return SearchMessages.SelectExistingValue;
		}
		
		public override Color getColor(IFancyPopupListTheme theme)
		{
			return theme.getColor(IFancyPopupListTheme.Colors.ValueInList);
		}
	}
}
