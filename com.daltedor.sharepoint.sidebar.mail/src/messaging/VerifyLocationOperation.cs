/*
 * Checks whether a message's recipients can open a single favorite location and reports those who
 * cannot. The constructor decodes the location from base64 in parameter 2, and getDialogsShell
 * builds an embedded shell from parameter 3. run finds the site configuration for the location's
 * site URL and checks the location's full URL through findInaccessible. It then replies with
 * displayIfError's result through DisplayResultRunnable on syncExec. onUIError asks whether to
 * continue, and onUIFinally disposes the shell before the base cleanup.
 */
namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
	public class VerifyLocationOperation : BaseVerifyAccessOperation. UI
	{
		public VerifyLocationOperation(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, global::com.daltedor.common.IMessage message):base(sidebar, message, 4)
		{
			this._location = global::com.daltedor.sharepoint.sidebar.SiteHelper.fromBase64(this . getParam(2));
		}
		
		private global::com.daltedor.sharepoint.sidebar.favorites.IFavorite _location;
		
		protected internal override global::org.eclipse.swt.widgets.Shell getDialogsShell()
		{
			var result = global::com.daltedor.sharepoint.sidebar.messaging.MessageOperation.createEmbeddedShell(this.getParam(3));
			return result;
		}
		
		protected internal override void run()
		{
			base.run();
			// The PersistentSites and WithMySite flags are combined by bitwise OR, so the lookup
			// covers both sets of sites.
			var siteContext = global::com.daltedor.sharepoint.sidebar.SiteHelper.findSiteConfiguration(this._location.getSiteUrl(), global::com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.PersistentSites | global::com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.WithMySite);
			// Without a matching site, the location is passed to throwLocationIsUnreachable before
			// any access check runs.
			if (siteContext == null)
			{
				global::com.daltedor.sharepoint.sidebar.model.NavigationContent.throwLocationIsUnreachable(this._location);
			}
			var unresolvedPeople = new java.util.ArrayList();
			var errorLinks = new java.util.ArrayList();
			// Only the location's full URL is checked, passed as a one-element array.
			base.findInaccessible(siteContext, new string[]{this._location . getFullUrl()}, unresolvedPeople, errorLinks);
			global::com.daltedor.common.JUIUtil.syncExec(new DisplayResultRunnable(this, unresolvedPeople, errorLinks));
		}
		
		
		internal class DisplayResultRunnable : java.lang.Object, java.lang.Runnable
		{
			
			public virtual void run()
			{
				this.operation.replySuccess(this.operation.displayIfError(this.unresolvedPeople, this.errorLinks));
			}
			
			
			internal DisplayResultRunnable(global::com.daltedor.sharepoint.sidebar.mail.messaging.VerifyLocationOperation operation, java.util.List unresolvedPeople, java.util.List errorLinks)
			{
				this.operation = operation;
				this.unresolvedPeople = unresolvedPeople;
				this.errorLinks = errorLinks;
			}
			
			internal global::com.daltedor.sharepoint.sidebar.mail.messaging.VerifyLocationOperation operation;
			
			private java.util.List unresolvedPeople;
			
			private java.util.List errorLinks;
		}
		
		protected internal override global::com.daltedor.common.ImprovedMessageDialog createErrorDialog(string unresolved, string[] unresolvedUrls)
		{
			// unresolvedUrls is not passed on, so the dialog lists only the people, with the
			// location wording and continue prompt.
			var result = new VerifyMessageDialog(this._parentShell, unresolved, Messages.VerifyLocationRecipientsWithoutAccess, Messages.VerifyLocationContinue);
			return result;
		}
		
		protected internal override void onUIError(System.Exception e)
		{
			base.onUIError(e);
			var message = global::com.daltedor.common.JTextUtil.getMoreDetails(e, global::com.daltedor.common.JTextUtil.format(Messages.VerifyLocationErrorMessage, new object[] {this._location . getShortBreadCrumbs()}));
			// Yes is the only answer that lets sending continue.
			this.replySuccess(global::org.eclipse.swt.SWT.YES == global::com.daltedor.common.JUIUtil.openQuestionMessageBox(Messages.VerifyAccessDialogTitle, message + Messages.VerifyLocationContinue, this._parentShell, true));
		}
		
		protected internal override void onUIFinally()
		{
			// The dialog shell is disposed before base.onUIFinally runs; safeDispose receives it
			// as a plain Widget.
			global::com.daltedor.common.JUIUtil.safeDispose((global::org.eclipse.swt.widgets.Widget)this._parentShell);
			base.onUIFinally();
		}
	}
}
