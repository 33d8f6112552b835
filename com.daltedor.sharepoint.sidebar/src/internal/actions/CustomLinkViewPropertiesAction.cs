/*
 * Provides a sidebar action that shows the properties of a single custom list item, offered only
 * when that item's library reports the template id "103". isSingleHandled gates the action: it
 * checks that the current item is a CustomListItemViewItem and passes that item's library to
 * isTemplateTypeLinks. doRun then casts the same current item and hands it to the user operations'
 * viewProperties. The constructor supplies the label, the "open" value and the normal and disabled
 * property icons.
 */
using System;
using com.daltedor.contentlibrary;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
  /// <summary>
  /// The attribute tags the action with the ViewProperties name, the Read type and a marketing flag
  /// of true.
  /// </summary>
  [com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {
    (byte) 64, 
    "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", 
    "name", 
    new object[] {
      (byte) 101, 
      "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionNames, com/daltedor/sharepoint/" +
      "sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
      "ViewProperties"
    }, 
    "type", 
    new object[] {
      (byte) 101, 
      "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoi" +
      "nt/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
      "Read"
    }, 
    "marketing", 
    true
  })]
  public class CustomLinkViewPropertiesAction : com.daltedor.sharepoint.sidebar.@internal.actions.SidebarItemAction
  {
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(40)]
    public static bool isTemplateTypeLinks(com.daltedor.contentlibrary.ContentLibrary lib)
    {
      // A null library yields false without reading any property. The equality is called on the
      // literal "103", so a missing library.sp.TemplateId value also gives false rather than
      // failing. For example, a value of "103" returns true and "100" returns false.
      if (lib != null) 
        if (global::java.lang.String.instancehelper_equals("103", (object) ((com.daltedor.utils.IPropertiesBase)lib).getString("library.sp.TemplateId"))) 
          return true;
      return false;
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[] {
      159, 137, 130, 117, 118, 115
    })]
    public CustomLinkViewPropertiesAction(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, com.daltedor.sharepoint.view.BaseViewItem item) : 
            base(sidebar, global::com.daltedor.sharepoint.sidebar.SideBarMessages.ViewProperties, "open", item)
    {
      ((org.eclipse.jface.action.Action)this).setImageDescriptor(global::com.daltedor.common.FabricImages.properties.getDescriptor(global::com.daltedor.common.ImgType.General));
      ((org.eclipse.jface.action.Action)this).setDisabledImageDescriptor(global::com.daltedor.common.FabricImages.properties.getDisabledDescriptor());
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[] {
      159, 135, 98, 120
    })]
    
    protected internal override void doRun()
    {
      // The cast relies on isSingleHandled having already accepted the item; if doRun ran on any
      // other item type, the cast would throw.
      this.getUserOperations().viewProperties((com.daltedor.sharepoint.view.CustomListItemViewItem) this.currentItem);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(34)]
    
    protected internal override bool isSingleHandled()
    {
      // Both conditions must hold. Any item type other than CustomListItemViewItem returns false
      // before getLibrary is called, and a library whose template id is not "103" also returns
      // false.
      if (this.currentItem is com.daltedor.sharepoint.view.CustomListItemViewItem) 
        if (global::com.daltedor.sharepoint.sidebar.@internal.actions.CustomLinkViewPropertiesAction.isTemplateTypeLinks(((com.daltedor.sharepoint.view.CustomListItemViewItem) this.currentItem).getLibrary())) 
          return true;
      return false;
    }
  }
}
