using System;
using System.Collections.Generic;
using java.lang;
using ikvm.runtime;
using java.util.concurrent.atomic;
using java.beans;
using System.Runtime.CompilerServices;
using org.eclipse.swt.widgets;
using com.daltedor.configurations;

namespace com.daltedor.sharepoint.sidebar
{
    public partial class SideBarViewPart : org.eclipse.ui.part.ViewPart, com.daltedor.sharepoint.sidebar.plugins.SidebarPluginContext, com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener, com.daltedor.sharepoint.sidebar.extensions.JobProgressUI.ProgressUIProvider, com.daltedor.common.Disposable, org.eclipse.ui.services.IDisposable, com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer.PropertiesTabListener, com.daltedor.sharepoint.sidebar.properties.PropertyChangedListener, com.daltedor.sharepoint.sidebar.properties.PropertiesHolderViewPart, ILicenseChanged, org.eclipse.ui.ISizeProvider, IUIWidgetsHandler, FocusHandler
    {
        public virtual java.util.List getFoldersFromClipboardIfExist()
        {
            string[] paths = (string[])getClipboard().getContents(org.eclipse.swt.dnd.FileTransfer.getInstance());
            DirectoryPredicate folderPredicate = new DirectoryPredicate(this);
            // Only a clipboard made entirely of folder paths is expanded into full folder trees. A
            // mix of files and folders, or no file data at all, gives null.
            if (paths != null && com.daltedor.common.collections.JColl.areAll(paths, folderPredicate))
                return com.daltedor.common.JFileUtil.getFullFolderTrees(paths, false);

            return null;
        }


        public virtual sidebar.operations.SidebarOperation getPasteOperation(view.ViewItem target, java.util.List/*<UploadFileData>*/ list, java.util.List folders, bool suppressNavigation, view.BaseViewItem originalTarget)
        {
            bool isFolder = suppressNavigation;
            // Only folder and custom list item targets accept a paste. Anything else returns null
            // before logging.
            bool isFolderOrList = target.getContentNode() is com.daltedor.contentlibrary.Folder || target.getContentNode() is com.daltedor.contentlibrary.CustomListItem;
            if (!isFolderOrList)
                return null;

            string targetType = null;
            if (target != null && target.getType() != null)
                targetType = target.getType().toString();

            logUpload("paste", targetType, list);

            java.util.List folders1 = com.daltedor.common.collections.JColl.removeNulls(com.daltedor.common.collections.JColl.collect(list, new UploadItemDnDDataTransformer()));
            // Folders taken from internal drag data are checked before any upload starts. If they
            // can't be copied or moved to this target, an error box is shown and nothing runs.
            if ((com.daltedor.common.collections.JColl.hasElements(folders1) && !sidebar.@internal.actions.PasteDocumentsAction.canCopyOrMoveFolder(folders1, target)))
            {
                com.daltedor.common.JUIUtil.openErrorMessageBox(getDocumentsDialogTitle(), SideBarMessages.NoCopyFoldersAmongSite, getDialogsShell());
                return null;
            }


            // Only the first dragged item decides whether this is a move with metadata. If it is,
            // that item's clipboard is cleared so the same data isn't pasted a second time.
            if (com.daltedor.common.collections.JColl.hasElements(folders1) && sidebar.@internal.actions.PasteDocumentsAction.canCopyOrMoveWithMetadata((com.daltedor.common.InternalDnDData)folders1.get(0), target))
            {
                //move;
                ((com.daltedor.common.InternalDnDData)folders1.get(0)).clearClipboard();
                return getUserOperations().getMoveFilesOperation(target, list);
            }

            // There is nothing to do when the file list is empty, unless folder upload is enabled
            // by branding and there are folders to send.
            if (!com.daltedor.common.collections.JColl.hasElements(list) && !(sidebar.extensions.BrandingProvider.FolderUploadEnabled.isTrue(new object[0]) && com.daltedor.common.collections.JColl.hasElements(folders)))
                return null;

            // A new context number is taken for every paste that gets this far, even when no
            // Outlook items are moved, so numbers can be skipped.
            long context = _outlookContext.incrementAndGet();
            // Outlook items are only handed over when running embedded, and only when there are
            // files in the list.
            if (com.daltedor.common.JUIUtil.EMBEDDED_WINDOW && com.daltedor.common.collections.JColl.hasElements(list))
                startMovingItemsFromOutlookToObvaro(list, context);

            // Folder upload takes priority over the list-item and file uploads below, unless the
            // target forbids folder creation.
            if (com.daltedor.common.collections.JColl.hasElements(folders) && com.daltedor.common.JTextUtil.isFalse(target, "folder.NoFolderCreation"))
                return new sidebar.operations.FolderUploadOperation(this, target, list, folders, isFolder);

            if (target is sharepoint.view.CustomListItemViewItem)
            {
                return new sidebar.operations.ListItemAttachmentsUploadOperation(this, (sharepoint.view.CustomListItemViewItem)target, list);   
            }
            return new sidebar.operations.ExtendedFilesUploadOperation(this, target, list, false, true, false, isFolder, context, originalTarget);
        }


