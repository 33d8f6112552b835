/*
 * A ContentLibraryException whose only constructor takes its message from the JobCanceled entry in
 * ErrorMessages.
 */
using com.daltedor.utils;
using com.daltedor.contentlibrary.Properties;

namespace com.daltedor.contentlibrary
{
    public class JobCanceledException : ContentLibraryException
    {
        public JobCanceledException()
            : base(ErrorMessages.JobCanceled)
        {
        }
    }
}
