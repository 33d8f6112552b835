/*
 * Saves an e-mail file, described by message parameters, into a server location and replies to the
 * sender with the result. run resolves the destination, an optional metadata pair and the
 * overwrite rule. onGetNextOperation then builds the upload items and a FilesUploadOperation
 * subclass whose handler adds that metadata to each file, and respond reports the first uploaded
 * document or falls back to the base reply. The background flag switches between a drop-folder
 * upload and a ribbon upload that shows the document tab and can open the item's page. The nested
 * event handler turns errors into replies instead of dialogs.
 */
using System;
using System.Collections.Generic;

using java.lang;
using java.util.logging;

using org.eclipse.swt;
using org.eclipse.swt.widgets;

using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.mail.outlook;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.favorites;

using Document = com.daltedor.contentlibrary.Document;
using IMessage = com.daltedor.common.IMessage;
using Obvaro.SDK;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.view;
using System.IO;

namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
    public partial class UploadEMailMessageOperation : MessageOperation
    {
        private static readonly Logger Log = Logger.getLogger(typeof (UploadEMailMessageOperation).FullName);

        /// <summary>
        /// Destination resolved in run. While it is null, onGetNextOperation returns no upload and
        /// onError names a generic location.
        /// </summary>
        private ViewItem _targetLocation;
        /// <summary>
        /// Set only when onGetNextOperation builds the upload. respond reads its uploaded items, so
        /// while it is null respond goes straight to the base reply.
        /// </summary>
        private FilesUploadOperation _filesUploadOperation;
        private DialogHandler _dlgHandler;
        /// <summary>
        /// Chosen in run and handed to every upload item built in onGetNextOperation.
        /// </summary>
        private OverwriteAction _overwriteAction;
        private readonly bool _backgroundUpload;
        /// <summary>
        /// Null when parameter 7 is absent; UploadMsgData items are then left without the
        /// unique-key setting.
        /// </summary>
        private readonly java.lang.Boolean _forceUniqueName;
        /// <summary>
        /// Upload items built in onGetNextOperation; onError uses the first one's destination name
        /// as the reply tag.
        /// </summary>
        private java.util.List _fileList;

        /// <summary>
        /// Both are set together in run, and only when the destination lookup returns exactly two
        /// entries; the upload handler adds the field only when both are non-null.
        /// </summary>
        private string _metadataField;
        private string _metadataValue;

        /// <summary>
        /// Reads the background flag from parameter 6; the other constructor lets a caller pass it
        /// directly.
        /// </summary>
        public UploadEMailMessageOperation(SideBarViewPart sidebar, IMessage message) : this (
            sidebar, 
            message, 
            JTextUtil.isTrue( message.getParams()[6]))
        {
        }

        /// <summary>
        /// Parameter 7, when given, forces ("True") or forbids ("False") a unique mail name.
        /// </summary>
        public UploadEMailMessageOperation(SideBarViewPart sidebar, IMessage message, bool backgroundUpload) : base(sidebar, message, 8)
        {
            _backgroundUpload = backgroundUpload;
            _forceUniqueName = paramExists(message, 7) ? java.lang.Boolean.valueOf(JTextUtil.isTrue(getParam(message, 7))) : null;
        }

        protected internal override OperationEventHandler createEventHandler()
        {
            // The returned handler takes over dialog choice and error replies for this operation.
            return new MessageOperationEventHandlerAnonymousInnerClassHelper(this, this, getMessage());
        }

        private class MessageOperationEventHandlerAnonymousInnerClassHelper : MessageOperation.MessageOperationEventHandler
        {
            private readonly UploadEMailMessageOperation outerInstance;

            public MessageOperationEventHandlerAnonymousInnerClassHelper(UploadEMailMessageOperation outerInstance, MessageOperation op, IMessage message) : base(op, message)
            {
                this.outerInstance = outerInstance;
            }

            protected internal override DialogHandler getDialogHandler()
            {
                // Uses the base dialog handler until run has set _dlgHandler.
                return outerInstance._dlgHandler == null ? base.getDialogHandler() : outerInstance._dlgHandler;
            }

            public override bool onError(OperationBase op, System.Exception e)
            {
                // Empty tag when the list was never built, for example after a failure before
                // onGetNextOperation ran.
                string tag = (outerInstance._fileList == null || outerInstance._fileList.size() == 0) ? "" : ((IUploadItemData) outerInstance._fileList.get(0)).DestinationName;
                // && binds before ||, so the raw message is replied when a background upload
                // failed with a non-empty message, or whenever the error is a
                // MailDestinationException; the second reply value is "true" only for that
                // exception type.
                if (outerInstance._backgroundUpload && e != null && JTextUtil.notEmpty(Throwable.instancehelper_getMessage(e)) || e is MailHelper.MailDestinationException)
                {
                    outerInstance.replyError(
                        Throwable.instancehelper_getMessage(e),
                        e is MailHelper.MailDestinationException ? java.lang.Boolean.TRUE.toString() : java.lang.Boolean.FALSE.toString(),
                        tag);
                }
                else
                {
                    // Otherwise the reply is a formatted reason naming the target's server type,
                    // or the generic location when no destination was resolved.
                    string serverName = MailMessages.GenericTargetLocation;
                    if (outerInstance._targetLocation != null)
                    {
                        serverName = outerInstance._targetLocation.getConfiguration().getServerTypeDisplayName();
                    }
                    outerInstance.replyError(
                        JTextUtil.format(MailMessages.ErrorSavingEmailReason, serverName, Throwable.instancehelper_getMessage(e)),
                        tag);
                }
                // No need to call base - this way we don't get an error message dialog from this operation.
                return true;
            }
        }

        protected internal override void run()
        {
            base.run();

            java.util.ArrayList targetMetadataInfo = new java.util.ArrayList();
            // Resolves the destination from parameter 2; the helper fills the list, whose two
            // entries, when present, are read as field name then value.
            _targetLocation = MailHelper.getAttachmentsDestination(getParam(2), true, getDialogsShell(), targetMetadataInfo);

            if(targetMetadataInfo.size() == 2)
            {
                _metadataField = (string)targetMetadataInfo.get(0);
                _metadataValue = (string)targetMetadataInfo.get(1);
            }

            // Simplified selections force Choose; otherwise parameter 3 equal to "0" gives
            // CreateNew, and any other value, null included, gives OverwriteExisting.
            _overwriteAction = BrandingProvider.EnableSaveEmailSimplifySelections.isTrue()
                ? OverwriteAction.Choose
                : "0".Equals(getParam(3))
                    ? OverwriteAction.CreateNew
                    : OverwriteAction.OverwriteExisting;

            if (_backgroundUpload)
            {
                // In background mode Choose becomes Skip, and so does any action when drop-folder
                // overwriting is off; for example parameter 3 "1" with that setting false yields
                // Skip, not OverwriteExisting.
                if (_overwriteAction == OverwriteAction.Choose || SidebarConfiguration.DropFolderOverwriteExisting.isFalse())
                {
                    _overwriteAction = OverwriteAction.Skip;
                }
            }

            _dlgHandler = DialogHandler.Default;
        }

        protected internal override bool onUIStart()
        {
            // Only the foreground ribbon upload brings the document tab forward.
            if (!_backgroundUpload)
            {
                getSidebar().selectDocumentTab();
            }
            return base.onUIStart();
        }

        protected internal override OperationBase onGetNextOperation()
        {
            // Without a destination there is no follow-up operation, so nothing is uploaded.
            if (_targetLocation == null)
            {
                return null;
            }

            string name = getParam(1);
            if (name != null)
            {
                // Makes the name from parameter 1 legal for the target; the cast requires the
                // destination's content node to be a Folder.
                name = ((Folder)_targetLocation.getContentNode()).createLegalName(name);
            }
            // Builds the items from the file in parameter 0 with the chosen overwrite action,
            // tagging the method as drop folder or ribbon.
            _fileList = UploadFileData.createUploadFileData(
                    DnDFileProvider.createFromFile(getParam(0), name, ""),
                    _overwriteAction,
                    _targetLocation,
                    _backgroundUpload ? UploadMethod.OutlookDropFolder : UploadMethod.Ribbon
                );
            for (java.util.Iterator iter = _fileList.iterator(); iter.hasNext();)
            {
                IUploadItemData f = (IUploadItemData) iter.next();
                if (f is UploadMsgData)
                {
                    UploadMsgData mf = (UploadMsgData)f;
                    // Only UploadMsgData items receive the unique-key flag, as "true" or "false".
                    if (_forceUniqueName != null)
                    {
                        mf.setString("--enable--unique-key--", _forceUniqueName.toString());
                    }
                }

                if (_backgroundUpload)
                {
                    // Background uploads never offer the content-type choice.
                    f.ChooseContentType = false;
                }
            }

            // Kept in a field so respond can later read the uploaded items.
            _filesUploadOperation = new FilesUploadOperationAnonymousInnerClassHelper(this,
                getSidebar(), _targetLocation, _fileList, _backgroundUpload);
            return _filesUploadOperation;
        }

        private class FilesUploadOperationAnonymousInnerClassHelper : FilesUploadOperation
        {
            private readonly UploadEMailMessageOperation outerInstance;

            public FilesUploadOperationAnonymousInnerClassHelper(UploadEMailMessageOperation outerInstance, SideBarViewPart sidebar, ViewItem viewItem, java.util.List files, bool backgroundUpload) : base(sidebar, viewItem, files, backgroundUpload)
            {
                this.outerInstance = outerInstance;
            }

            protected internal override void onUploaderCreated(FilesUploader uploader)
            {
                // The metadata handler is registered, with the background flag, before the base
                // setup runs.
                uploader.registerHandler(new AlwaysEnabledAnonymousInnerClassHelper(this),
                                         outerInstance._backgroundUpload);

                base.onUploaderCreated(uploader);
            }

            protected internal override void usageLogDocumentUpload(Document doc)
            {
                // Each uploaded document is logged as a save-email activity under its name.
                usageLogActivity(UsageInfo.SaveEmailToSharepoint, doc.getName(), null);
            }

            protected internal override SideBarViewPart.UploadMode uploadMode()
            {
                // Parameter 4 is passed as is to UploadMode.valueOf.
                return SideBarViewPart.UploadMode.valueOf(outerInstance.getParam(4));
            }

            protected internal override void onUISuccess()
            {
                base.onUISuccess();

                // A background upload whose parameter 4 equals DefaultNoNavigation, ignoring case,
                // is also logged as a rules upload under the name in parameter 1.
                if (outerInstance._backgroundUpload && string.Equals("DefaultNoNavigation", outerInstance.getParam(4), StringComparison.OrdinalIgnoreCase))
                {
                    getSidebar().usageLogActivity(UsageInfo.OutlookRulesUpload, outerInstance.getParam(1), null);
                }
                
                // In the foreground, parameter 5 true opens the application page, but only when
                // exactly one item was uploaded.
                if (!outerInstance._backgroundUpload && JTextUtil.isTrue(outerInstance.getParam(5)))
                {
                    if (_uploadedItems.Length == 1)
                    {
                        getSidebar().openApplicationPage(_uploadedItems[0]);
                    }
                }
            }

            private class AlwaysEnabledAnonymousInnerClassHelper : UploadFilesAdapter.AlwaysEnabled
            {
                private readonly FilesUploadOperationAnonymousInnerClassHelper outerInstance;

                public AlwaysEnabledAnonymousInnerClassHelper(FilesUploadOperationAnonymousInnerClassHelper outerInstance)
                {
                    this.outerInstance = outerInstance;
                }

                public override int getPriority()
                {
                    return 350;
                }

                public override UploadAction onBeforeUpload(IUploadItemData file)
                {
                    // Adds the metadata pair found in run to every file; the upload continues in
                    // both cases.
                    if (outerInstance.outerInstance._metadataField != null && outerInstance.outerInstance._metadataValue != null)
                    {
                        file.Fields.Add(outerInstance.outerInstance._metadataField, new MetaDataValue(outerInstance.outerInstance._metadataValue));
                    }
                    return UploadAction.Continue;
                }
            }
        }

        public override void respond(System.Exception e, bool isCanceled)
        {
            bool stopped = isCanceled;
            ISiteConfiguration configuration = getSidebar().getCurrentSiteConfiguration();
            if (_filesUploadOperation != null)
            {
                // Only the first uploaded item is reported; with none, the base reply is sent.
                Document doc = (Document) JColl.firstOrDefault(_filesUploadOperation.getUploadedItems());

                if (doc != null)
                {
                    ViewItem viewItem = ViewItem.createViewItem(doc, configuration);
                    Log.fine("Upload email successfully");
                    try
                    {
                        // Replies with the id and base64 favorite joined by ";", the access URL
                        // only when the metadata is invalid for check-in (otherwise empty), and
                        // the name; returning skips base.respond.
                        replySuccess(doc.getId() + ";" + SiteHelper.toBase64(Favorite.create(viewItem, false)), doc.getMetadata() == null || !doc.getMetadata().invalidForCheckin() ? "" : doc.getAccessUrl(), doc.getName());
                        return;
                    }
                    catch (java.io.IOException ex)
                    {
                        // An IOException here is logged and control falls through to base.respond
                        // with the original error and cancel state.
                        Log.log(Level.WARNING, "failed uploading email", ex);
                    }
                }

            }
            base.respond(e, stopped);
        }
    }
}
