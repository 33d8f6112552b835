/*
 * Turns a favorite into a view item for the folder it points to, running as a sidebar operation.
 * run calls the static resolveFavorite with the operation's progress monitor and keeps the result,
 * which getResolvedFavorite then returns. Errors reach onUIError, which reports them through the
 * sidebar.
 */
namespace com.daltedor.sharepoint.sidebar.operations
{
	using IFavorite = com.daltedor.sharepoint.sidebar.favorites.IFavorite;
	using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
	using NavigationContent = com.daltedor.sharepoint.sidebar.model.NavigationContent;
	using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
	using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using ContentNode = com.daltedor.contentlibrary.ContentNode;
	using ContentSite = com.daltedor.contentlibrary.ContentSite;
	using Folder = com.daltedor.contentlibrary.Folder;
	using IProgressMonitor = org.eclipse.core.runtime.IProgressMonitor;

	public class ResolveFavoriteOperation : SidebarOperation
	{
	  private readonly IFavorite _favorite;
	  private ViewItem result;
	  private readonly SideBarViewPart _sidebar;

	  public ResolveFavoriteOperation(SideBarViewPart sidebar, IFavorite favorite) : base(SideBarMessages.Resolving, sidebar, 0, true, true)
	  {
		result = null;
		_favorite = favorite;
		_sidebar = sidebar;
	  }

	  /// <summary>
	  /// Returns null until run has set the result, since the constructor clears it and only run
	  /// assigns it.
	  /// </summary>
	  public virtual ViewItem getResolvedFavorite()
	  {
		return result;
	  }

	  /// <summary>
	  /// Works in order: site configuration, the site's view item, its content node cast to
	  /// ContentSite, then the favorite's folder in that site, wrapped with the same configuration.
	  /// </summary>
	  public static ViewItem resolveFavorite(IFavorite favorite, IProgressMonitor monitor)
	  {
		// A favorite that is not initialized goes to throwLocationIsUnreachable before any site
		// lookup.
		if(!favorite. isInitialized(true)) NavigationContent.throwLocationIsUnreachable(favorite);
		ISiteConfiguration siteConfiguration = SiteHelper.resolveFavoriteConfig(favorite);
		ViewItem siteViewItem = NavigationContent.createViewItemForSite(favorite, siteConfiguration, UserProfileHelper.CacheRefreshLevel.iui, monitor);
		ContentSite site = (ContentSite) siteViewItem.getContentNode();
		Folder folder = NavigationContent.fetchFolder(favorite, site, monitor);
		ViewItem viewItem = ViewItem.createViewItem((ContentNode) folder, siteConfiguration);
		return viewItem;
	  }

	  protected internal override void run()
	  {
		base.run();
		result = resolveFavorite(_favorite, this.getMonitor());
	  }

	  protected internal override void onUIError(System.Exception error)
	  {
		_sidebar.informOnFailure(error, com.daltedor.common.JTextUtil.getMoreDetails(error, SideBarMessages.FailedToUploadSelectedFileToFavorite));
		return;
	  }
	}

}
