using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Result of an asynchronous AddComment.
    /// </summary>
    public class AddCommentCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] _results;

        public AddCommentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            _results = results;
        }

        public SocialCommentDetail Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (SocialCommentDetail)_results[0];
            }
        }
    }
}
