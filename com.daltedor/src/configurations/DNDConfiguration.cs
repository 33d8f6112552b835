/*
 * Declares the drag-and-drop settings as static DNDConfiguration instances, each built by Create
 * from a string name with an optional bool or long default. Listeners attach to the Change event
 * through addHandler and removeHandler. Static readonly fields initialise in textual order, so a
 * parent entry must appear before any PropCreate call made on it.
 */
using com.daltedor.settings;

namespace com.daltedor.configurations
{
    public class DNDConfiguration : BaseConfigurationElement<DNDConfiguration>
    {
        public static readonly DNDConfiguration DragFilesInsteadOfLinks = Create("DragFilesInsteadOfLinks");
        public static readonly DNDConfiguration MoveEmailOnDrag = Create("MoveEmailOnDrag");
        public static readonly DNDConfiguration FolderDragAnDrop = Create("FolderDragAnDrop", true);
        public static readonly DNDConfiguration InternalFolderDragAndDrop = Create("InternalFolderDragAndDrop", true);
        public static readonly DNDConfiguration SyncFolderDragAnDrop = Create("SyncFolderDragAnDrop");
        public static readonly DNDConfiguration SuppressNavigationOnDragDrop = Create("SuppressNavigationOnDragDrop");
        /// <summary>
        /// MoveEmailOnDrag is declared earlier, so it is already assigned here; moving this line
        /// above it would call PropCreate on null during type initialisation.
        /// </summary>
        public static readonly DNDConfiguration NonBlockingMoveEmailsMode = MoveEmailOnDrag.PropCreate("NonBlockingMode", true);
        public static readonly DNDConfiguration CopyLocalFilesWithMetadata = Create("CopyLocalFilesWithMetadata");
        public static readonly DNDConfiguration ItemLinkNameReplacement = Create("ItemLinkNameReplacement");        
        public static readonly DNDConfiguration GenerateOWALinks = Create("GenerateOWALinks");
        public static readonly DNDConfiguration UseFileDescriptorBatchMode = Create("UseFileDescriptorBatchMode").Cache();
        public static readonly DNDConfiguration AttachmentsFakeSize = Create("AttachmentsFakeSize", 100000000L);
        public static readonly DNDConfiguration ShowTooltipOnUpload = Create("ShowTooltipOnUpload", false);

        public static void addHandler(ISettingChangeListener handler)
        {
            // Adds a delegate bound to this handler object; a null handler fails while that
            // delegate is built.
            Change += handler.OnChange;
        }

        public static void removeHandler(ISettingChangeListener handler)
        {
            // Removal matches the delegate by target object and method, so pass the same instance
            // given to addHandler.
            Change -= handler.OnChange;
        }
    }
}
