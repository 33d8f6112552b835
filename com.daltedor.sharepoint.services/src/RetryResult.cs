namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// What a service hook decides after a failed web call. Each retry value has two spellings.
    /// </summary>
    public enum RetryResult
    {
        /// <summary>The failure is passed on to the caller.</summary>
        NoRetry = 0,

        /// <summary>The call is made again; a new failure is put to the hooks again.</summary>
        RETRY1 = 1,

        /// <summary>The call is made once more; a failure of that attempt is passed on.</summary>
        RETRY2 = 2,

        ContinueRetry = RETRY1,

        LastRetry = RETRY2
    }
}
