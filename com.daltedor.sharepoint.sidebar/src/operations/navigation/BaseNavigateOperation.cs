/*
 * Base class for navigation operations. Its constructors default to operation type 4 and document
 * navigation. When document navigation is on, onStart registers the operation with the model's job
 * manager and keeps the returned tag. onFinally deregisters using that tag, and onUIError shows
 * errors only while the manager's current tag matches it. A static flag makes
 * onFirstNavigationSuccess run once, on the first UI success of any instance.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using org.eclipse.core.runtime;

namespace com.daltedor.sharepoint.sidebar.operations.navigation
{
	public abstract class BaseNavigateOperation : SidebarOperation
	{
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static void ClassInit()
		{
		}

		private bool _isDocNavigation;

		private object _modelJobId;

		private static bool _firstNavigation = true;

		protected internal BaseNavigateOperation(string name, SideBarViewPart sidebar, int operationType) : this(name, sidebar, operationType, true)
		{
		}

		protected internal BaseNavigateOperation(string name, SideBarViewPart sidebar, int operationType, bool isDocNavigation) : base(name, sidebar, operationType, true, true)
		{
			this._isDocNavigation = isDocNavigation;
			// Background-upload subclasses run without disabling the UI and without a progress
			// display.
			base._disableUI = !this.isBackgroundUpload();
			base._withProgress = !this.isBackgroundUpload();
		}

		protected internal virtual bool isBackgroundUpload() => false;

		protected internal BaseNavigateOperation(ISiteConfiguration config, SideBarViewPart sidebar) : this(BaseNavigateOperation.getDefaultName(config), sidebar, 4)
		{
		}

		protected internal static string getDefaultName(ISiteConfiguration config)
		{
			// Without a configuration, the generic connecting message is used instead of one
			// naming the site.
			if (config == null)
			{
				return SideBarMessages.ConnectingToSite;
			}
			return JTextUtil.format(SideBarMessages.ConnectingToSpecifiedSite, new object[]
			{
				config.getFriendlyName()
			});
		}

		protected internal BaseNavigateOperation(string name, SideBarViewPart sidebar) : this(name, sidebar, 4)
		{
		}

		protected internal NavigationContent getNavigationContent() => base._sidebar.getNavigationContent();

		protected internal override void run()
		{
			base.run();
			// -1 is the Eclipse monitor's unknown amount of work, so progress is shown as
			// indeterminate.
			base.getMonitor().beginTask(JTextUtil.escapeUI(base.getName()), -1);
		}

		protected internal virtual object getModelJobTag() => this._modelJobId;

		protected internal override void onCancel(OperationCanceledException e)
		{
			// A cancel counts as an error only when nothing has been shown yet; existing content
			// stays as it was.
			if (this.getNavigationContent().isEmpty())
			{
				this.onError(e);
			}
		}

		protected internal virtual ISiteConfiguration getTargetSiteConfiguration()
		{
			NavigationContent navigationContent = base._sidebar.getNavigationContent();
			return navigationContent.getSiteConfiguration();
		}

		protected internal virtual SidebarErrorHandler.ErrorStyle getErroStyle()
		{
			return SidebarErrorHandler.ErrorStyle.HIGHLIGHTED;
		}

		protected internal override void onUIError(System.Exception e)
		{
			// Errors from an operation whose tag is no longer the job manager's current one are
			// not shown.
			if (base._sidebar.getModel().getJobManager().getJobTag() == this.getModelJobTag())
			{
				// An existing failure state is not overwritten.
				if (!this.getNavigationContent().isNavigationFailed())
				{
					this.getNavigationContent().setNavigationFailed(null, this.getTargetSiteConfiguration());
				}
				base._sidebar.showError(e, base._sidebar.getCustomErrorMessage(e, this.getTargetSiteConfiguration()), this.getErroStyle());
				SiteHelper.editProvisionedSiteIfNeeded(base._sidebar.getNavigationContent().getSiteConfiguration(), base.getDialogsShell());
			}
		}

		protected internal override bool onStart()
		{
			if (!base.onStart())
			{
				return false;
			}
			if (this._isDocNavigation)
			{
				// The tag stays null for non-document navigation, so later tag comparisons use
				// null.
				this._modelJobId = base._sidebar.getModel().getJobManager().register(this);
			}
			return true;
		}

		protected internal override void onFinally()
		{
			base.onFinally();
			base._sidebar.getModel().getJobManager();
			// Runs even when onStart returned before registering; the tag passed is then the
			// current value of getModelJobTag.
			base._sidebar.getModel().getJobManager().deregister(this, this.getModelJobTag());
		}

		protected internal virtual void onFirstNavigationSuccess()
		{
		}

		protected internal override void onUISuccess()
		{
			base.onUISuccess();
			// The flag is static, so it is shared by every navigation operation, including
			// subclasses.
			if (BaseNavigateOperation._firstNavigation)
			{
				BaseNavigateOperation._firstNavigation = false;
				this.onFirstNavigationSuccess();
			}
		}
	}
}
