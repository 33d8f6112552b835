namespace com.daltedor.sharepoint.sidebar.dialogs
{
    public abstract partial class FilterColumnDialog
    {
        /// <summary>
        /// Makes sure the class is initialised before a subclass is.
        /// </summary>
        public static void ClassInit()
        {
        }
    }
}
