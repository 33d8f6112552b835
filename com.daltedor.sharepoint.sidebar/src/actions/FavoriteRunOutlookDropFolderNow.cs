/*
 * Sidebar action that asks the Outlook connector to upload the Outlook rules folder tied to a
 * favorite's full URL right away. The favorite is resolved once from the item in the constructor
 * and shared by both methods. isSingleHandled offers the action only when that favorite exists,
 * the drop-folder scheduler setting is on and the connector reports at least one rules folder for
 * the URL.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.eclipse.jface.resource;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.actions
{
  public class FavoriteRunOutlookDropFolderNow : SidebarItemAction
  {
    /// <summary>
    /// Resolved once at construction; isSingleHandled checks it for null before any URL lookup.
    /// </summary>
    [Modifiers(Modifiers.Final)]
    internal IFavorite _favorite;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 137, 162, 117, 109, 115})]
    public FavoriteRunOutlookDropFolderNow(SideBarViewPart sidebar, BaseViewItem item)
      : base(sidebar, SideBarMessages.FavoriteRunNowActionName, "favorites", item)
    {
      this._favorite = EditFavoriteAction.favoriteFromItem(item);
      this.setImageDescriptor(FabricImages.FAV_RUN_NOW.getDescriptor());
    }

    [LineNumberTable(new byte[] {159, 135, 130, 121})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"java.lang.Throwable"})]
    protected internal override void doRun()
    {
      // Uses the same full URL that isSingleHandled matched against the connector's rules folders.
      ExtensionsHelper.getOutlookConnector().uploadOutlookRulesFolderNow(this._favorite.getFullUrl(), 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(35)]
    protected internal override bool isSingleHandled()
    {
      // The conditions short-circuit left to right, so a null favorite never reaches getFullUrl,
      // and the connector is queried only when the scheduler setting is on.
      if (this._favorite != null && ((BaseConfigurationElement) SidebarConfiguration.DropFolderEnableScheduler).isTrue() && JColl.hasElements(ExtensionsHelper.getOutlookConnector().getOutlookRuleFolderNameByUrl(this._favorite.getFullUrl())))
        return true;
      return false;
    }
  }
}
