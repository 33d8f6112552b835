namespace com.daltedor.sharepoint.sidebar.dialogs
{
    public partial class SuggestedPeopleOfGroupProvider
    {
        internal partial class SearchJob
        {
            /// <summary>
            /// Searches for the provider's current term and hands the rows to the callback on the
            /// UI thread; noThrow as in SecondJob(bool).
            /// </summary>
            internal SearchJob(SuggestedPeopleOfGroupProvider provider, bool noThrow, com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.Callback callback)
                : base(noThrow)
            {
                this.provider = provider;
                this.callback = callback;
            }
        }

        /// <summary>
        /// The row shown when a search finds nobody.
        /// </summary>
        internal partial class NotFoundEntry
        {
            internal NotFoundEntry(SuggestedPeopleOfGroupProvider provider) : base(provider, ShareDialogMessages.NoResultFound)
            {
                notFoundOwner = provider;
            }
        }
    }
}
