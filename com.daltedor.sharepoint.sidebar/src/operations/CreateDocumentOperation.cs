/*
 * Picks and runs one of four ways to create a new document in a library folder, from a content
 * type and an optional template URL. The static create factory tests the variants in a fixed order
 * and returns the first one that is enabled. Every variant goes through the base constructor,
 * which falls back to the content type's document URL when no template is given. Each variant's
 * onUIStart gathers user input into protected fields, such as a link URL and name, or a file name
 * and an overwrite answer. Its run(Folder) reads those fields and may set _newDoc, which is then
 * passed to the follow-up navigation operation.
 */
using System;

using com.daltedor.common;
using com.daltedor.common.ui.widgets;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using com.daltedor.sharepoint.sidebar.plugins.builtin;
using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.operations
{
    public abstract class CreateDocumentOperation : SidebarOperation
    {
        /// <summary>
        /// Folder item the document is created under. run casts its content node to Folder, so it
        /// must represent a folder or library.
        /// </summary>
        protected ViewItem _target;
        protected ContentType _contentType;

        protected String _docName;
        protected String _docLinkUrl;
        /// <summary>
        /// Set only by the simple variant, from the user's answer when the chosen name already
        /// exists.
        /// </summary>
        protected Boolean _overwrite;

        /// <summary>
        /// Left null by every path that hands creation to a browser, an external editor or the
        /// template manager.
        /// </summary>
        protected Document _newDoc;

        /// <summary>
        /// Template address the variants use. The constructor fills it from the content type when
        /// the caller passes none.
        /// </summary>
        protected String _templateUrl;

        protected abstract void run(Folder current);

        public static CreateDocumentOperation create(SideBarViewPart sidebar, ViewItem target, ContentType contentType)
        {
            // Passes a null template, so the constructor falls back to the content type's document
            // URL.
            return create(sidebar, target, contentType, null);
        }

        public static CreateDocumentOperation create(
            SideBarViewPart sidebar,
            ViewItem target,
            ContentType contentType,
            String templateUrl)
        {
            // Order matters: a document-link content type wins over everything else, then the
            // Beldadex manager, then the external editor. Only when none applies is the
            // name-prompting simple create used.
            if (CreateDocumentLinkOperation.isEnabled(contentType))
            {
                // Needs the content type flagged as a document link and the link-creation setting
                // on. The template URL is kept only for building the NewLink page address.
                return new CreateDocumentLinkOperation(sidebar, target, contentType, templateUrl);
            }
            if (CreateUsingBeldadexOperation.isEnabled(contentType, templateUrl))
            {
                return new CreateUsingBeldadexOperation(sidebar, target, contentType, templateUrl);
            }
            else if (CreateUsingExternalEditorOperation.isEnabled(target, contentType, templateUrl))
            {
                return new CreateUsingExternalEditorOperation(sidebar, target, contentType, templateUrl);
            }
            else
            {
                // Fallback variant. It prompts for a file name and creates the file through
                // SharepointServices, or through the content type's own new-document page.
                return new SimpleCreateDocumentOperation(sidebar, target, contentType, templateUrl);
            }
        }

        protected CreateDocumentOperation(
            SideBarViewPart sidebar,
            ViewItem target,
            ContentType contentType,
            String templateUrl)
            : base("Create new document", sidebar, 8, true)
        {
            _target = target;
            _contentType = contentType;
            // Worked case: a null templateUrl yields the content type's document URL, so
            // _templateUrl can still be null only if that is null too.
            _templateUrl = JTextUtil.valOrDefault(templateUrl, _contentType.getDocumentUrl());
        }

        protected internal override Boolean onUIStart()
        {
            ((SharepointTableExplorer)_sidebar.getSharepointExplorer()).forceFocus();
            return base.onUIStart();
        }

        protected internal override void run()
        {
            base.run();
            // Runs the base work first, then the variant's run on the target's folder. A target
            // whose content node is not a Folder throws InvalidCastException here.
            run((Folder)_target.getContentNode());
        }

        private class CreateDocumentLinkOperation : CreateDocumentOperation
        {
            private String _createDocLinkUrl = null;

            public static Boolean isEnabled(ContentType contentType)
            {
                // The setting is read as text: "true" enables plain mode, "advanced" enables
                // dialog mode, and any other value disables this variant.
                String allow = global::com.daltedor.configurations.GlobalSitesConfiguration.AllowCreateLinkToDocument.getValue();
                if (contentType.isTrue("com.daltedor.contentlibrary.ContentType.IsDocumentLink"))
                {
                    if (JTextUtil.isTrue(allow) || JTextUtil.nullEquals("advanced", allow))
                        return true;
                }
                return false;
            }

            public CreateDocumentLinkOperation(
                SideBarViewPart sidebar,
                ViewItem target,
                ContentType contentType,
                String templateUrl)
                : base(sidebar, target, contentType, templateUrl)
            { }

            protected internal override Boolean onUIStart()
            {
                String allow = global::com.daltedor.configurations.GlobalSitesConfiguration.AllowCreateLinkToDocument.getValue();

                // Advanced mode asks for the link URL and name here and creates the link item in
                // run. Otherwise a NewLink page URL is built now and opened in a browser in run.
                if (JTextUtil.nullEquals("advanced", allow))
                {
                    URLInputDialog dialog = new URLInputDialog(
                        getDialogsShell(),
                        JTextUtil.join(", ",
                            PropertyMessages.URLInputDialogCreateLinkToDocumentLinkUrl,
                            PropertyMessages.URLInputDialogCreateLinkToDocumentLinkDesc),
                        PropertyMessages.URLInputDialogCreateLinkToDocumentTitle,
                        (URLFieldDefinition)_contentType.getFieldDefinition("URL"),
                        null, null, false);

                    int insetResult = dialog.open();
                    if (insetResult == org.eclipse.jface.window.Window.OK)
                    {
                        string value;
                        if (JTextUtil.notEmpty((value = dialog.getValue().ToString())))
                        {
                            // The input is "<URL>, <NAME>", separated by a comma.
                            var splitedInputValues = value.TrimEnd(',').Split(',');
                            if (splitedInputValues.Length == 2)
                            {
                                _docName = splitedInputValues[1].Trim();
                                _docLinkUrl = splitedInputValues[0].Trim();
                                if(!_docName.EndsWith(JWebUtil.EXT_ASPX))
                                {
                                    _docName += JWebUtil.EXT_ASPX;
                                }
                            }
                        }
                    }
                }
                else
                {
                    _createDocLinkUrl = WebHelpers.normalizeUrl(this.getCreateDocumentLinkUrl(), true);
                }
                // The && pair binds before ||, so the UI start goes ahead when either the advanced
                // name and URL are both set or the plain-mode page URL is set. Otherwise it
                // returns false.
                if (JTextUtil.notEmpty(_docName) && JTextUtil.notEmpty(_docLinkUrl)
                    || JTextUtil.notEmpty(_createDocLinkUrl))
                    if (base.onUIStart())
                        return true;
                return false;
            }

            protected override void run(Folder current)
            {
                if (JTextUtil.nullEquals(
                    global::com.daltedor.configurations.GlobalSitesConfiguration.AllowCreateLinkToDocument.getValue(),
                    "advanced"))
                {
                    // The link is created on the library itself, with the folder path passed
                    // separately. That path is empty when current is the library root.
                    _newDoc = ((Folder)current.getLibrary()).createDocumentLink(
                                    _docName,
                                    _docName,
                                    _docLinkUrl,
                                    current.getLibrary() != current ? current.getPath() : "",
                                    _contentType);
                    // Selection is skipped when no view item could be made for the new link.
                    ViewItem vi = _target.createViewItem(_newDoc);
                    if (vi != null)
                    {
                        // Selecting touches the explorer widget, so the task goes through syncExec
                        // instead of running on the operation's own thread.
                        JUIUtil.syncExec(new SelectViewItemTask(this, vi));
                    }
                }
                else
                {
                    if (JTextUtil.notEmpty(_createDocLinkUrl))
                    {
                        WebUtils.browseTo(_createDocLinkUrl, _contentType.getName());
                    }
                }
            }

            private class SelectViewItemTask : java.lang.Runnable
            {
                private readonly CreateDocumentLinkOperation _operation;
                private readonly ViewItem _viewItem;

                public SelectViewItemTask(CreateDocumentLinkOperation operation, ViewItem viewItem)
                {
                    _operation = operation;
                    _viewItem = viewItem;
                }

                public void run()
                {
                    ((SharepointTableExplorer)_operation._sidebar.getSharepointExplorer()).select(_viewItem);
                }
            }
        }

        public virtual String getCreateDocumentLinkUrl()
        {
            // Example: a ServerRelativeUrl of "/sites/team/" becomes "sites/team". With a target
            // path of "/Docs/Sub/", folderSuffix becomes "/sites/team/Docs/Sub". With a root site
            // it is "/Docs/Sub".
            String siteSuffix = JTextUtil.trim(JTextUtil.nullToEmpty(_target.getSite().getString("site.ServerRelativeUrl")), "/");
            String folderSuffix = JTextUtil.format("{0}/{1}",
                    !JTextUtil.notEmpty(siteSuffix) ? "" : JTextUtil.format("/{0}", siteSuffix),
                    JTextUtil.trim(_target.getPath(), "/"));
            int layoutsIndex = _templateUrl != null ? _templateUrl.IndexOf("/_layouts") : -1;
            String customNewLinkPage = JTextUtil.valOrDefault(
                layoutsIndex >= 0 ? _templateUrl.Substring(layoutsIndex) : null,
                "/_layouts/NewLink.aspx");
            // Source is itself a URL nested in the query, so its slashes, dot, "?", "=" and "&"
            // are written pre-escaped (%2F, %2E, %3F, %3D, %26), and its inserted parts go through
            // encodeUrl.
            String newDocUrl = JTextUtil.format(

               "{0}{1}?" +
                "List={2}" +
               "&RootFolder={3}" +
               "&ContentTypeId={4}" +
               "&Source={5}%2FForms%2FAllItems%2Easpx%3FRootFolder%3D{6}%26View%3D{7}",

               _target.getSiteUrl(),
               customNewLinkPage,
               _target.getLibraryId(),
               folderSuffix,
               _contentType.getID(),
               JFileUtil.encodeUrl(
                       JTextUtil.format("{0}/{1}",
                                       !JTextUtil.IsNullOrEmpty(siteSuffix)
                                               ? JTextUtil.format("/{0}", siteSuffix) : "",
                                       JTextUtil.trim(((ContentNode)_target.getLibrary()).getPath(), "/"))),
               JFileUtil.encodeUrl(folderSuffix),
               JFileUtil.encodeUrl(_sidebar.getNavigationContent().getCurrentLibraryView().getId())
               );
            // Because Source is the last parameter, the escaped "&FolderCTID=" becomes part of the
            // Source value, not a new top-level parameter. It is added only when the target has
            // metadata with a content type.
            if (null != _target.getMetadata() && null != _target.getMetadata().getContentType())
            {
                newDocUrl += JTextUtil.format("%26FolderCTID%3D{0}", JFileUtil.encodeUrl(_target.getMetadata().getContentType().getID()));
            }
            return newDocUrl;
        }

        protected internal override void onUIError(Exception e)
        {
            // Every variant reports UI-phase failures through the sidebar with the same
            // create-failure message.
            _sidebar.informOnFailure(e, SideBarMessages.FailedToCreateNewDocument);
        }

        private class CreateUsingExternalEditorOperation : CreateDocumentOperation
        {
            public static Boolean isEnabled(ViewItem target, ContentType contentType, String templateUrl)
            {
                // The extension comes from the template URL when one is given, otherwise from the
                // content type.
                String fileExtension = !JTextUtil.notEmpty(templateUrl)
                        ? contentType.getFileExtension()
                        : JFileUtil.getFileExtension(templateUrl);

                // Runs before the template-extension test, so content types with their own
                // new-document page never go to the external editor while web apps are enabled,
                // even for template files.
                if (contentType.isTrue("com.daltedor.contentlibrary.ContentType.SupportsNewDocument")
                        && target.getConfiguration().getOpenInWebApps())
                    return false;
                // Template extensions in this list always go to the external editor once the check
                // above has passed.
                if (JTextUtil.containsIgnoreCase(new String[] { "dotx", "dotm", "xltx", "xltm", "potx", "potm" }, fileExtension) //Microsoft Office template files
                        )
                    return true;
                String[] siteCollectionData = target.getSite().getSiteCollectionData(null);
                // Other files qualify only if there is no template, or the template starts with
                // the first entry of the site collection data, and the three web-app conditions
                // below also hold.
                bool result = JTextUtil.IsNullOrEmpty(templateUrl)
                        || (siteCollectionData != null && templateUrl.StartsWith(siteCollectionData[0]));
                if (result
                        && JUIUtil.showEnterpriseContent()
                        && SideBarViewPart.supportsExecuter(fileExtension, ShellExecuter.EditWebApps)
                        && target.getConfiguration().getOpenInWebApps())
                    return true;
                return false;
            }

            protected internal CreateUsingExternalEditorOperation(
                SideBarViewPart sidebar,
                ViewItem target,
                ContentType contentType,
                String templateUrl)
                : base(sidebar, target, contentType, templateUrl)
            { }

            protected override void run(Folder current)
            {
                // The editor works from the template and the target's configuration, so _newDoc
                // stays null and navigation afterwards gets no new document.
                new BuiltinOpenDocumentHandler().createInExternalEditor(
                    current,
                    _templateUrl,
                    _target.getConfiguration());
                // The usage entry records the template URL, because no created document name is
                // known here.
                usageLogActivity(UsageInfo.DocumentNew, _templateUrl, null);
            }
        }

        private class CreateUsingBeldadexOperation : CreateDocumentOperation
        {
            public static Boolean isEnabled(ContentType contentType, String templateUrl)
            {
                // Applies the same default as the constructor, so the check is made on the URL the
                // operation would use.
                templateUrl = JTextUtil.valOrDefault(templateUrl, contentType.getDocumentUrl());
                if (ExtensionsHelper.getConfigurationProvider().getGlobalSitesConfiguration().supportBeldadexTemplateManager()
                    && SideBarViewPart.isBeldadexETMContentType(templateUrl))
                    return true;
                return false;
            }

            public CreateUsingBeldadexOperation(
                SideBarViewPart sidebar,
                ViewItem target,
                ContentType contentType,
                String templateUrl)
                : base(sidebar, target, contentType, templateUrl)
            { }

            protected override void run(Folder current)
            {
                // Creation is handed to the template manager, opened with the current folder, a
                // prompt naming the content type, and the sidebar's dialog shell handle as the
                // owner window.
                string usageString = SiteHelper.buildUrlForBeldadexTemplateManager(_contentType, current);
                String templateToken = JTextUtil.format(PropertyMessages.BeldadexETMSelectATemplate, _contentType.getName());
                OpenBeldadexETM.open(_sidebar, usageString, templateToken , _contentType.getID(), current.getSite(), new com.daltedor.common.ExtLONG(_sidebar.getDialogsShell().handle));
            }
        }

        private class SimpleCreateDocumentOperation : CreateDocumentOperation
        {
            private String _fileExtension;

            protected internal SimpleCreateDocumentOperation(
                SideBarViewPart sidebar,
                ViewItem target,
                ContentType contentType,
                String templateUrl)
                : base(sidebar, target, contentType, templateUrl)
            {
                String templateExtension = !JTextUtil.notEmpty(templateUrl)
                        ? _contentType.getFileExtension()
                        : JFileUtil.getFileExtension(templateUrl);
                // A "dotx" template is saved under the "docx" extension, for example "Plan"
                // becomes "Plan.docx". Other extensions are kept.
                _fileExtension = !JTextUtil.nullEquals("dotx", templateExtension)
                    ? templateExtension
                    : "docx";
            }

            /// <summary>
            /// overwrite is a one-element array used as an out parameter. have2AskUserAgain writes
            /// the overwrite answer for the last accepted name into it.
            /// </summary>
            private String getDocNameFromUser(String templateExtension, Boolean[] overwrite)
            {
                InputDialogEx dialog = _sidebar.getInputNameDialog(
                    SideBarMessages.DocumentName,
                    "." + templateExtension);

                String result = null;
                do
                {
                    // A return code of 1 is the JFace cancel code, so cancelling returns null and
                    // aborts creation.
                    if (1 == dialog.open())
                    {
                        return null;
                    }

                    String userInput = dialog.getValue();
                    // Blank or whitespace-only input also aborts, the same way as cancel.
                    if (userInput == null || JTextUtil.nullEquals(userInput?.Trim(), ""))
                    {
                        return null;
                    }

                    // The loop repeats while the name is invalid, or exists and the user declines
                    // to replace it.
                    result = formatDocumentName(userInput, templateExtension);

                }
                while (have2AskUserAgain(result, overwrite));

                return result;
            }

            private String formatDocumentName(String name, String templateExtension)
            {
                String extension = JFileUtil.getFileExtension(name);
                // Example with extension "docx": "Report" becomes "Report.docx", and "Report.docx"
                // is left as is. With an empty template extension, the name is never changed.
                if (JTextUtil.nullEquals(extension?.Trim(), templateExtension?.Trim())
                        || JTextUtil.IsNullOrEmpty(templateExtension))
                {
                    return name;
                }
                else
                {
                    return name + '.' + templateExtension;
                }
            }

            private Boolean have2AskUserAgain(String name, Boolean[] overwrite)
            {
                try
                {
                    overwrite[0] = doesDocumentExist(name);
                }
                catch (ContentLibraryException e)
                {
                    // An invalid path shows the error and loops back to the prompt. Any other
                    // library error is rethrown and ends the dialog loop.
                    if (e.getErrorCode() == ContentLibraryError.InvalidPath)
                    {
                        JUIUtil.openErrorMessageBox(
                            SideBarMessages.DocumentName,
                            e.Message, getDialogsShell());
                        overwrite[0] = false;
                        return true;
                    }
                    else
                    {
                        Utils.rethrow(e);
                    }
                }
                // A name that does not exist yet is accepted with overwrite false.
                if (!overwrite[0])
                {
                    return false;
                }
                // The question depends on library versioning: an existing file is either given a
                // new version or overwritten.
                Boolean areVersionsEnabled = LibraryItem.areVersionsEnabled(_sidebar.getNavigationContent().getCurrentDocumentLibrary());
                String overrite = SideBarMessages.ExistingDocumentLocal
                    + '\n'
                    + (areVersionsEnabled ? SideBarMessages.AddNewVersionQuestion
                            : SideBarMessages.OverwriteQuestion);
                // "Yes" keeps overwrite true and ends the loop. "No" asks for another name.
                return !askOverriteDocument(SideBarMessages.DocumentName, name, overrite);
            }

            private Boolean doesDocumentExist(String fileName)
            {
                Boolean[] existInFolder = new Boolean[] { false };
                // The lookup runs as a job that writes into the shared array. The value is read
                // once execJob returns.
                JUIUtil.execJob(new DocumentExistsJob(this, existInFolder, fileName));
                return existInFolder[0];
            }

            private Boolean askOverriteDocument(String title, String fileName, String message)
            {
                String msg = JTextUtil.format(message, fileName);
                // Only button index 0, the yes answer, counts as consent to replace the file.
                return 0 == JUIUtil.getYesNoMsgDialog(title, msg, org.eclipse.jface.dialogs.MessageDialog.ERROR, getDialogsShell(), 2).open();
            }

            protected internal override Boolean onUIStart()
            {
                Boolean[] shouldOverwrite = new Boolean[1];
                // A null name means the user cancelled or entered nothing, so false is returned
                // without the base UI start.
                _docName = getDocNameFromUser(_fileExtension, shouldOverwrite);
                if (_docName == null)
                {
                    return false;
                }
                _overwrite = shouldOverwrite[0];
                return base.onUIStart();
            }

            protected override void run(Folder current)
            {
                // Content types with their own new-document page open it in a browser, so nothing
                // is created locally and _newDoc stays null.
                if (_contentType.isTrue("com.daltedor.contentlibrary.ContentType.SupportsNewDocument"))
                {
                    WebUtils.browseTo(_contentType.createNewDocument(current, _docName));
                }
                else
                {
                    // Creates the file from the template under the chosen name. The overwrite
                    // answer decides whether an existing file is replaced.
                    Document newDoc = SharepointServices.createDocument(
                                    current,
                                    _contentType,
                                    _templateUrl,
                                    _docName,
                                    _overwrite,
                                    getMonitor());

                    this._newDoc = newDoc;
                    usageLogActivity(UsageInfo.DocumentNew, _newDoc.getName(), null);
                    String path = _newDoc.getPath();
                    // The view item for the new document is cast to DocumentItem, then opened with
                    // its path and the sidebar's UI context.
                    DocumentItem documentItem = (DocumentItem)_target.createViewItem(_newDoc);
                    new BuiltinOpenDocumentHandler().openNewDocument(
                        documentItem,
                        path,
                        _sidebar.getUIOperationCtx(),
                        getMonitor());
                }
            }

            private class DocumentExistsJob : SecondJob
            {
                private readonly SimpleCreateDocumentOperation _operation;
                private readonly Boolean[] _exists;
                private readonly String _fileName;

                public DocumentExistsJob(SimpleCreateDocumentOperation operation, Boolean[] exists, String fileName)
                {
                    _operation = operation;
                    _exists = exists;
                    _fileName = fileName;
                }

                protected internal override void run()
                {
                    // The lookup is against the navigation's current documents folder, not the
                    // target folder. Any non-null node with that name counts as existing.
                    _exists[0] = _operation._sidebar.getNavigationContent().getCurrentDocumentsFolder().getContentNode(_fileName) != null;
                }
            }
        }

        protected internal override OperationBase onGetNextOperation()
        {
            // _newDoc is null for browser, external editor and Beldadex paths, and for simple
            // creation on content types that open in the browser.
            return new UploadNavigateOperation.FromNew(_sidebar, _target, _newDoc);
        }
    }
}
