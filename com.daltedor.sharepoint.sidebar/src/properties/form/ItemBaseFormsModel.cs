/*
 * Provides the shared behaviour for item property forms over a MultiViewItemsProperties selection.
 * Exactly one selected item counts as single. The header title, tooltip, image, footer and
 * breadcrumbs differ between single and multiple selections. The model also answers operation
 * start and end notifications. For an operation in its handled mask, it runs close verification on
 * the UI thread. It may close the view before the operation, and it closes the view after it.
 * Subclasses supply verifyClose(bool, IDialogHandler). A label decorator is fetched lazily and
 * released in disposeInternal.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.dialogs;
using org.eclipse.jface.viewers;
using org.eclipse.swt.graphics;
using org.eclipse.ui;
using java.lang;
using java.util;
namespace com.daltedor.sharepoint.sidebar.properties.form
{
    
    public abstract class ItemBaseFormsModel : PropertiesFormModel.Adapter
    {
        /// <summary>
        /// The selection this form describes, set once in the constructor.
        /// </summary>
        protected internal MultiViewItemsProperties _itemProps;
        
        /// <summary>
        /// Fetched on first use in getHeaderImage, then disposed and cleared in disposeInternal.
        /// </summary>
        private ILabelDecorator _decorator;
        
        /// <summary>
        /// The flag is true when called from CloseOnEndRunnable, and false from the start path and
        /// the plain overload. Only the start path uses the result.
        /// </summary>
        protected internal abstract bool verifyClose(bool b, IDialogHandler idh);
        
        /// <summary>
        /// Only a count of exactly one counts as single. An empty selection takes the multiple-item
        /// branches, so getHeaderTitle would format a count of 0.
        /// </summary>
        protected internal virtual bool isSingleItem()
        {
            if (_itemProps.getViewItems().Length == 1)
                return true;
            
            return false;
        }
        
        protected internal virtual string[] getSingleItemFooterEntries(ViewItem item)
        {
            // The first panel holds created, author (value only), modified and editor (value
            // only), each limited to one value line.
            string[] a = JTextUtil.toStringArray(PropertiesFormModel.LayoutOptions.AlignLeft, new StringBuilder().append(PropertiesFormModel.LayoutOptions.PanelStart).append("3").toString(), new StringBuilder().append(PropertiesFormModel.LayoutOptions.MaxValueLines).append("1").toString(), ListVisibleColumns.CreatedFieldName, new StringBuilder().append(PropertiesFormModel.LayoutOptions.MaxValueLines).append("1").toString(), PropertiesFormModel.LayoutOptions.ValueOnly, ListVisibleColumns.CreatedByFieldName, new StringBuilder().append(PropertiesFormModel.LayoutOptions.MaxValueLines).append("1").toString(), ListVisibleColumns.ModifiedFieldName, new StringBuilder().append(PropertiesFormModel.LayoutOptions.MaxValueLines).append("1").toString(), PropertiesFormModel.LayoutOptions.ValueOnly, ListVisibleColumns.ModifiedByFieldName, PropertiesFormModel.LayoutOptions.PanelEnd);
            // A checked-out item gets a second panel showing who has it checked out.
            return item.isCheckedOut() ? (string[]) JColl.addAll(a, JTextUtil.toStringArray(PropertiesFormModel.LayoutOptions.AlignLeft, new StringBuilder().append(PropertiesFormModel.LayoutOptions.PanelStart).append("2").toString(), ListVisibleColumns.CheckedOutToFieldName, PropertiesFormModel.LayoutOptions.PanelEnd)) : a;
        }
        
        /// <summary>
        /// Bit mask tested against incoming operation codes in onOperationStart and onOperationEnd.
        /// </summary>
        protected internal const int HandledOperations = 9244;
        
        protected internal virtual int getHandledOperations()
        {
            return HandledOperations;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ViewItem[] cleanBreadcrumbs(ViewItem[] breadCrumbs)
        {
            // Drops a trailing QueryLibraryItem. For example, [a, b, q], where q is a
            // QueryLibraryItem, becomes [a, b]. An empty array is returned unchanged.
            if (breadCrumbs.Length > 0 && breadCrumbs[breadCrumbs.Length - 1] is QueryLibraryItem)
            {
                ViewItem[] viewItemCleanBreadcrumbs = new ViewItem[breadCrumbs.Length - 1];
                Array.Copy(breadCrumbs, 0, viewItemCleanBreadcrumbs, 0, breadCrumbs.Length - 1);
                return viewItemCleanBreadcrumbs;
            }
            
            return breadCrumbs;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemBaseFormsModel(MultiViewItemsProperties itemProps)
        {
            {
                _decorator = null;
                _itemProps = itemProps;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void disposeInternal()
        {
            // The field is cleared after disposal, so a later getHeaderImage fetches a new
            // decorator.
            if (_decorator != null)
            {
                _decorator.dispose();
            }
            
            _decorator = null;
        }
        
        public override MultiViewItemsProperties getItemProps()
        {
            return _itemProps;
        }

        public override string getHeaderTitle()
        {
            // For several items, the title is a formatted message with the count, for example 3.
            return !isSingleItem() ? JTextUtil.format(PropertyMessages.ItemsFormsMultipleItems, Integer.valueOf(getViewItems().Length)) : getViewItems()[0].getName();
        }

        public override string getHeaderTitleTooltip(bool forReader)
        {
            // For the reader form, several items are joined with ", ", and a single item gives
            // null. Otherwise, several items give one bulleted line each, and a single item gives
            // its name.
            if (forReader)
            {
                return !isSingleItem() ? JTextUtil.join(", ", getViewItems()) : null;
            }
            
            return !isSingleItem() ? JTextUtil.join(JTextUtil.NewLine, JColl.collect(getViewItems(), new ItemBaseFormsModel.BulletedNameTransformer(this))) : getViewItems()[0].getName();
        }

        public override Image getHeaderImage()
        {
            if (isSingleItem())
            {
                if (_decorator == null)
                {
                    _decorator = PlatformUI.getWorkbench().getDecoratorManager().getLabelDecorator();
                }
                
                Image image = getViewItems()[0].getImage(ImgType.General);
                // The plain image is passed to valOrDefault as the fallback for the decorated one.
                // Several items give no image.
                return (Image) JTextUtil.valOrDefault(_decorator.decorateImage(image, getViewItems()[0]), image);
            }
            
            return null;
        }

        public override string[] getFooterEntries()
        {
            if (isSingleItem())
            {
                return getSingleItemFooterEntries(getViewItems()[0]);
            }
            
            return new string[0];
        }

        public override bool verifyClose()
        {
            // The plain overload checks at neither start nor end, using the default dialog handler.
            return verifyClose(false, DialogHandler.Default);
        }

        public override string getKey()
        {
            // The runtime class name is used, so each subclass gets its own key.
            return java.lang.Object.instancehelper_getClass(this).getName();
        }

        public override int getPriority()
        {
            return 10;
        }

        public override bool onOperationStart(int operation, object operationInfo, IDialogHandler dialogHandler)
        {
            // An operation sharing no bit with the mask is allowed without touching the view.
            if ((getHandledOperations() & operation) == 0)
            {
                return true;
            }
            
            // When bit 8192 is set, the result is false even if verification passed and the view
            // was closed.
            bool isChangeLibrary = (operation & 8192) != 0;
            // A one-element array lets the runnable pass its result back. It starts as true, so
            // true is read if the runnable stored nothing.
            bool[] barr = new bool[]{true};
            JUIUtil.syncExec(new ItemBaseFormsModel.VerifyAndCloseRunnable(this, barr, dialogHandler));
            return ! isChangeLibrary && barr[0];
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void onAfterDialog()
        {
            if (! _view.isDisposed())
            {
                // Focus is restored only while the view is alive.
                _view.getControl().forceFocus();
            }
        }
        
        public override bool onOperationEnd(int operation, object operationInfo, IDialogHandler dialogHandler)
        {
            // The same mask filter as at start. Handled operations still return true after
            // closing.
            if ((getHandledOperations() & operation) == 0)
            {
                return true;
            }
            
            JUIUtil.syncExec(new ItemBaseFormsModel.CloseOnEndRunnable(this, dialogHandler));
            return true;
        }

        public override ViewItem[] getBreadCrumbs()
        {
            // For several items, a trailing query library entry is removed from the breadcrumbs. A
            // single item keeps them as given.
            return !isSingleItem() ? cleanBreadcrumbs(_itemProps.getBreadCrumbs()) : _itemProps.getBreadCrumbs();
        }
        
        internal class BulletedNameTransformer : java.lang.Object, Transformer
        {
            
            internal ItemBaseFormsModel _model;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal BulletedNameTransformer(ItemBaseFormsModel ibfm)
            {
                {
                    _model = ibfm;
                }
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual string transform(ViewItem item)
            {
                // Produces "• " followed by the item name, for example "• Report".
                StringBuilder sb = new StringBuilder("• ");
                sb.append(item.getName());
                return sb.toString();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual object transform(object obj)
            {
                // A non-ViewItem argument makes the cast throw.
                return transform((ViewItem) obj);
            }
        }

        internal class VerifyAndCloseRunnable : SRunnable
        {
            
            internal ItemBaseFormsModel _model;
            
            private bool[] _result;
            
            private IDialogHandler _dialogHandler;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal VerifyAndCloseRunnable(ItemBaseFormsModel ibfm, bool[] barr, IDialogHandler idh)
            {
                {
                    _model = ibfm;
                    _result = barr;
                    _dialogHandler = idh;
                }
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void unsafeRun()
            {
                // The control is focused first. The subclass check then runs with the flag false,
                // and its result is stored in the shared array. The view is closed only when the
                // check passes.
                _model._view.getControl().forceFocus();
                _result[0] = _model.verifyClose(false, _dialogHandler);
                if (_result[0])
                {
                    _model._view.close(null);
                }
            }
        }
        
        internal class CloseOnEndRunnable : java.lang.Object, Runnable
        {
            
            internal ItemBaseFormsModel _model;
            
            private IDialogHandler _dialogHandler;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal CloseOnEndRunnable(ItemBaseFormsModel ibfm, IDialogHandler idh)
            {
                {
                    _model = ibfm;
                    _dialogHandler = idh;
                }
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void run()
            {
                // At the end, the check runs with the flag true, but its result is ignored. The
                // view is closed either way.
                _model.verifyClose(true, _dialogHandler);
                _model._view.close(null);
            }
        }

        protected internal virtual string[] getHeaderComplianceLabelEntry()
        {
            // Adds the _ComplianceTag panel only when the first item's site supports compliance
            // labels and the configuration places the retention label in the header. It indexes
            // item 0, so it needs at least one item.
            return !(getViewItems()[0].getSite().isTrue("site.SupportsComplianceLabels") && UploadConfiguration.RetentionLabelInHeader.isTrue()) ? new string[0] : JTextUtil.toStringArray(PropertiesFormModel.LayoutOptions.PanelStart, "_ComplianceTag", PropertiesFormModel.LayoutOptions.PanelEnd);
        }
    }
}
