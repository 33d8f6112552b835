/*
 * Defines a sidebar action that cuts the selected view items through the sidebar. It is enabled
 * only when no item carries node.NoCut, copying is allowed and the items can be deleted. The
 * static isEnabled combines those checks, and the instance isEnabled reuses it with the action's
 * own items. canDelete requires a site without recycle bin support and every item passing
 * PredCanDelete. Site flags are read only from the first item's site, so the checks treat the
 * whole selection as belonging to that site.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
  /// <summary>
  /// Marks the action as an Update type.
  /// </summary>
  [com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {
    (byte) 64, 
    "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", 
    "type", 
    new object[] {
      (byte) 101, 
      "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoi" +
      "nt/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
      "Update"
    }
  })]
  public class CutDocumentsAction : com.daltedor.sharepoint.sidebar.@internal.actions.SidebarItemsAction
  {
    
    // Passes the Cut label, the "copy" value and the items to the base. A params call with no
    // items produces an empty array.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[] {
      159, 136, 162, 117
    })]
    
    public CutDocumentsAction(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, params com.daltedor.sharepoint.view.ViewItem[] items) : 
            base(sidebar, global::com.daltedor.sharepoint.sidebar.SideBarMessages.Cut, "copy", items)
    {
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[] {
      159, 129, 98, 127, 3
    })]
    
    public static bool isEnabled(params com.daltedor.sharepoint.view.ViewItem[] items)
    {
      // num becomes 1 only when items has elements and the first item's site reports
      // site.SupportsMoveFoldersWithinSite. It is then passed on as the boolean second argument to
      // CopyDocumentsAction.isEnabled.
      int num = !(global::com.daltedor.common.collections.JColl.hasElements((object[]) items) && ((com.daltedor.utils.IPropertiesBase)items[0].getSite()).isTrue("site.SupportsMoveFoldersWithinSite")) ? 0 : 1;
      // The checks short-circuit from left to right: node.NoCut must be false for the items, then
      // copying must be enabled, and only after both does canDelete run.
      if (com.daltedor.sharepoint.view.ViewItem.isFalseForItems((com.daltedor.sharepoint.view.ViewItem[]) items, "node.NoCut") && com.daltedor.sharepoint.sidebar.@internal.actions.CopyDocumentsAction.isEnabled((com.daltedor.sharepoint.view.ViewItem[]) items, num != 0) && global::com.daltedor.sharepoint.sidebar.@internal.actions.CutDocumentsAction.canDelete((com.daltedor.sharepoint.view.ViewItem[]) items)) 
        return true;
      return false;
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[] {
      159, 131, 162, 125, 49
    })]
    
    public static bool canDelete(com.daltedor.sharepoint.view.ViewItem[] items)
    {
      // With no elements, hasElements fails and the result is false before items[0] is read. For
      // example, two items on a site whose site.SupportsRecycleBin is true return false even when
      // both pass PredCanDelete.
      if (global::com.daltedor.common.collections.JColl.hasElements((object[]) items) && !((com.daltedor.utils.IPropertiesBase)items[0].getSite()).isTrue("site.SupportsRecycleBin") && global::com.daltedor.common.collections.JColl.areAll((object[]) items, (com.daltedor.common.collections.Predicate) new com.daltedor.sharepoint.view.ViewItem.PredCanDelete())) 
        return true;
      return false;
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[] {
      159, 134, 66, 116
    })]
    [global::IKVM.Attributes.Throws("java.lang.Throwable")]
    
    protected internal override void doRun()
    {
      // The items go to _sidebar.cut unchanged. Because doRun is declared to throw Throwable,
      // failures from cut propagate to its caller.
      this._sidebar.cut(this.getViewItems());
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(37)]
    
    public override bool isEnabled()
    {
      // Delegates to the static overload so the enabling rule lives in one method that callers can
      // also use without an instance.
      return global::com.daltedor.sharepoint.sidebar.@internal.actions.CutDocumentsAction.isEnabled(this.getViewItems());
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(42)]
    
    public override org.eclipse.jface.resource.ImageDescriptor getImageDescriptor()
    {
      // Builds the general cut icon each time this is called, instead of setting an image
      // descriptor in the constructor.
      return global::com.daltedor.common.FabricImages.cut.getDescriptor(global::com.daltedor.common.ImgType.General);
    }
  }
}
