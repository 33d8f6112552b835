namespace com.daltedor.sharepoint.sidebar.dialogs
{
    internal partial class InitializationJob
    {
        /// <summary>
        /// Initialises the share dialog's view model; noThrow as in SecondJob(bool).
        /// </summary>
        internal InitializationJob(ShareDialogBase owner, bool noThrow) : base(noThrow)
        {
            this.owner = owner;
        }
    }
}
