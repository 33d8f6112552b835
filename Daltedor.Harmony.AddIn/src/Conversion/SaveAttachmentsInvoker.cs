using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.daltedor.utils;
using Daltedor.Harmony.AddIn.Properties;
using Daltedor.Harmony.AddIn.SaveAttachments;
using Daltedor.Harmony.SaveAttachments;
using Daltedor.Harmony.Utils;
using Daltedor.Native;
using Daltedor.Utils;
using log4net;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace Daltedor.Harmony.AddIn.Conversion
{
    /// <summary>
    /// Saves the attachments (and the message) of one Outlook window: asks the user in
    /// SaveAttachmentsForm which ones and where, uploads them on a worker thread through the
    /// session's uploading service and, if asked, replaces them in the mail with links.
    /// Subclasses tie the flow to an explorer or an inspector.
    /// </summary>
    internal abstract class SaveAttachmentsInvoker : ISaveAttachmentsInvoker
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly AttachmentSelection _selection;

        protected SaveAttachmentsInvoker(IOutlookItem item, AttachmentSelection selection)
        {
            CurrentItem = item;
            _selection = selection;
            Type = UploadableType.Attachment;
            ReplaceWithLinks = item != null && item.Addin.ConfigurationProvider.EmailConfiguration.ReplaceWithLinks;
        }

        public event EventHandler<SaveAttachmentsEndEventArgs> End;

        public bool ReplaceWithLinks { get; set; }
        public bool? ForceUniqueEmailname { get; set; }

        /// <summary>
        /// The kind of operation; rule uploads run unattended.
        /// </summary>
        protected UploadableType Type { get; set; }

        protected IOutlookItem CurrentItem { get; private set; }
        protected IAttachmentsProcessingSession Session { get; private set; }

        /// <summary>
        /// Control of the UI thread, on which Outlook objects and forms are used.
        /// </summary>
        protected Control Invoker
        {
            get { return CurrentItem.Addin.Invoker; }
        }

        protected virtual bool IsInline
        {
            get { return false; }
        }

        /// <summary>
        /// Only an item being composed (or an inline response) may be changed.
        /// </summary>
        private bool ItemIsReadOnly
        {
            get { return !IsInline && !CurrentItem.IsNew; }
        }

        #region Overridables

        protected abstract IAttachmentsProcessingSession CreateSession();

        protected virtual BeforePromptingArgs OnBeforePrompt()
        {
            return new BeforePromptingArgs(false);
        }

        protected virtual IntPtr GetOwnerWindowHandle()
        {
            return IntPtr.Zero;
        }

        protected virtual void OnCancelPrompt()
        {
        }

        protected virtual void OnNoPrompt()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnEnd(SaveAttachmentsEndEventArgs e)
        {
            var handler = End;
            if (handler != null)
                handler(this, e);
            ComUtils.Release(e.Uploadables);
        }

        /// <summary>
        /// Tells the user; rule uploads only log.
        /// </summary>
        protected virtual void ReplaceAttachmentsFailed(SaveAttachmentsEndEventArgs e)
        {
            Log.Error("Saving attachments failed", e.Exception);
            if (Type == UploadableType.Rule)
                return;
            var serverType = e.Session != null && e.Session.ActiveService != null ? e.Session.ActiveService.ServerTypeName : string.Empty;
            var message = e.Exception is UploadingServiceException
                              ? e.Exception.Message
                              : ReplaceWithLinks
                                    ? string.Format(DisplayStrings.FailedReplaceAttachmentsNoSend, serverType)
                                    : string.Format(DisplayStrings.FailedSaveAttachmentsNoSend, serverType);
            UIInvoke(() => DialogUtils.ShowError(GetOwnerWindowHandle(),
                                                 ReplaceWithLinks ? DisplayStrings.FailedReplaceAttachmentsTitle : DisplayStrings.FailedSaveAttachmentsTitle,
                                                 message));
        }

        /// <summary>
        /// The saved item is moved to Deleted Items once its message is on the server.
        /// </summary>
        protected virtual void DeleteOnSave(IOutlookItem item, MsgUploadable uploadedMsg, string targetId)
        {
            UIInvoke(item.Delete);
        }

        #endregion

        #region ISaveAttachmentsInvoker

        public DialogResult PromptAndConvert()
        {
            return PromptAndConvert(false, false);
        }

        public DialogResult PromptAndConvert(bool selectAllAttachments, bool selectMsg)
        {
            return PromptAndConvert(selectAllAttachments, selectMsg, false, ReplaceWithLinks);
        }

        public DialogResult PromptAndConvert(bool selectAllAttachments, bool selectMsg, bool canSaveForcefully, bool replaceAttachmentsWithLinks)
        {
            return PromptAndConvert(selectAllAttachments, selectMsg, canSaveForcefully, replaceAttachmentsWithLinks, null);
        }

        /// <summary>
        /// OK: the chosen items are being saved. No (on send): send without saving. Cancel: nothing
        /// done. Ignore: nothing to save. With canSaveForcefully and a location, the message goes
        /// straight there without asking.
        /// </summary>
        public DialogResult PromptAndConvert(bool selectAllAttachments, bool selectMsg, bool canSaveForcefully,
                                             bool replaceAttachmentsWithLinks, ILocation location)
        {
            Session = CurrentItem != null ? CreateSession() : null;
            if (Session == null)
            {
                OnCancelPrompt();
                return DialogResult.Cancel;
            }

            ReplaceWithLinks = replaceAttachmentsWithLinks;
            Session.BeforePrompt(OnBeforePrompt());
            var uploadables = Session.GetSupportedUploadables(CurrentItem.GetUserVisibleUploadables());
            if (uploadables.Length == 0)
            {
                OnNoPrompt();
                return DialogResult.Ignore;
            }

            if (canSaveForcefully && location != null)
            {
                var messages = uploadables.Where(u => u.Type == UploadableType.Msg && Session.IsEnabled(u, location)).ToArray();
                ComUtils.Release(uploadables.Except(messages).ToArray());
                Session.AddLocation(location);
                ReplaceWithLinks = false;
                Convert(messages);
                return DialogResult.OK;
            }

            using (var form = new SaveAttachmentsForm(Session, uploadables, _selection, CurrentItem, canSaveForcefully))
            {
                if (location != null)
                    Session.TargetLocation = location;
                if (selectAllAttachments)
                    form.SelectAllAttachments();
                form.SelectMsg = selectMsg;

                var result = form.ShowDialog(new Win32WindowWrapper(GetOwnerWindowHandle()));
                if (result != DialogResult.OK)
                {
                    OnCancelPrompt();
                    return result;
                }

                Session.AddLocation(form.SelectedLocation);
                ReplaceWithLinks = form.ReplaceWithLinks;
                var session3 = Session as IAttachmentsProcessingSession3;
                if (session3 != null)
                    session3.RenameUploadableMsg = form.RenameUploadableMag;
                if (Session.IsSending)
                    Session.SaveMessage = form.SaveMessage;
                Convert(form.GetSelectedUploadables());
                return DialogResult.OK;
            }
        }

        /// <summary>
        /// Uploads on a worker thread; null means every supported uploadable of the item.
        /// </summary>
        public virtual void Convert(IUploadable[] uploadables)
        {
            if (Session == null)
                Session = CreateSession();
            if (uploadables == null)
                uploadables = Session.GetSupportedUploadables(CurrentItem.GetUserVisibleUploadables());
            var converter = MailConverter.CreateConverter(CurrentItem, Session, ReplaceWithLinks, uploadables, Invoker, ItemIsReadOnly);
            OnStart();
            Localize.StartThread("Save attachments", () => Convert(converter));
        }

        public void UIInvoke(MethodInvoker method)
        {
            if (Invoker.InvokeRequired)
                Invoker.Invoke(method);
            else
                method();
        }

        #endregion

        protected void Invoke(MethodInvoker method)
        {
            UIInvoke(method);
        }

        /// <summary>
        /// Uploads the converter's uploadables to the session's target location: the messages one
        /// by one, the attachments as one operation. When links are asked for and every attachment
        /// was uploaded, the mail gets them instead of the attachments. Ends with End.
        /// </summary>
        protected void Convert(MailConverter converter)
        {
            var status = OperationStatus.Success;
            Exception error = null;
            var uploadables = converter.Uploadables;
            Session.ReplaceAttachmentsStarted();
            try
            {
                var service = Session.ActiveUploadingService;
                var location = Session.TargetLocation;
                if (service == null || location == null)
                    throw new UploadingServiceException(DisplayStrings.NoSelectedLocation);

                var session2 = Session as IAttachmentsProcessingSession2;
                var session3 = Session as IAttachmentsProcessingSession3;
                foreach (var message in uploadables.Where(u => u.Type == UploadableType.Msg))
                {
                    var result = service.UploadMessage(location, message, false,
                                                       session3 != null && session3.OpenApplicationPageAfterSave, ForceUniqueEmailname);
                    if (string.IsNullOrEmpty(result))
                    {
                        status = OperationStatus.Failed;
                        continue;
                    }
                    MailUtils.MarkItem(CurrentItem.Addin, CurrentItem, location);
                    if (session2 != null && session2.DeleteOnSave)
                        DeleteOnSave(CurrentItem, message as MsgUploadable, result.Split(';')[0]);
                }

                var files = uploadables.Where(u => u.Type != UploadableType.Msg).ToArray();
                if (files.Length > 0)
                {
                    var key = Guid.NewGuid().ToString();
                    var names = ";" + string.Join(";", files.Select(f => f.FileName).ToArray()) + ";";
                    if (!service.StartProcessAttachments(location, names, key, converter.ReplaceWithLinks, Session.IsSending))
                        status = OperationStatus.Canceled;
                    else
                    {
                        var replacements = new List<AttachmentReplacementContext>();
                        try
                        {
                            foreach (var file in files)
                            {
                                var replacement = service.UploadNextAttachment(key, location, file);
                                replacements.Add(replacement);
                                if (replacement.Status == AttachmentUploadStatus.Skiped)
                                {
                                    status = OperationStatus.Canceled;
                                    break;
                                }
                                if (replacement.Status == AttachmentUploadStatus.Failed)
                                    status = OperationStatus.Failed;
                            }
                        }
                        finally
                        {
                            service.EndUploadAttachments(key);
                        }
                        if (converter.ReplaceWithLinks && status == OperationStatus.Success)
                            converter.ConvertOnUIThread(replacements);
                    }
                }
            }
            catch (Exception e)
            {
                status = OperationStatus.Failed;
                error = e;
            }
            finally
            {
                Session.ReplaceAttachmentsFinished();
            }

            var args = new SaveAttachmentsEndEventArgs(status, error, Session, CurrentItem, uploadables);
            if (status == OperationStatus.Failed)
                ReplaceAttachmentsFailed(args);
            OnEnd(args);
        }
    }
}
