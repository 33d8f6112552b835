/*
 * Carries the outcome of an attachment save run to event handlers: its status, any exception, the
 * processing session, the Outlook item being handled and the items to upload.
 */
using System;

namespace Daltedor.Harmony.SaveAttachments
{
    public class SaveAttachmentsEndEventArgs : EventArgs
    {
        public SaveAttachmentsEndEventArgs(OperationStatus status, Exception exception,
            IAttachmentsProcessingSession session, IOutlookItem current, IUploadable[] uploadables)
        {
            Status = status;
            Exception = exception;
            CurrentItem = current;
            Uploadables = uploadables;
            Session = session;
        }

        public Exception Exception { get; private set; }
        /// <summary>
        /// Status and SendCancelled have public setters, so handlers may change them after
        /// construction; SendCancelled starts false.
        /// </summary>
        public OperationStatus Status { get; set; }
        public bool SendCancelled { get; set; }
        public IOutlookItem CurrentItem { get; private set; }
        public IUploadable[] Uploadables { get; private set; }
        public IAttachmentsProcessingSession Session { get; private set; }
    }
}
