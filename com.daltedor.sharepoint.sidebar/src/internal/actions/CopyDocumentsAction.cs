/*
 * Defines a sidebar read action that copies the selected documents through the sidebar part.
 * Enablement is a static check, so it can be used without an instance. The items must pass the
 * access-URL check and be documents, or documents and folders when folders are allowed. The two
 * named properties must also be false, and the first item's library must not be a custom list. The
 * one-argument overload derives the folder permission from the first item's configuration and
 * delegates to the two-argument check.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using ikvm.@internal;
using org.eclipse.jface.resource;
using System.Runtime.CompilerServices;
namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    
    using java.lang;
    using java.util.logging;

    
    [ActionInformation(marketing=true, type=ActionInformation.ActionType.__Enum.Read)]
    public class CopyDocumentsAction : BaseCopyAction {
        private static Logger Log;
        
        public static void ClassInit() {
        }
        
        public CopyDocumentsAction(SideBarViewPart sidebar, params IAccessibleItem[] items) : 
                base(sidebar, com.daltedor.sharepoint.sidebar.SideBarMessages.CopyDocument, items) {
            testSetAccelerator(true);
            return;
        }
        
        public static bool isEnabled(ViewItem[] items, bool allowFolders) {
            if (ViewItem.itemsHaveAccessUrl(items)) {
                // With allowFolders false, only document selections pass. With it true, mixed
                // document-and-folder selections pass as well.
                if (allowFolders && ViewItem.itemsAreDocsAndFolders(items) || ViewItem.itemsAreDocs(items)) {
                    // Both named properties must be false for the items, but only the first item's
                    // library is tested against CustomList.
                    if (ViewItem.isFalseForItems(items, "node.ReceivedById") && ViewItem.isFalseForItems(items, "document.IsDocumentLink") && !((object)items[0].getLibrary() is CustomList)) return true;
                }
            }
            // Any failed condition falls through to false, so the action stays disabled unless
            // every test above passes.
            return false;
        }
        
        static CopyDocumentsAction() {
            com.daltedor.sharepoint.sidebar.@internal.actions.BaseCopyAction.ClassInit();
            Log = Logger.getLogger(ClassLiteral<com.daltedor.sharepoint.sidebar.@internal.actions.CopyDocumentsAction>.Value.getName(), getCallerID());
        }
        
        protected internal override void doRun() {
            sidebarPart.copy(currentItems, true);
            return;
        }
        
        public override bool isEnabled() {
            // Enablement is recomputed from the view items on each call rather than stored.
            return isEnabled(getViewItems());
        }
        
        public override ImageDescriptor getImageDescriptor() {
            return FabricImages.doc_library.getDescriptor(com.daltedor.common.ImgType.General);
        }
        
        
        private static CallerID callerID;
        internal static CallerID getCallerID() {
            if (callerID == null) callerID = new CallerIDImpl();
            return callerID;
        }
        private sealed class CallerIDImpl : CallerID {
        }

        public static bool isEnabled(ViewItem[] items)
        {
            // The hasElements test guards the items[0] access. When the selection has no elements,
            // folders are not allowed and the decision falls to the two-argument overload. The
            // ternary only turns the boolean into 1 or 0 and back.
            return isEnabled(items, (JColl.hasElements(items) && BrandingProvider.evj.isTrue(items[0].getConfiguration()) ? 1 : 0) != 0);
        }
    }
}
