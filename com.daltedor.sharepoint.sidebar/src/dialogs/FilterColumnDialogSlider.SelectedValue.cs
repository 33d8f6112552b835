namespace com.daltedor.sharepoint.sidebar.dialogs
{
    public partial class FilterColumnDialogSlider
    {
        /// <summary>
        /// Text of the range at a slider step; empty outside the list.
        /// </summary>
        private string getSelectedStringValue(int index)
        {
            return index >= 0 && index < _list.size() ? java.lang.String.valueOf(_list.get(index)) : "";
        }
    }
}
