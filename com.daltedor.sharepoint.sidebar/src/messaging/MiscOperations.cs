/*
 * Provides message handlers for the sidebar, each a nested class built on a DirectMessage variant
 * that fixes its entry point. Dialog handlers receive a shell and open a modal dialog. UI handlers
 * act on the sidebar. Async handlers do their own checks and threading. Bool handlers answer yes
 * or no, and the plain handler returns a string. Every handler reads its arguments by position
 * from a string array, so callers must send them in the order each handler indexes.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.settings;
using com.daltedor.utils;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.operations;
using java.util;
using org.eclipse.jface.window;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.messaging
{
    /// <summary>
    /// Holds no state of its own and only groups the nested handler classes.
    /// </summary>
    public class MiscOperations : java.lang.Object
    {
        public MiscOperations()
        {
        }

        public class VisibleColumnsOperation : DirectMessage.DialogAsync
        {
            public VisibleColumnsOperation()
                : base()
            {
            }

            /// <summary>
            /// Opens the visible-columns dialog on the shell the base class passes in; the result
            /// of open is ignored.
            /// </summary>
            protected internal override void handle(Shell dlgShell, string[] msgParams)
            {
                ((Window)new VisibleColumnsDialog(dlgShell)).open();
                return;
            }
        }

        public class ShowTipDialogOperation : DirectMessage.UIAsync
        {
            public ShowTipDialogOperation()
                : base()
            {
            }

            protected internal override void aUIHandle(string[] msgParams)
            {
                // Uses the shell of the sidebar's explorer control as the parent instead of a
                // passed-in shell, so the sidebar and its explorer must already exist.
                EnterpriseTipDialog.showHeaderMappingTip(((Control)getSidebar().getSharepointExplorer()).getShell());
                return;
            }
        }

        public class SetFocusOnSidebarOperation : DirectMessage.Async
        {
            /// <summary>
            /// Carries the original message arguments to JUIUtil.syncExec, so aUIHandle runs with
            /// the same parameters.
            /// </summary>
            internal class FocusRunnable : java.lang.Object, java.lang.Runnable
            {
                internal MiscOperations.SetFocusOnSidebarOperation owner;
                private string[] msgParams;

                internal FocusRunnable(MiscOperations.SetFocusOnSidebarOperation setFocusOnSidebarOperation, string[] strarr)
                {
                    this.owner = setFocusOnSidebarOperation;
                    this.msgParams = strarr;
                }

                public virtual void run()
                {
                    owner.aUIHandle(msgParams);
                    return;
                }
            }

            public SetFocusOnSidebarOperation()
                : base()
            {
            }

            /// <summary>
            /// Skips all work when the sidebar is null or disposed. Otherwise it blocks until
            /// sidebar initialisation finishes, so the explorer tree exists before focus code
            /// touches it, then runs aUIHandle through JUIUtil.syncExec.
            /// </summary>
            protected internal override void aHandle(string[] msgParams)
            {
                if (JUIUtil.isDisposedOrNull((Disposable)getSidebar()))
                    return;
                getSidebar().waitForSidebarInit();
                JUIUtil.syncExec((java.lang.Runnable)new FocusRunnable(this, msgParams));
                return;
            }

            protected internal virtual void aUIHandle(string[] msgParams)
            {
                // Maps the first argument case-insensitively: "First" gives 1, "Last" gives -1,
                // and any other text, an empty array or a null array gives 0. For example,
                // ["last"] becomes -1, which calls setFirstTabFocus(false).
                int num = 0;
                if (msgParams != null && msgParams.Length > 0)
                    if (msgParams[0].Equals("First", StringComparison.OrdinalIgnoreCase))
                        num = 1;
                    else if (msgParams[0].Equals("Last", StringComparison.OrdinalIgnoreCase))
                        num = -1;
                switch (num)
                {
                    case 0:
                    default:
                        setFocusToDefault();
                        break;
                    case -1:
                        setFirstTabFocus(false);
                        break;
                    case 1:
                        setFirstTabFocus(true);
                        break;
                }
                return;
            }

            /// <summary>
            /// Repeats the disposal check because the sidebar may have been disposed between
            /// aHandle and this call. It asks TabOrder for the first tab stop relative to the tree,
            /// in the direction given by fwd, and forces focus there.
            /// </summary>
            private void setFirstTabFocus(bool fwd)
            {
                SidebarSharepointExplorer sharepointExplorer = getSidebar().getSharepointExplorer();
                if (getSidebar().isDisposed() || JUIUtil.isDisposedOrNull((Widget)sharepointExplorer))
                    return;
                Widget firstTab = TabOrder.getFirstTab((Control)sharepointExplorer.getTree(), fwd);
                ((Control)firstTab).forceFocus();
            }

            /// <summary>
            /// If items are selected, it only scrolls them into view. Otherwise it selects the top
            /// visible item. When getTopItem returns null but the tree has items, it selects item 0
            /// instead. An empty tree keeps no selection. In every case it then switches to the
            /// document tab and focuses the sidebar.
            /// </summary>
            private void setFocusToDefault()
            {
                SidebarSharepointExplorer sharepointExplorer = getSidebar().getSharepointExplorer();
                if (getSidebar().isDisposed() || JUIUtil.isDisposedOrNull((Widget)sharepointExplorer))
                    return;
                if (JColl.hasElements((object[])((SharepointTableExplorer)sharepointExplorer).getSelectedBaseItems()))
                  sharepointExplorer.getTree().showSelection();
                else
                {
                  TreeItem topItem = sharepointExplorer.getTree().getTopItem();
                  if (topItem == null && sharepointExplorer.getTree().getItemCount() > 0)
                      topItem = sharepointExplorer.getTree().getItem(0);
                  if (topItem != null)
                      sharepointExplorer.getTree().select(topItem);
                }
                getSidebar().selectDocumentTab();
                getSidebar().setFocus(true);
            }
        }

        public class OpenViewAdvancedSettingsOperation : DirectMessage.DialogAsync
        {
            public OpenViewAdvancedSettingsOperation()
                : base()
            {
            }

            protected internal override void handle(Shell dlgShell, string[] msgParams)
            {
                ((Window)new ViewsAdvancedSettingsDialog(dlgShell)).open();
                return;
            }
        }

        public class NavigateToUrlWrapper : DirectMessage.UIAsync
        {
            public NavigateToUrlWrapper()
                : base()
            {
            }

            /// <summary>
            /// Reads the _sidebar field directly and does nothing when it is null. It selects the
            /// document tab before navigating, so the location opens in that tab; msgParams[0] must
            /// hold the target location.
            /// </summary>
            protected internal override void aUIHandle(string[] msgParams)
            {
                if (_sidebar == null)
                    return;
                ((SideBarViewPart)_sidebar).selectDocumentTab();
                ((SideBarViewPart)_sidebar).gotoLocation(msgParams[0]);
            }
        }

        public class IsValidLink : DirectMessage.Bool
        {
            public IsValidLink()
                : base()
            {
            }

            /// <summary>
            /// Requires exactly one argument, so a null array, zero arguments or two or more all
            /// return false without checking the link.
            /// </summary>
            public override bool bHandle(string[] msgParams)
            {
                if (msgParams == null || msgParams.Length != 1)
                    return false;
                return SiteHelper.isKnownLink(msgParams[0]);
            }
        }

        public class HasRequiredFieldsMessageOperation : DirectMessage.Bool
        {
            public HasRequiredFieldsMessageOperation()
                : base()
            {
            }

            public override bool bHandle(string[] msgParams)
            {
                // The answer depends only on the "library.HasCommitRequiredFields" property of the
                // sidebar's current document library.
                return JTextUtil.isTrue((IPropertiesBase)getSidebar().getCurrentDocumentLibrary(), "library.HasCommitRequiredFields");
            }
        }

        public class BeldadexETMHandler : DirectMessage.Async
        {
            /// <summary>
            /// Predicate that matches a content type whose ID equals the stored id; the object
            /// overload casts, so JColl.find can call it generically.
            /// </summary>
            internal class ContentTypeIdMatcher : java.lang.Object, Predicate
            {
                private string contentTypeId;
                internal MiscOperations.BeldadexETMHandler owner;

                internal ContentTypeIdMatcher(MiscOperations.BeldadexETMHandler beldadexEtmHandler, string str)
                {
                    this.owner = beldadexEtmHandler;
                    this.contentTypeId = str;
                }

                public virtual bool evaluate(ContentType item)
                {
                    return item.getID().Equals((object)this.contentTypeId);
                }

                public virtual bool evaluate(object obj)
                {
                    return this.evaluate((ContentType)obj);
                }
            }

            public BeldadexETMHandler()
                : base()
            {
            }

            protected internal override void aHandle(string[] msgParams)
            {
                // Expects two arguments: index 0 is the template URL and index 1 is the content
                // type ID.
                string templateUrl = msgParams[0];
                string contentTypeId = msgParams[1];
                try
                {
                    // Falls back to the active sidebar view when this handler has no sidebar of
                    // its own.
                    SideBarViewPart sidebarView = this.getSidebar();
                    if (sidebarView == null)
                        sidebarView = SideBarViewPart.getActiveSideBarViewPart();
                    // Searches the current location's library for the content type with the
                    // requested ID, then builds a create-document operation for that location and
                    // template and starts it.
                    CreateDocumentOperation.create(sidebarView, sidebarView.getCurrentLocation(), (ContentType)JColl.find((object[])sidebarView.getCurrentLocation().getLibrary().getContentTypes(), (Predicate)new ContentTypeIdMatcher(this, contentTypeId)), templateUrl).start();
                }
                catch (System.Exception)
                {
                }
            }
        }

        public class GetFavoritesOperation : DirectMessage
        {
            public GetFavoritesOperation()
                : base()
            {
            }

            /// <summary>
            /// Walks every descendant of the favorites root and appends each path followed by ';'.
            /// Two favorites with paths "A" and "B" give "A;B;", with a trailing separator, and no
            /// favorites give an empty string. Every descendant must be a ProvisionedFavorite or
            /// the cast throws.
            /// </summary>
            protected internal override string handle(string[] msgParams)
            {
                java.util.List descendents = ExtensionsHelper.getConfigurationProvider().getFavoritesRoot().getDescendents();
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                Iterator iterator = descendents.iterator();
                while (iterator.hasNext())
                {
                    IFavorite favorite = (IFavorite)iterator.next();
                    stringBuffer.append(((ProvisionedItem)(ProvisionedFavorite)favorite).getPath());
                    stringBuffer.append(';');
                }
                return stringBuffer.ToString();
            }
        }

        public class EditTaxonomySettingsOperation : DirectMessage.DialogAsync
        {
            public EditTaxonomySettingsOperation()
                : base()
            {
            }

            /// <summary>
            /// Opens a DocumentPublishingDialog on the shell passed in; the result of open is
            /// ignored.
            /// </summary>
            protected internal override void handle(Shell dlgShell, string[] msgParams)
            {
                ((Window)new DocumentPublishingDialog(dlgShell)).open();
                return;
            }
        }
    }

    /// <summary>
    /// Declared outside MiscOperations, in the same namespace; it turns positional message
    /// arguments into a selection event for the sidebar's people-selection provider.
    /// </summary>
    public class OutlookItemSelectionOperation : DirectMessage.Async
    {
        public OutlookItemSelectionOperation()
            : base()
        {
        }

        /// <summary>
        /// Does nothing when the sidebar has no provider. Otherwise it needs at least nine
        /// arguments, and index 8 picks the event type. Non-empty text builds a K2SelectionEvent
        /// from indexes 0 to 5 plus index 8. Empty text builds a PeopleSelectionEvent from indexes
        /// 0 to 5 plus indexes 6 and 7, each converted by DirectMessage.toStringArray. Index 3 is
        /// parsed with Boolean.parseBoolean, so any text except "true" in any case gives false.
        /// Index 4 goes through Integer.parseInt, which throws on non-numeric text.
        /// </summary>
        protected internal override void aHandle(string[] msgParams)
        {
            IPeopleSelectionProvider selectionProvider = _sidebar.getPeopleSelectionProvider();
            if (selectionProvider != null)
            {
                string s = msgParams[8];
                if (JTextUtil.notEmpty(s))
                {
                    IPeopleSelectionProvider selectionProvider1 = selectionProvider;
                    SideBarViewPart sidebar = (SideBarViewPart)_sidebar;
                    selectionProvider1.selectionChanged(sidebar, new K2SelectionEvent(msgParams[0], msgParams[1], msgParams[2], java.lang.Boolean.parseBoolean(msgParams[3]), java.lang.Integer.parseInt(msgParams[4]), msgParams[5], s));
                }
                else
                {
                    IPeopleSelectionProvider selectionProvider1 = selectionProvider;
                    SideBarViewPart sidebar = (SideBarViewPart)_sidebar;
                    selectionProvider1.selectionChanged(sidebar, new PeopleSelectionEvent(msgParams[0], msgParams[1], msgParams[2], java.lang.Boolean.parseBoolean(msgParams[3]), java.lang.Integer.parseInt(msgParams[4]), msgParams[5], DirectMessage.toStringArray(msgParams[6]), DirectMessage.toStringArray(msgParams[7])));
                }
            }
            return;
        }
    }
}
