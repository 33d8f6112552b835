/*
 * Provides a sidebar action that hands the selected view items to the sidebar's delete method.
 * Whether it is offered comes from a static check on the items, which the instance check reuses
 * with the current selection, so a selection can be tested without creating the action.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
  /// <summary>
  /// Tags the action with the Delete action type and sets marketing to true; unlike the
  /// view-properties action, it gives no name entry.
  /// </summary>
  [com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {
    (byte) 64, 
    "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", 
    "type", 
    new object[] {
      (byte) 101, 
      "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoi" +
      "nt/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
      "Delete"
    }, 
    "marketing", 
    true
  })]
  public class DeleteAction : com.daltedor.sharepoint.sidebar.@internal.actions.SidebarItemsAction
  {
    
    // The base class gets the Delete label, the "delete" id and the items. Only the enabled image
    // is set, not a disabled one.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[] {
      159, 137, 130, 117, 120
    })]
    
    public DeleteAction(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, params com.daltedor.sharepoint.view.ViewItem[] items) : 
            base(sidebar, global::com.daltedor.sharepoint.sidebar.SideBarMessages.Delete, "delete", items)
    {
      ((org.eclipse.jface.action.Action)this).setImageDescriptor(global::com.daltedor.common.FabricImages.delete.getDescriptor(global::com.daltedor.common.ImgType.General));
    }
    
    // The conditions are joined with &&, so items[0] is read only after hasElements succeeds.
    // Example: two deletable items from a site whose SupportsRecycleBin flag is true give false,
    // because the site test fails before the predicate runs.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[] {
      159, 133, 130, 125, 49
    })]
    
    public static bool isEnabled(params com.daltedor.sharepoint.view.ViewItem[] items)
    {
      // Same rule as CutDocumentsAction.canDelete: empty selection is disabled, only the first
      // item's site is checked, and sites with a recycle bin are excluded.
      if (global::com.daltedor.common.collections.JColl.hasElements((object[]) items) && !((com.daltedor.utils.IPropertiesBase)items[0].getSite()).isTrue("site.SupportsRecycleBin") && global::com.daltedor.common.collections.JColl.areAll((object[]) items, (com.daltedor.common.collections.Predicate) new com.daltedor.sharepoint.view.ViewItem.PredCanDelete())) 
        return true;
      return false;
    }
    
    // Nothing is caught here, so anything thrown by the sidebar's delete reaches the caller of
    // doRun.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[] {
      159, 135, 66, 116
    })]
    [global::IKVM.Attributes.Throws("java.lang.Throwable")]
    
    protected internal override void doRun()
    {
      // Runs only when isEnabled allowed it, so the items already passed the delete predicate.
      this._sidebar.delete(this.getViewItems());
    }
    
    // The selection is read again on each call, so the answer follows changes to the items.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(33)]
    
    public override bool isEnabled()
    {
      // Delegates to the static check so the enabled state follows the current selection.
      return global::com.daltedor.sharepoint.sidebar.@internal.actions.DeleteAction.isEnabled(this.getViewItems());
    }
  }
}
