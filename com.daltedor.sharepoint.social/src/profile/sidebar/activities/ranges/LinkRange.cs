namespace com.daltedor.sharepoint.social.profile.sidebar.activities.ranges
{
	public class LinkRange : ClickableRange
	{
		private static global::java.util.logging.Logger Log;

		/// <summary>Makes sure the class is initialized (called before the first range is built).</summary>
		internal static void ClassInit()
		{
		}

		static LinkRange()
		{
			Log = global::java.util.logging.Logger.getLogger(typeof(LinkRange).FullName);
		}

		public LinkRange(int start, com.daltedor.sharepoint.social.profile.sidebar.activities.@params.LinkActivityParam param)
			: base(start, param)
		{
		}

		protected internal override void setAppearance()
		{
			global::com.daltedor.sharepoint.social.profile.sidebar.activities.@params.LinkActivityParam linkActivityParam = (global::com.daltedor.sharepoint.social.profile.sidebar.activities.@params.LinkActivityParam)getParam();
			if (linkActivityParam.isBold())
			{
				// OR-ing keeps any other style bits. It is set before the base call
				// so that call runs with bold already in place.
				fontStyle |= org.eclipse.swt.SWT.BOLD;
			}
			base.setAppearance();
		}

		public override void click(org.eclipse.swt.widgets.Shell shell, Obvaro.SDK.Social.Internal.IActionsControl actionsControl)
		{
			global::com.daltedor.sharepoint.social.profile.sidebar.activities.@params.LinkActivityParam linkActivityParam = (global::com.daltedor.sharepoint.social.profile.sidebar.activities.@params.LinkActivityParam)getParam();
			global::java.lang.Runnable runnable = linkActivityParam.getRunnable();
			// A supplied action takes precedence. The URL is opened in the browser only when there
			// is no action.
			if (runnable != null)
			{
				runnable.run();
			}
			else
			{
				com.daltedor.sharepoint.sidebar.WebUtils.browseTo(linkActivityParam.getUrl(), linkActivityParam.getUrl(), Log);
			}
		}
	}
}
