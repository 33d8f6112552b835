/*
 * Builds a read-only properties form for one or more list items. The header can show the
 * compliance label and, for one item in a versioned library, the version number. The body lists
 * the fields marked for the display form, with the content type first and system fields left out.
 * Two actions are offered: close, and edit. The edit action reopens the same view in edit mode
 * with the same items. Closing never asks for confirmation, because verifyClose returns true.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.dialogs;
using org.eclipse.swt.graphics;
using java.lang;
using java.util;
namespace com.daltedor.sharepoint.sidebar.properties.form
{
    
    public class CustomItemFormsViewModel : ItemBaseFormsModel
    {
        /// <summary>
        /// Fields left out of the body: created, modified, version and the two link-title names.
        /// _ComplianceTag is added when the configuration puts the retention label in the header,
        /// so it is not shown twice. For a single item, the author and editor fields are also
        /// dropped, because getSingleItemFooterEntries shows them in the footer.
        /// </summary>
        protected internal virtual string[] getBodyExcludedFields()
        {
            string[] b = new string[]{ListVisibleColumns.CreatedFieldName, ListVisibleColumns.ModifiedFieldName, ListVisibleColumns.VersionFieldName, "LinkTitle", "LinkTitleNoMenu"};
            if (UploadConfiguration.RetentionLabelInHeader.isTrue())
            {
                b = (string[]) JColl.addAll(b, new string[]{"_ComplianceTag"});
            }
            
            if (isSingleItem())
            {
                return (string[]) JColl.addAll(b, new string[]{ListVisibleColumns.ModifiedByFieldName, ListVisibleColumns.CreatedByFieldName});
            }
            
            return b;
        }
        
        /// <summary>
        /// getActions takes its second action from this overridable method.
        /// </summary>
        protected internal virtual PropertiesFormModel.BaseAction createEditAction()
        {
            return new CustomItemFormsViewModel.OpenEditAction(_view);
        }
        
        public CustomItemFormsViewModel(MultiViewItemsProperties itemProps) : 
                base(itemProps)
        {
        }
        
        public override string[] getHeaderEntries()
        {
            string[] a = getHeaderComplianceLabelEntry();
            // The version panel appears only for one item in a library whose schema has versioning
            // enabled. For example, with no compliance entry, the result is [AlignRight,
            // PanelStart + "2", MaxValueLines + "1", Version, PanelEnd].
            if (isSingleItem() && getViewItems()[0].getLibrary().isTrue("library.schema.EnableVersioning"))
            {
                return (string[]) JColl.addAll(a, JTextUtil.toStringArray(PropertiesFormModel.LayoutOptions.AlignRight, new StringBuilder().append(PropertiesFormModel.LayoutOptions.PanelStart).append("2").toString(), new StringBuilder().append(PropertiesFormModel.LayoutOptions.MaxValueLines).append("1").toString(), ListVisibleColumns.VersionFieldName, PropertiesFormModel.LayoutOptions.PanelEnd));
            }
            
            return a;
        }
        
        public override string[] getBodyEntries()
        {
            // Fields are kept in descriptor order. A field is skipped if it is not shown in the
            // display form. For several items, fields not meant for multiple items are also
            // skipped. The content type goes to index 0 unless it is read-only, in which case it
            // is dropped. The exclusion list is not checked for it. For example, descriptors
            // Title, ContentType, Modified give [ContentType, Title].
            string[] a = getBodyExcludedFields();
            ArrayList arrayList = new ArrayList();
            FieldPropertyDescriptor[] b = _itemProps.getFieldPropertyDescriptors();
            foreach (FieldPropertyDescriptor c in b)
            {
                if (c.showInDisplayForm())
                {
                    if (!isSingleItem() && !c.showForMultipleItems())
                    {
                        continue;
                    }
                    
                    string f = c.getDefinition().getName();
                    if (java.lang.String.instancehelper_equals(f, ListVisibleColumns.ContentTypeFieldName))
                    {
                        if (c.getDefinition().isReadOnly())
                        {
                            continue;
                        }
                        
                        arrayList.add(0, f);
                    }
                    else 
                    {
                        if (JColl.indexOf(a, f) == -1)
                        {
                            arrayList.add(f);
                        }
                    }
                }
            }
            
            // If no field qualifies, the result is a zero-length array.
            return (string[]) arrayList.toArray(new string[0]);
        }
        
        /// <summary>
        /// The form has nothing to save, so VerifyAndCloseRunnable in the base class always goes on
        /// to close the view.
        /// </summary>
        protected internal override bool verifyClose(bool onEnd, IDialogHandler dialogHandler)
        {
            return true;
        }

        public override PropertiesTabContainer.PropertiesMode getMode()
        {
            return PropertiesTabContainer.PropertiesMode.PropertiesItemView;
        }
        
        public override PropertiesFormModel.BaseAction[] getActions()
        {
            // Close comes first, then the edit action.
            return new PropertiesFormModel.BaseAction[]{new CustomItemFormsViewModel.CloseViewAction(_view), createEditAction()};
        }
        
        [ActionInformation(name = ActionInformation.ActionNames.__Enum.EditProperties, type = ActionInformation.ActionType.__Enum.Update, marketing = true)]
        public class OpenEditAction : PropertiesFormModel.BaseAction
        {
            /// <summary>
            /// The mode passed to reopenMode when the action runs.
            /// </summary>
            private PropertiesTabContainer.PropertiesMode _editMode;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public OpenEditAction(PropertiesFormModel.View view) : 
                    this(view, PropertiesTabContainer.PropertiesMode.PropertiesItemEdit)
            {
                // Defaults to item edit mode. The tooltip names the content type of the first
                // item, so _items[0] must be a CustomListItemViewItem, or the cast throws.
                setToolTipText(JTextUtil.format(PropertyMessages.PropertiesFormEditTooltip, ((CustomListItemViewItem) _items[0]).getContentTypeName()));
            }
            
            public OpenEditAction(PropertiesFormModel.View view, PropertiesTabContainer.PropertiesMode editMode) : 
                    base(view, PropertyMessages.FullPropertiesEditTitle, 131072)
            {
                _editMode = editMode;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected internal override void trackedRun()
            {
                // Reopens the view in the stored mode with the same items and no extra arguments.
                _view.reopenMode(_editMode, _items, new object[0]);
            }
        }
        public class CloseViewAction : PropertiesFormModel.BaseAction
        {
            public CloseViewAction(PropertiesFormModel.View view) : 
                    base(view, PropertyMessages.FullPropertiesCloseTitle)
            {
                // In item view mode, which is what this model reports, the form close tooltip is
                // used. In any other mode, the document library tooltip is used.
                setToolTipText(view.getModel().getMode() != PropertiesTabContainer.PropertiesMode.PropertiesItemView ? PropertyMessages.PropertiesFormsDocLibCloseTooltip : PropertyMessages.PropertiesFormCloseTooltip);
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected internal override void trackedRun()
            {
                _view.close(null);
            }
        }
    }
}
