/*
 * Sends an Outlook item after its attachments have been replaced with links. Convert decides
 * whether a conversion pass runs at all. OnEnd then, once the replacement finishes, asks the
 * interceptor whether the item may close and runs the session's BeforeSend. If both allow it,
 * OnEnd queues SafeSend on the invoker, and SafeSend re-queues itself after a failed send until a
 * per-instance counter stops it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Daltedor.Harmony.SaveAttachments;
using Daltedor.Harmony.Utils;
using log4net;
using Outlook = Microsoft.Office.Interop.Outlook;
namespace Daltedor.Harmony.AddIn.Conversion
{
    internal class OnSendInvoker : InspectorSaveAttachmentsInvoker
    {
        #region Members

        /// <summary>
        /// Counts SafeSend calls and is never reset: calls with values 0 through 3 try to send, and
        /// the fifth call returns without trying.
        /// </summary>
        private int _sendCounter;
        private readonly bool _isInline;
        public bool TwoPhaseSend { get; private set; }

        #endregion

        public OnSendInvoker(InspectorInterceptor interceptor) : base(interceptor, null)
        {
            // Set in the constructor so the flag is in place before Convert or any base
            // replacement reads it.
            ReplaceWithLinks = true;
            _isInline = interceptor.IsInline;
        }

        protected override void StartSidebarBeforePrompt()
        {
            // The base sidebar start is skipped only when an inline explorer exists and has
            // already initialized its sidebar.
            if (Interceptor.InlineExplorer == null || !Interceptor.InlineExplorer.SidebarInitialized)
                base.StartSidebarBeforePrompt();
        }

        protected override void OnEnd(SaveAttachmentsEndEventArgs e)
        {
            Log.Debug("OnSendInvoker:OnEnd");
            try
            {
                // if the status is cancelled wasn't asked to cancel thr send
                if (e.Status != OperationStatus.Ok)
                {
                    // Leaving here still runs base.OnEnd in the finally block, but no send is
                    // queued.
                    Log.Error("Replace attachments failed!", e.Exception);
                    return;
                }

                var session = Interceptor.CurrentSession;

                // Send-scenario archive session is an OnOpen session so it is before send.
                session.IsSending = false;

                var args = new CloseArgs(true, false, TaxonomyContextType.BeforeClose);
                if (!Interceptor.CanClose(args))
                {
                    // Cancelling here also skips BeforeSend and the queued send.
                    e.SendCancelled = true;
                    return;
                }

                bool send = false;
                // Exceptions from BeforeSend are logged and rethrown, so they leave OnEnd after
                // base.OnEnd has run and no send is queued.
                Invoke(() => {
                    try
                    {
                        send = session.BeforeSend(Interceptor.OutlookItem);
                    }
                    catch (COMException comEx)
                    {
                        Log.Debug("COMException caught in lambda: ", comEx); throw;
                    }
                    catch (Exception ex)
                    {
                        Log.Debug("Exception caught in lambda: ", ex); throw;
                    }
                });
                if (!send)
                {
                    Log.Debug("Send canceled by sessoion's BeforeSend");
                    e.SendCancelled = true;
                    return;
                }
            }
            finally
            {
                // Runs on every path, including the early returns and exceptions; execution
                // reaches the send below only when all checks passed.
                base.OnEnd(e);
            }

            Log.Debug("OnSendInvoker:OnEnd - asynchronously sending the outlook item");
            // Flagged before the send is queued, so the interceptor already sees a send in
            // progress when SafeSend runs.
            Interceptor.SendInProgress = true;
            // this is a workaround for a known issue of Outlook
            // after replacing the attachments there are cases where the item is still edited
            // waiting to let the outlook call "stopediting" before sending the item
            Invoker.BeginInvoke(new MethodInvoker(SafeSend));
        }

        protected override void DeleteOnSave(IOutlookItem item, MsgUploadable uploadedMsg, string targetId)
        {
            // The item is marked to be deleted after it is submitted.
            item.DeleteAfterSubmit = true;
        }

        protected override void ReplaceAttachmentsFailed(SaveAttachmentsEndEventArgs e)
        {
            UIInvoke(() =>
                         {
                             // Uploading-service failures get the base handling, make the session
                             // prompt about replacing attachments, and end as Canceled; every
                             // other failure goes to OnSendInterceptor instead.
                             if (e.Exception is UploadingServiceException)
                             {
                                 baseReplaceAttachmentsFailed(e);
                                 Interceptor.CurrentSession.PromptAboutReplaceAtts = true;
                                 e.Status = OperationStatus.Canceled;
                             }
                             else
                                 OnSendInterceptor.ReplaceAttachmentsFailed(e.Exception, Interceptor, ReplaceWithLinks);
                         });
        }

        private void baseReplaceAttachmentsFailed(SaveAttachmentsEndEventArgs e)
        {
            base.ReplaceAttachmentsFailed(e);
        }

        public override void Convert(IUploadable[] uploadables)
        {
            // Example: with two Msg uploadables and one file, singles holds the one file, so
            // TwoPhaseSend is true and only that file is converted. When all are Msg and the item
            // is not inline, nothing is converted.
            IUploadable[] singles = uploadables.Where(p => p.Type != UploadableType.Msg).ToArray();
            TwoPhaseSend = singles.Length != 0 || _isInline;   // if there is a single link in msg
            if (TwoPhaseSend)
                base.Convert(singles);
        }

        private void SafeSend()
        {
            if (_sendCounter++ > 3)
            {
                // too risky to continue - we might get infinite loop
                return;                
            }


            try
            {
                // A false result re-queues SafeSend, bounded by _sendCounter. A thrown exception
                // is only logged and not retried.
                if (!MailUtils.SafeSend(Interceptor.OutlookItem))
                {
                    Log.ErrorFormat("SafeSend failed for item {0}", Interceptor.CurrentItem.GetHashCode());
                    Invoker.BeginInvoke(new MethodInvoker(SafeSend));
                    return;
                }

                Log.Debug("SafeSend succeeded");
            }
            catch (Exception e)
            {
                Log.Error("Send failed", e);
            }
        }

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
