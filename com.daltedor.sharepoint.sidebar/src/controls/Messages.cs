/*
 * Holds the localized texts for sidebar controls as public static string fields, which Eclipse NLS
 * fills from the controls message bundle the first time the class is used.
 */
using ikvm.@internal;
using IKVM.Attributes;
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.sidebar.controls {

    public class Messages : NLS {
        /// <summary>
        /// The static constructor passes the same literal instead of this constant, so renaming the
        /// bundle means changing both.
        /// </summary>
        private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.controls.messages";
        
        /// <summary>
        /// NLS sets each field from the bundle key of the same name, so renaming a field also needs
        /// the key renamed.
        /// </summary>
        public static string NavigationPanel_BackTooltip;
        
        public static string NavigationPanel_ForwardTooltip;
        
        public static string NavigationPanel_HistoryTooltip;
        
        public static string NavigationPanel_RefreshTooltip;
        
        public static string PagingControl_ShowingOne;
        
        public static string PagingControl_ShowingOneFiltered;
        
        public static string PagingControl_ShowingX;
        
        public static string PagingControl_ShowingXFiltered;
        
        public static string PagingControl_ShowingXofY;
        
        public static string PagingControl_ShowingXofYFiltered;
        
        public static string PagingControl_ShowMore;
        
        public static string PagingControl_ShowNextPage;
        
        public static string ProfileActionsControl_MoreActions;
        
        public static string ProfileActionsControl_MoreActionsLabel;
        
        public static string ShowFullProfile;
        
        public static string SearchCollageTopic;
        
        public static string SearchCollageTopicContextMenu;
        
        public static string ThresholdErrorMessage;
        
        public static string ThresholdErrorTitle;
        
        [LineNumberTable(new byte[] {
            159, 140, 135, 242, 59
        })]
        static Messages() {
            // Runs once, before the first field is read, and fills every public static string
            // field from the bundle.
            NLS.initializeMessages("com.daltedor.sharepoint.sidebar.controls.messages", ClassLiteral<Messages>.Value);
        }
        
        /// <summary>
        /// The private constructor keeps the class from being instantiated; it is used only through
        /// its static fields.
        /// </summary>
        [LineNumberTable(new byte[] {
            159, 139, 66, 105
        })]
        private Messages() {
        }
    }
}
