/*
 * Provides the sidebar edit-properties action in two variants, one for custom list items and one
 * for documents and folders. Each variant enables itself by running a static check on the selected
 * view items. When run, it starts an OpenItemFullPropertiesOperation in a mode that fits the
 * selection. Documents that need a check-out first go through a check-out operation that chains to
 * the properties edit only when it succeeds.
 */
using System;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.jface.resource;

using Logger = java.util.logging.Logger;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.obvaro.bridge;
using com.daltedor.license;
using com.daltedor.sharepoint;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{

    [ActionInformation(name = ActionInformation.ActionNames.__Enum.EditProperties, type = ActionInformation.ActionType.__Enum.Update, marketing = true)]
    public abstract partial class EditPropertiesAction : SidebarItemsAction
    {

        #region Class members
        #region Instance members
        // CustomItems
        public class ForCustomItem : EditPropertiesAction
        {
            #region Constructors
            public ForCustomItem(SideBarViewPart sidebar, params ViewItem[] items) : base(sidebar, SideBarMessages.Edit, "open", items)
            {
            }
            #endregion
            #region Methods
            public override bool isEnabled()
            {
                // Enabled only when the properties operation accepts the items and every item is
                // custom.
                return canFormEditItems(getViewItems());
            }
            protected internal override void doRun()
            {
                createEditOperation(PropertiesTabContainer.PropertiesMode.PropertiesItemEdit).start();
            }
            #endregion
        }

        // Docs And Folders
        public partial class ForDocsAndFolders : EditPropertiesAction
        {
            #region Constructors
            public ForDocsAndFolders(SideBarViewPart sidebar, params ViewItem[] items) : base(sidebar, SideBarMessages.EditProperties, "properties", items)
            {
            }
            #endregion
            #region Methods
            public override bool isEnabled()
            {
                // Both flags are false, so a document whose properties aren't editable still
                // enables the action if it can be checked out.
                return canFormEditProperties(getViewItems(), false, false);
            }
            protected internal override void doRun()
            {
                // When a check-out is needed, the edit is started by the check-out operation's
                // next-operation hook, so the early return keeps the form from opening twice.
                if (CheckOutOperation.needCheckOut(getViewItems()))
                {
                    new CheckOutOperationForProperties(this, this._sidebar, null, this.getViewItems(), true).start();
                    return;
                }
                createEditOperation(PropertiesTabContainer.PropertiesMode.PropertiesDocEdit).start();
                return;
            }
            #endregion

            internal partial class CheckOutOperationForProperties : CheckOutOperation
            {
                /// <summary>
                /// Back-reference used to build the edit operation once the check-out finishes.
                /// </summary>
                internal ForDocsAndFolders mAction;

                internal CheckOutOperationForProperties(ForDocsAndFolders action, SideBarViewPart sidebar, ViewItem targetLocation, ViewItem[] documents, bool refresh)
                    : base(sidebar, targetLocation, documents, refresh)
                {
                    mAction = action;
                }

                protected internal override OperationBase onGetNextOperation()
                {
                    // On failure this defers to the base class's next operation. On success it
                    // opens properties in PropertiesDocCheckOut mode rather than
                    // PropertiesDocEdit.
                    return !isSuccess() ? base.onGetNextOperation() : mAction.createEditOperation(PropertiesTabContainer.PropertiesMode.PropertiesDocCheckOut);
                }
            }
        }
        #endregion
        #endregion
        #region Instance members
        #region Utils
        /// <summary>
        /// Rejects the selection if the properties operation refuses it or any item is custom, the
        /// opposite of canFormEditItems. With forUpload set and the upload configuration opening
        /// properties on every upload, it returns true without per-item checks. Otherwise each
        /// DocumentItem with non-editable properties must allow check-out, unless noCheckout
        /// forbids that fallback, while non-document items pass. Example: one non-editable document
        /// with canCheckOut true gives true when noCheckout is false and false when it is true.
        /// </summary>
        public static bool canFormEditProperties(ViewItem[] items, bool forUpload, bool noCheckout)
        {
            // The guard avoids computing the four logged values when FINE logging is off.
            if (Log.isLoggable(Level.FINE))
            {
                Log.fine(JTextUtil.format("Can Edit Props:  canEditProperties: {0}, isCustom: {1}, forUpload: {2}, getOpenPropertiesWindowEveryUpload {3}",
                     java.lang.Boolean.valueOf(OpenItemFullPropertiesOperation.canEditProperties(items)),
                     java.lang.Boolean.valueOf(JColl.isAny(items, new ViewItem.PredIsCustomItem())),
                     java.lang.Boolean.valueOf(forUpload),
                     java.lang.Boolean.valueOf(UploadConfiguration.getUploadConfiguration().getOpenPropertiesWindowEveryUpload())));
            }

            if (!(OpenItemFullPropertiesOperation.canEditProperties(items)) || JColl.isAny(items, new ViewItem.PredIsCustomItem()))
            {
                return false;
            }

            if (forUpload && UploadConfiguration.getUploadConfiguration().getOpenPropertiesWindowEveryUpload())
                return true;

            foreach(ViewItem item in items)
            {
                if (item is DocumentItem && !((DocumentItem) item).canEditProperties())
                {
                    if (noCheckout || !((DocumentItem) item).canCheckOut())
                    {
                        Log.fine("Cannot checkout, exiting edit props. please check if the file you're trying to edit is checked out by someone else");
                        return false;
                    }
                }
            }
            return true;            
        }
        #endregion
        
        #region Getters
        /// <summary>
        /// Shared factory for both variants and the check-out chain, where only the mode differs
        /// between callers. Subclasses may override it.
        /// </summary>
        protected internal virtual SidebarOperation createEditOperation(PropertiesTabContainer.PropertiesMode editMode)
        {
            return new OpenItemFullPropertiesOperation(this._sidebar, editMode, getViewItems());
        }
        #endregion
        public override ImageDescriptor getImageDescriptor()
        {
            return FabricImages.editProperties.getDescriptor(ImgType.General);
        }
        #endregion

        #region Class members
        private static Logger Log = Logger.getLogger(typeof(EditPropertiesAction).FullName, new LoggerCallerID());

        /// <summary>
        /// Requires all items to be custom, whereas canFormEditProperties rejects a selection with
        /// any custom item, so a selection containing an item passes at most one of the two checks.
        /// </summary>
        public static bool canFormEditItems(ViewItem[] items)
        {
            if (OpenItemFullPropertiesOperation.canEditProperties(items) && JColl.areAll(items, new ViewItem.PredIsCustomItem()))
                return true;
            return false;
        }

        private sealed class LoggerCallerID : ikvm.@internal.CallerID
        {
            internal LoggerCallerID()
            {
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Subclasses supply the label and the group string, "open" for custom items and
        /// "properties" for documents and folders.
        /// </summary>
        protected internal EditPropertiesAction(SideBarViewPart sidebar, string name, string group, ViewItem[] items) : base(sidebar, name, group, items)
        {
        }
        #endregion        
    }


}