        public virtual void logUpload(string methodName, object dest, java.util.List list)
        {
            // Leave early so no arrays are built when FINE logging is off.
            if (!Log.isLoggable(java.util.logging.Level.FINE))
                return;

            object[] objs = new object[0];
            if (com.daltedor.common.collections.JColl.hasElements(list))
            {
                // The first slot holds the destination and the rest hold item names. For example,
                // 3 items give a 4-slot array.
                objs = new string[list.size() + 1];
                ((string[])objs)[0] = (string)dest;
                for (int i = 0; i < list.size(); i++)
                    ((string[])objs)[i + 1] = ((Obvaro.SDK.IUploadItemData)list.get(i)).DestinationName;
            }

            com.daltedor.common.LogUtils.LogMethodInfo(Log, methodName, objs);
        }


        private void startMovingItemsFromOutlookToObvaro(java.util.List list, long context)
        {
            java.util.Iterator it = list.iterator();
            while (it.hasNext())
            {
                Obvaro.SDK.IUploadItemData o = (Obvaro.SDK.IUploadItemData)it.next();
                if (o is plugins.UploadFileData)
                {
                    plugins.UploadFileData ufd = (plugins.UploadFileData)o;
                    // Only the first upload item that needs marking or deleting after the drag
                    // starts the Outlook transfer and gets the context string. The loop stops
                    // there, so later items never get it.
                    if (ufd.markItemAsSavedWithObvaro(false) || ufd.deleteItemAfterDnD())
                    {
                        extensions.ExtensionsHelper.getOutlookConnector().startDnDToObvaro(java.lang.String.valueOf(context), !isExplorer());
                        ufd.setString("OutlookUploadContext", java.lang.Long.toString(context));
                        break;
                    }
                }
            }
        }


        bool runOperationSync(sidebar.operations.SidebarOperation op, bool waitAll)
        {
            // A null operation, or one whose start fails, reports false. Callers can't tell these
            // two cases apart.
            if (op == null || !op.start())
                return false;

            // Without waiting, true only means the operation started, not that it finished.
            if (!waitAll)
                return true;

            long counter = 1;

            // This busy-waits on the UI thread while pumping SWT events, so the operation and any
            // UI it posts can still make progress. It returns only when isFinished reports true.
            while (!op.isFinished())
            {
                Display.getCurrent().readAndDispatch();
                // The counter is masked with 1023, so the thread yields once every 1024 loop
                // passes, for example at counter 1024, 2048 and so on, rather than on every pass.
                if ((counter & 1023) == 0)
                    Thread.@yield();
                counter++;
            }
            return true;
        }

        public virtual bool isExplorer()
        {
            // This returns false only when the window is embedded and _isExplorer is false. In
            // every other case it returns true.
            if (!(com.daltedor.common.JUIUtil.EMBEDDED_WINDOW && !_isExplorer))
                return true;

            return false;
        }


