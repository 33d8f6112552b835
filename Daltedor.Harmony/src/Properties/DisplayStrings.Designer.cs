namespace Daltedor.Harmony.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DisplayStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DisplayStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Daltedor.Harmony.Properties.DisplayStrings", typeof(DisplayStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AboutBox_Version {
            get {
                return ResourceManager.GetString("AboutBox_Version", resourceCulture);
            }
        }
        
        internal static string DeclareRecord {
            get {
                return ResourceManager.GetString("DeclareRecord", resourceCulture);
            }
        }
        
        internal static string DeclareRecordContexMenuAction {
            get {
                return ResourceManager.GetString("DeclareRecordContexMenuAction", resourceCulture);
            }
        }
        
        internal static string DeclareRecordToTheServer {
            get {
                return ResourceManager.GetString("DeclareRecordToTheServer", resourceCulture);
            }
        }
        
        internal static string Draft {
            get {
                return ResourceManager.GetString("Draft", resourceCulture);
            }
        }
        
        internal static string EnterpriseEdition {
            get {
                return ResourceManager.GetString("EnterpriseEdition", resourceCulture);
            }
        }
        
        internal static string EnterpriseTeamsEdition {
            get {
                return ResourceManager.GetString("EnterpriseTeamsEdition", resourceCulture);
            }
        }
        
        internal static string FolderCreationFailed {
            get {
                return ResourceManager.GetString("FolderCreationFailed", resourceCulture);
            }
        }
        
        internal static string ItemNameLocaleProblem {
            get {
                return ResourceManager.GetString("ItemNameLocaleProblem", resourceCulture);
            }
        }
        
        internal static string MoreOptionsLabel {
            get {
                return ResourceManager.GetString("MoreOptionsLabel", resourceCulture);
            }
        }
        
        internal static string MoreOptionsToolTip {
            get {
                return ResourceManager.GetString("MoreOptionsToolTip", resourceCulture);
            }
        }
        
        internal static string OpenInObvaro {
            get {
                return ResourceManager.GetString("OpenInObvaro", resourceCulture);
            }
        }
        
        internal static string OutlookCategory {
            get {
                return ResourceManager.GetString("OutlookCategory", resourceCulture);
            }
        }
        
        internal static string OutlookCategoryAttachment {
            get {
                return ResourceManager.GetString("OutlookCategoryAttachment", resourceCulture);
            }
        }
        
        internal static string SaveAttachments {
            get {
                return ResourceManager.GetString("SaveAttachments", resourceCulture);
            }
        }
        
        internal static string SaveAttachmentsTo {
            get {
                return ResourceManager.GetString("SaveAttachmentsTo", resourceCulture);
            }
        }
        
        internal static string SaveAttachmentsToTheServer {
            get {
                return ResourceManager.GetString("SaveAttachmentsToTheServer", resourceCulture);
            }
        }
        
        internal static string SaveAttachmentsWith {
            get {
                return ResourceManager.GetString("SaveAttachmentsWith", resourceCulture);
            }
        }
        
        internal static string SaveDraftMessage {
            get {
                return ResourceManager.GetString("SaveDraftMessage", resourceCulture);
            }
        }
        
        internal static string SaveDraftToServer {
            get {
                return ResourceManager.GetString("SaveDraftToServer", resourceCulture);
            }
        }
        
        internal static string SaveMessage {
            get {
                return ResourceManager.GetString("SaveMessage", resourceCulture);
            }
        }
        
        internal static string SaveMessageContextMenuAction {
            get {
                return ResourceManager.GetString("SaveMessageContextMenuAction", resourceCulture);
            }
        }
        
        internal static string SaveMessageMenu_NoSuggestionsLabel {
            get {
                return ResourceManager.GetString("SaveMessageMenu_NoSuggestionsLabel", resourceCulture);
            }
        }
        
        internal static string SaveMessageMenu_PendingLabel {
            get {
                return ResourceManager.GetString("SaveMessageMenu_PendingLabel", resourceCulture);
            }
        }
        
        internal static string SaveMessageMenu_SeparatorRecent {
            get {
                return ResourceManager.GetString("SaveMessageMenu_SeparatorRecent", resourceCulture);
            }
        }
        
        internal static string SaveMessageTo {
            get {
                return ResourceManager.GetString("SaveMessageTo", resourceCulture);
            }
        }
        
        internal static string SaveMessageToTheServer {
            get {
                return ResourceManager.GetString("SaveMessageToTheServer", resourceCulture);
            }
        }
        
        internal static string SaveMessageWith {
            get {
                return ResourceManager.GetString("SaveMessageWith", resourceCulture);
            }
        }
        
        internal static string SaveMsgToServerOnSend {
            get {
                return ResourceManager.GetString("SaveMsgToServerOnSend", resourceCulture);
            }
        }
        
        internal static string SaveMsgToServerOnSendAndOpen {
            get {
                return ResourceManager.GetString("SaveMsgToServerOnSendAndOpen", resourceCulture);
            }
        }
        
        internal static string SaveOnSend {
            get {
                return ResourceManager.GetString("SaveOnSend", resourceCulture);
            }
        }
        
        internal static string SaveOnSendAndOpen {
            get {
                return ResourceManager.GetString("SaveOnSendAndOpen", resourceCulture);
            }
        }
        
        internal static string ShowLocationButton_Label {
            get {
                return ResourceManager.GetString("ShowLocationButton_Label", resourceCulture);
            }
        }
        
        internal static string ShowLocationButton_Message {
            get {
                return ResourceManager.GetString("ShowLocationButton_Message", resourceCulture);
            }
        }
        
        internal static string ShowLocationButton_SuperTip {
            get {
                return ResourceManager.GetString("ShowLocationButton_SuperTip", resourceCulture);
            }
        }
        
        internal static string VerifyLinksAccessButton_Label {
            get {
                return ResourceManager.GetString("VerifyLinksAccessButton_Label", resourceCulture);
            }
        }
    }
}
