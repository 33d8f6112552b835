/*
 * Defines a sidebar read action that copies links carrying document IDs for the selected items,
 * and it sets a fixed keyboard accelerator. The action is enabled only when the selection has
 * elements and each item is a ViewItem that reports a document ID. doRun hands the current items
 * to the sidebar part's copyAsLinkWithDocumentID, which builds and copies the links.
 */
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.view;
using ikvm.@internal;
using org.eclipse.jface.resource;
using System.Runtime.CompilerServices;
namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    using com.daltedor.sharepoint.sidebar.actions;
    using com.daltedor.common;
    using java.lang;
    using java.util.logging;

    
    [ActionInformation(marketing=true, name=ActionInformation.ActionNames.__Enum.CopyLink, type=ActionInformation.ActionType.__Enum.Read, attribute=ActionInformation.ActionAttribute.__Enum.DocumentId)]
    public class CopyLinkWithDocumentIdAction : BaseCopyAction {
        private static Logger Log;
        
        public static void ClassInit() {
        }
        
        public CopyLinkWithDocumentIdAction(SideBarViewPart sidebar, params IAccessibleItem[] items) : 
                base(sidebar, com.daltedor.sharepoint.sidebar.SideBarMessages.CopyLinkWithDocumentID, items) {
            // Unlike the other copy actions, this one sets its accelerator directly to a fixed key
            // code.
            setAccelerator(327747);
            return;
        }
        
        static CopyLinkWithDocumentIdAction() {
            // The base class's static setup runs before this class's logger is created.
            com.daltedor.sharepoint.sidebar.@internal.actions.BaseCopyAction.ClassInit();
            Log = Logger.getLogger(ClassLiteral<com.daltedor.sharepoint.sidebar.@internal.actions.CopyLinkWithDocumentIdAction>.Value.getName(), getCallerID());
        }
        
        protected internal override void doRun() {
            sidebarPart.copyAsLinkWithDocumentID(currentItems);
            return;
        }
        
        public override bool isEnabled() {
            // Checks currentItems, which are IAccessibleItem values, so items that are not view
            // items reach the type test below.
            return isEnabled(currentItems);
        }
        
        public override ImageDescriptor getImageDescriptor() {
            return FabricImages.single_link.getDescriptor(com.daltedor.common.ImgType.General);
        }

        public static bool isEnabled(IAccessibleItem[] items)
        {
            // hasElements runs first, so an empty selection is disabled even though the loop in
            // isDocumentIDSupported would return true for it.
            if (JColl.hasElements(items) && isDocumentIDSupported(items))
                return true;
            return false;
        }
        
        private static CallerID callerID;
        internal static CallerID getCallerID() {
            if (callerID == null) callerID = new CallerIDImpl();
            return callerID;
        }
        private sealed class CallerIDImpl : CallerID {
        }

        /// <summary>
        /// Fails fast: the first item that is not a ViewItem, or that lacks a document ID, rejects
        /// the whole selection. For example, [document with ID, folder without] returns false at
        /// the second item.
        /// </summary>
        private static bool isDocumentIDSupported(IAccessibleItem[] items)
        {
            IAccessibleItem[] array = items;
            int i = 0;
            int num = array.Length;
            while (i < num)
            {
                IAccessibleItem iaccessibleItem = array[i];
                if (!(iaccessibleItem is ViewItem) || !((ViewItem) iaccessibleItem).hasDocumentID())
                {
                    return false;
                }
                i++;
            }
            return true;
        }


    }
}