        public virtual bool pasteFolder(view.ViewItem target, string folder, bool suppressNavigation)
        {
            return pasteFolder(target, folder, suppressNavigation, (ISecondaryDragDropAction)null);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        static Display getDisplay()
        {
            return Display.getDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual org.eclipse.swt.dnd.Clipboard getClipboard()
        {
            // The clipboard is created lazily on first use from the current display, so this must
            // first be called on the UI thread.
            if (_clipboard == null)
                _clipboard = new org.eclipse.swt.dnd.Clipboard(Display.getCurrent());

            return _clipboard;
        }


        public virtual tabs.ISidebarTab getDocumentTab()
        {
            return _documentsTab;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void noPeopleSelect()
        {
            hideIntegratedBusinessCard();

            Log.finest("noPeopleSelect");
        }


        public virtual bool inDocumentsTab()
        {
            // Being in the documents tab also needs the top control to be the main wrap. This is
            // false when another panel covers it.
            return ((object)getSelectedTab() == getDocumentTab() && _topmostContainer.getTopControl() == _wrap);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        string getHookUrl(string hookName)
        {
            // A hook name that already starts with "http" is taken to be a full URL and returned
            // unchanged.
            if (java.lang.String.instancehelper_startsWith(hookName, "http"))
                return hookName;

            obvaro.bridge.IHookBridge hookBridge = extensions.ExtensionsHelper.getHookBridge();
            return hookBridge != null ? hookBridge.getHookUrl(hookName) : new StringBuilder("https://promo.example/outlook/").append(hookName).toString();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void displayBizcard(extensions.ICardInfo userSelectionInfo)
        {
            if (_peopleTab == null)
            {
                Log.severe("People tab was not initialized.");
                return;
            }
            // The model can refuse the operation, and in that case the card is not shown.
            if (!_model.onOperationStart(512))
                return;

            // Any card already open is hidden before the new one is displayed.
            noPeopleSelect();

            _peopleTab.displayBizcard(userSelectionInfo);
            selectTab((tabs.ISidebarTab)_peopleTab, false);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void selectDocumentTab()
        {
            selectDocumentTab(true);
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createSearchControl(org.eclipse.swt.widgets.Composite toolBarPanel)
        {
            _searchControl = new controls.NavigationPanel(this, toolBarPanel, 0);
            _searchControl.setLayoutData(new org.eclipse.swt.layout.GridData(org.eclipse.swt.layout.GridData.GRAB_HORIZONTAL | org.eclipse.swt.layout.GridData.FILL_HORIZONTAL));
            _breadcrumbsBar = _searchControl.getNavigationControl().getBreadcrumbs();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setPeopleTabMode()
        {
            _tabControl.enableTab(_peopleTab);
            // Without a social server configuration, the people tab is switched to updates mode.
            _peopleTab.setUpdatesMode(sidebar.social.UserProfileHelper.getSocialServerConfiguration() != null ? false : true, false);

            if (common.JUIUtil.notDisposed(_wrap))
                _wrap.layout(true, true);
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void createBrowserHostTab(bool refreshUI, string tabName)
        {
            // A tab that already exists is never created twice.
            if (_tabControl.getTab(tabName, true) != null)
                return;

            tabs.BrowserHostTab tab;
            extensions.ISiteConfiguration config = social.UserProfileHelper.getSocialServerConfiguration();
            // The topics tab is built only when a social server configuration exists and enables
            // it.
            if (java.lang.String.instancehelper_equals(tabName, SideBarMessages_DoNotTranslate.TopicsTabName) && config != null && extensions.ISiteConfiguration.Properties.SupportsObvaroTopics.isTrue(config))
            {
                tabs.CollageTab collageTab = new tabs.CollageTab(this, _tabContainer, 0, ((BaseConfigurationElement)SocialConfiguration.TopicsTabUrl).getValue(), true);
                _collageTab = collageTab;
                tab = collageTab;
            }
            else
            {
                if (java.lang.String.instancehelper_equals(tabName, com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.YammerTabName) && _yammerTab == null)
                {
                    yammer.YammerTab yammerTab = new yammer.YammerTab(this, _tabContainer, 0, tabName, ((BaseConfigurationElement)SocialConfiguration.YammerEmbedUrl).getValue());
                    _yammerTab = yammerTab;
                    tab = yammerTab;
                }
                else
                {
                    if (java.lang.String.instancehelper_equals(tabName, com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.K2TabName) && _k2Tab == null)
                    {
                        tabs.K2Tab k2Tab = new tabs.K2Tab(this, _tabContainer);
                        _k2Tab = k2Tab;
                        tab = k2Tab;
                    }
                    else
                    {
                        if (java.lang.String.instancehelper_equals(tabName, com.daltedor.sharepoint.sidebar.SideBarMessages_DoNotTranslate.DrillDownTabName))
                        {
                            tabs.DrillDownTab drillDownTab = new tabs.DrillDownTab(this, _tabContainer, 0);
                            _drillDownTab = drillDownTab;
                            tab = drillDownTab;
                        }
                        else
                        {
                            // Unknown names, or Yammer and K2 tabs that already exist, leave the
                            // tab set as it is.
                            return;
                        }
                    }
                }
            }

            ((tabs.ISidebarTab)tab).addListener(_tabListener);
            _tabControl.addTab((tabs.ITab)tab);

            // The layout is refreshed only when asked to and while the wrap is still alive.
            if (refreshUI && common.JUIUtil.notDisposed(_wrap))
                _wrap.layout(true, true);
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void onDrilldownTabChange(bool refreshUI)
        {
            common.JUIUtil.syncExec(new DrillDownTabRunnable(this, refreshUI));
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual tabs.ISidebarTab getTab(string tabName)
        {
            return getTab(tabName, false);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        void selectStartTab(tabs.ISidebarTab tab)
        {
            // The start page setting wins over the given tab. If collage or K2 is chosen but that
            // tab doesn't exist, the documents tab is used instead.
            configurations.StartPageEnum startPage = configurations.StartPageEnum.FromSettings();
            if ((object)startPage == configurations.StartPageEnum.Updates)
            {
                selectPeopleTab();
            }
            else if ((object)startPage == configurations.StartPageEnum.Collage)
            {
                if (_collageTab == null)
                {
                    selectDocumentTab();
                }
                else
                {
                    selectCollageTab();
                }
            }
            else if ((object)startPage == configurations.StartPageEnum.K2Worklist)
            {
                if (_k2Tab == null)
                {
                    selectDocumentTab();
                }
                else
                {
                    selectTab(_k2Tab);
                }
            }
            else if ((object)startPage == configurations.StartPageEnum.AllSites || (object)tab == getDocumentTab())
            {
                selectDocumentTab(false);
            }
            else
            {
                selectTab(tab);
            }
        }
    }
}
