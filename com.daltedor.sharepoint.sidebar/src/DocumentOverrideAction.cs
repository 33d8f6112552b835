#if !NET451
using ikvm.lang;
#endif
using ikvm.@internal;
using java.lang;
using java.util;
using java.util.logging;
using Logger = java.util.logging.Logger;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using Obvaro.SDK;
using org.eclipse.swt.dnd;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar
{
    public class DocumentOverrideAction :  Object, ISecondaryDragDropAction
    {
  private static Logger Log = Logger.getLogger(ClassLiteral<DocumentOverrideAction>.Value.getName());
    private SideBarViewPart _sidebar;
    private DocumentItem _contextItem;
    private const string sOverwriteTooltipIconName = "overwrite_tooltip";
      private UploadConfiguration _uploadConfig;
      private int _addNewVersionDelay;
      private bool _addNewItemForcefully;

  public static bool isNewVersionAllowed(string existingItemExtension, string newItemExtension, bool isOverrideExtension)
  {
    return String.instancehelper_equalsIgnoreCase(newItemExtension, existingItemExtension) || String.instancehelper_equalsIgnoreCase(newItemExtension, new StringBuilder(String.valueOf((object) existingItemExtension)).append("x").toString()) && isOverrideExtension;
  }

  public virtual int getDelay()
  {
    return this._addNewVersionDelay;
  }

  public DocumentOverrideAction(SideBarViewPart sidebar, DocumentItem item)
  {
    this._uploadConfig = ExtensionsHelper.getConfigurationProvider().getUploadConfiguration();
    this._addNewVersionDelay = this._uploadConfig.getAddNewVersionDelay();
    this._addNewItemForcefully = !this._uploadConfig.getAddNewVersion() && !this._uploadConfig.getOverwrite() && this._uploadConfig.isAddNewVersionReadOnly() && this._uploadConfig.isOverwriteReadOnly();
    this._contextItem = item;
    this._sidebar = sidebar;
  }

  public virtual bool shouldAppear(DropTargetEvent @event)
  {
    string[] fileExtension = new string[1];
    int num = ExtensionsHelper.getSidebarPluginsChain().getEventsHandler().getDraggedItemsCountAndExtension(@event, this._contextItem, this._sidebar, fileExtension);
    return num == 1 && JTextUtil.notEmpty(fileExtension[0]) && (this._contextItem != null && isNewVersionAllowed(JFileUtil.getFileExtension(((ContentNode) this._contextItem.getDocument()).getAccessUrl()), fileExtension[0], this._uploadConfig.getAllowExtensionOverride()) && (!this._addNewItemForcefully && PasteDocumentsAction.canUpload(this._contextItem.getParentItem(), this._contextItem.getDocument())));
  }

  public virtual string getToolTipText()
  {
    return ((ContentNode) this._contextItem.getDocument()).getName();
  }

  public virtual string getToolTipHeaderText()
  {
    return !LibraryItem.areVersionsEnabled(this._contextItem.getLibrary()) ? SideBarMessages.RenameOnUpload_TooltipHeader_Overwrite : SideBarMessages.RenameOnUpload_TooltipHeader_AddNewVersion;
  }

  public virtual Image getToolTipImage()
  {
    return JImageUtil.getMiscIcon(sOverwriteTooltipIconName);
  }

  public virtual BaseViewItem getItem()
  {
    return (BaseViewItem) this._contextItem;
  }

    public virtual bool onDrop(SideBarViewPart sidebar, DropTargetEvent @event, java.util.List files)
  {
        DocumentOverrideAction.Log.fine("onDrop activated");
    if (!JColl.hasSingleElement((Collection) files))
      return true;
    IUploadItemData item = (IUploadItemData) files.get(0);
    if (!DocumentUploadOperation.NewVersion.verifyExtensionRename(item.DestinationName, this._contextItem.getName(), sidebar))
      return false;
    DocumentUploadOperation.NewVersion.configureAddNewVersion(this._contextItem.getDocument(), item);
    return true;
  }
    }
}
