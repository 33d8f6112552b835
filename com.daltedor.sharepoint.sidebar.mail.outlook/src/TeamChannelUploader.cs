/*
 * Works out whether files uploaded into an Office 365 team channel folder need follow-up work, and
 * runs that work once uploading and any property editing have ended. setFilesUploader resolves the
 * team and channel from the target folder, and isEnabled returns true only when a channel was
 * found. After an upload that was not cancelled, the subclass's testShouldListen decides whether
 * to register for upload events. When the upload finishes, the class either waits for the
 * properties tab to close or goes straight to onAfterClose, which runs the operation from
 * onLastOperation.
 */
using System;
using System.Text.RegularExpressions;

using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.settings;
using com.daltedor.sharepoint;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using com.daltedor.utils;

using Obvaro.SDK;
using Document = com.daltedor.contentlibrary.Document;

namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
    public abstract class TeamChannelUploader : UploadFilesAdapter, SidebarUploadListener, PropertiesTabContainer.PropertiesTabListener
    {
        /// <summary>
        /// Set in setFilesUploader; it stays null when there is no target folder, which keeps
        /// isEnabled false.
        /// </summary>
        protected internal IOffice365TeamChannel _channel = null;
        protected internal IOffice365Group _team = null;

        /// <summary>
        /// Used both to decide whether to register after upload and to recognise the matching
        /// documents in later upload events.
        /// </summary>
        protected internal abstract bool testShouldListen(Document[] darr);
        
        /// <summary>
        /// Unregisters from upload events only for matching documents; callers go on only when this
        /// returns true.
        /// </summary>
        private bool testAndRemoveListener(Document[] docs)
        {
            if (this.testShouldListen(docs))
            {
                this.getViewPart().getUploadListener().removeListener((object)this);
                return true;
            }

            return false;
        }

        /// <summary>
        /// May return null, in which case onAfterClose and LastOperationHandler start nothing.
        /// </summary>
        protected internal abstract OperationBase onLastOperation();

        /// <summary>
        /// With a pending operation, the final operation is chained to the end of its run rather
        /// than started alongside it; with none, it starts at once.
        /// </summary>
        protected internal virtual void onAfterClose(OperationBase curOp)
        {
            if (curOp != (OperationBase)null)
            {
                curOp.setOperationHandler(new LastOperationHandler(this));
            }
            else
            {
                OperationBase lastOp = this.onLastOperation();
                if (lastOp != (OperationBase)null)
                {
                    lastOp.start();
                }
            }
        }

        public TeamChannelUploader()
        {
        }

        public static string formatDate(string date)
        {
            // Input rejected by notEmpty gives an empty string; anything else is parsed and
            // printed as "MMM dd, yyyy".
            return !JTextUtil.notEmpty(date) ? "" : Utils.formatDateTime((object)Utils.parseDateTime(date, true), "MMM dd, yyyy");
        }

        public static string formatRecipient(string email)
        {
            // The non-greedy pattern strips each "<...>" part separately, so a display name
            // followed by a bracketed address keeps only the trimmed name.
            return Regex.Replace(JTextUtil.nullToEmpty(email), "<.*?>", "").Trim();
        }

        public static string formatRecipients(string[] to)
        {
            // Recipients that format to nothing are dropped, so they add no empty "; " entries.
            java.util.List recipients = JColl.removeNullOrEmpty(JColl.collect(to, new RecipientFormatter()));
            string separator = "; ";
            string joined = JTextUtil.join(separator, recipients);
            int maxLength = 64;
            if (joined.Length > maxLength)
            {
                string moreFormat = " +{0}";
                // Counts the separators after index 61, i.e. recipients that begin past the cut.
                // For example, three "; " there give hidden 3, and " +3" takes 3 characters,
                // lowering maxLength to 61.
                int hidden = joined.Substring(maxLength - "...".Length).Split(new[] { separator }, System.StringSplitOptions.None).Length - 1;
                if (hidden > 0)
                {
                    maxLength -= JTextUtil.format(moreFormat, new object[] { java.lang.Integer.valueOf(hidden) }).Length;
                }
                string result = JTextUtil.shorten(joined, maxLength);
                // When the last separator falls within the final 10 characters of the limit, the
                // text is cut after it and "..." appended, and the partly shown recipient is also
                // counted as hidden.
                if (result.LastIndexOf(separator, StringComparison.Ordinal) >= maxLength - 10)
                {
                    result = result.Substring(0, result.LastIndexOf(separator, StringComparison.Ordinal) + separator.Length) + "...";
                    hidden++;
                }
                if (hidden > 0)
                {
                    result = result + JTextUtil.format(moreFormat, new object[] { java.lang.Integer.valueOf(hidden) });
                }
                return result;
            }
            return joined;
        }

        public override void setFilesUploader(FilesUploader uploader)
        {
            base.setFilesUploader(uploader);
            ViewItem targetFolder = uploader.getTargetFolder();
            if (targetFolder != (ViewItem)null)
            {
                // The team comes from the library URL, and the channel is the one in that team
                // containing the folder URL.
                this._team = Office365GroupsHelper.getOffice365Group(targetFolder.getLibrary().getAccessUrl());
                this._channel = Office365GroupsHelper.getContainingOffice365Channel(this._team, targetFolder.getFullUrl());
            }
        }

        public override bool isEnabled()
        {
            if (this._channel != (IOffice365TeamChannel)null)
            {
                return true;
            }
            return false;
        }

        public override void onAfterUpload(IWrappedList uploaded, bool isCancelled)
        {
            var cancelled = isCancelled ? 1 : 0;
            // Cancelled uploads never register the listener.
            if (cancelled == 1) return;

            java.util.List documents = JColl.collect(uploaded.GetJavaWrappedList(), new UploadedDocumentTransformer(this));
            if (testShouldListen(((Document[])(object[])documents.toArray((object[])(Document[])new Document[0]))))
            {
                this.getViewPart().getUploadListener().addListener((object)this);
            }
        }

        public virtual void onPropertiesTabClose(PropertiesTabContainer props, PropertiesForm form, OperationBase afterClose)
        {
            // A reopening form returns before the test runs, so the upload listener is only
            // removed for a real close whose items match.
            if (form.isReopening() || !this.testAndRemoveListener(ViewItem.toDocuments(form.getViewItems())))
            {
                return;
            }
            // Unregistering first makes the final step run once per upload, not on every later
            // properties close.
            this.getViewPart().getPropertiesTabListener().removeListener((object)this);
            this.onAfterClose(afterClose);
            return;
        }

        public virtual void onPropertiesTabOpen(PropertiesTabContainer props, PropertiesForm form)
        {
        }

        public virtual void onUploadError(SideBarViewPart sidebar, IUploadItemData[] itemsToUpload, OperationBase op)
        {
            // On error the listener is only removed; no final operation is started.
            testAndRemoveListener(((Document[])(object[])JColl.collect(itemsToUpload, new UploadItemDocumentTransformer(this)).toArray((object[])new Document[0])));
        }

        public virtual void onUploadFinished(SideBarViewPart sidebar, ViewItem[] uploadedItems, bool editProperties)
        {
            if (!this.testAndRemoveListener(ViewItem.toDocuments(uploadedItems)))
            {
                return;
            }
            // With properties to edit, the final step waits for onPropertiesTabClose, which passes
            // on the operation that follows the close.
            if (editProperties)
            {
                this.getViewPart().getPropertiesTabListener().addListener((object)this);
                return;
            }
            this.onAfterClose((OperationBase)null);
        }

        /// <summary>
        /// Attached to a running operation so that the owner's final operation is returned as the
        /// next step once the chain has no other.
        /// </summary>
        internal class LastOperationHandler : OperationEventHandler.Adapter
        {
            internal TeamChannelUploader owner;

            internal LastOperationHandler(TeamChannelUploader tcu)
            {
                owner = tcu;
            }

            public override OperationBase onGetNextOperation(OperationBase op)
            {
                // The base adapter is asked first, then the static lookup; only when both give
                // null does the handler detach itself, so the owner's operation is supplied once.
                OperationBase next = base.onGetNextOperation(op);
                if (next == null)
                {
                    next = OperationBase.invokeOnGetNextOperation(op);
                }
                if (next == (OperationBase)null)
                {
                    op.removeOperationHandler((OperationEventHandler)this);
                    next = owner.onLastOperation();
                }
                return next;
            }
        }

        internal class UploadItemDocumentTransformer : java.lang.Object, Transformer
        {
            internal TeamChannelUploader owner;

            internal UploadItemDocumentTransformer(TeamChannelUploader tcu)
            {
                owner = tcu;
            }

            public virtual Document transform(IUploadItemData val)
            {
                return UploadFilesAdapter.getDocument(val);
            }

            object Transformer.transform(object obj)
            {
                return transform((IUploadItemData)obj);
            }
        }

        internal class RecipientFormatter : java.lang.Object, Transformer
        {
            internal RecipientFormatter()
            {
            }

            public virtual string transform(string val)
            {
                return TeamChannelUploader.formatRecipient(val);
            }

            object Transformer.transform(object obj)
            {
                return transform((string)obj);
            }
        }

        internal class UploadedDocumentTransformer : java.lang.Object, Transformer
        {
            internal TeamChannelUploader owner;

            internal UploadedDocumentTransformer(TeamChannelUploader tcu)
            {
                owner = tcu;
            }

            /// <summary>
            /// The input is cast to IUploadItemData, so any other type throws InvalidCastException.
            /// </summary>
            public virtual Document transform(object val)
            {
                return UploadFilesAdapter.getDocument((IUploadItemData)val);
            }

            object Transformer.transform(object obj)
            {
                return transform(obj);
            }
        }
    }
}
