/*
 * Base for sidebar background operations that binds each job to a sidebar view, lets the sidebar's
 * model approve the start, and can disable the sidebar's widgets and show its progress host while
 * the job runs. The constructors store the sidebar on the owner job under a shared property key
 * and default to leaving the UI enabled and showing progress. onStart approves, onUIStart disables
 * widgets and registers progress, run begins a one-unit task, and onUIFinally hides progress and
 * re-enables widgets. The flags _progressIsShown and _isUIDisabled make each undo step act only
 * after its setup ran.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public abstract partial class SidebarOperation : com.daltedor.common.UIOperationBase
	{
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static void ClassInit()
		{
		}

		static SidebarOperation()
		{
			SidebarOperation.Log = java.util.logging.Logger.getLogger(((java.lang.Class)typeof(SidebarOperation)).getName());
			// One key shared by every operation for the sidebar property set on its owner job.
			SidebarOperation.SidebarProperty = new org.eclipse.core.runtime.QualifiedName("com.daltedor.com.sharepoint.sidebar", "sidebarProperty");
		}

		public SidebarOperation(string name, com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, int opType) : this(name, sidebar, opType, false)
		{
		}

		public SidebarOperation(string name, com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, int opType, bool disableUI) : this(name, sidebar, opType, disableUI, true)
		{
		}

		public SidebarOperation(string name, com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, int opType, bool disableUI, bool withProgress) : base(name)
		{
			// Starts with the default handler; setDialogHandler can swap it before onStart passes
			// it to the model.
			this._dialogHandler = com.daltedor.sharepoint.sidebar.dialogs.DialogHandler.Default;
			base.getOwnerJob().setProperty(SidebarOperation.SidebarProperty, sidebar);
			this._sidebar = sidebar;
			this._operationType = opType;
			this._disableUI = disableUI;
			this._withProgress = withProgress;
		}

		public com.daltedor.sharepoint.sidebar.SideBarViewPart getSidebar()
		{
			return this._sidebar;
		}

		protected internal virtual object getOperationInfo()
		{
			return null;
		}

		protected internal virtual bool allowDisposedSidebar()
		{
			return false;
		}

		protected internal override bool onStart()
		{
			// Fails first if the sidebar is disposed, unless a subclass allows it. The model is
			// asked only when a sidebar exists and there is no previous operation, so a chained
			// follow-up skips the model's approval. base.onStart runs only after both checks pass.
			return (this._sidebar == null || !this._sidebar.isDisposed() || this.allowDisposedSidebar()) && (base.getPrevOperation() != null || this._sidebar == null || this._sidebar.getModel().onOperationStart(this._operationType, this.getOperationInfo(), this._dialogHandler)) && base.onStart();
		}

		protected internal void disableUI()
		{
			if (this._sidebar != null)
			{
				this._sidebar.enableUIWidgets(false, true, this);
			}
			// Set even when the sidebar is null so reEnableUI's bookkeeping stays paired with this
			// call.
			this._isUIDisabled = true;
		}

		protected internal override bool onUIStart()
		{
			if (this._disableUI)
			{
				this.disableUI();
			}
			if (this._withProgress && base.getMonitor() != null)
			{
				// run may call registerWithProgress again; _progressIsShown keeps the progress
				// host from being shown twice.
				this.registerWithProgress();
			}
			return true;
		}

		protected internal virtual void registerWithProgress()
		{
			org.eclipse.core.runtime.IProgressMonitor monitor = base.getMonitor();
			if (monitor == null)
			{
				return;
			}
			if (com.daltedor.common.JTextUtil.notEmpty(base.getName()))
			{
				monitor.setTaskName(base.getName());
			}
			com.daltedor.sharepoint.sidebar.extensions.JobProgressUI jobProgressUI = (this._sidebar == null) ? null : this._sidebar.getProgressUIHost();
			// A NullProgressMonitor reports nothing, so the progress host stays hidden for it.
			if (!com.daltedor.common.JUIUtil.isDisposedOrNull(jobProgressUI) && !this._progressIsShown && !(monitor is org.eclipse.core.runtime.NullProgressMonitor))
			{
				this._progressIsShown = true;
				jobProgressUI.showProgressUI();
			}
		}

		protected internal override void run()
		{
			if (base.getMonitor() != null)
			{
				// Opens a single-unit task with a blank name; registerWithProgress then sets the
				// operation's name as the task name when it is not empty.
				base.getMonitor().beginTask(" ", 1);
				if (this._withProgress)
				{
					this.registerWithProgress();
				}
			}
		}

		protected internal virtual void deregisterWithProgress()
		{
			com.daltedor.sharepoint.sidebar.extensions.JobProgressUI jobProgressUI = (this._sidebar == null) ? null : this._sidebar.getProgressUIHost();
			// Hides only what this operation showed, leaving another operation's progress display
			// alone.
			if (com.daltedor.common.JUIUtil.notDisposed(jobProgressUI) && this._progressIsShown)
			{
				jobProgressUI.hideProgressUI();
			}
			// Cleared regardless, so a later registration can show the progress host again.
			this._progressIsShown = false;
		}

		protected internal override void onUIFinally()
		{
			this.deregisterWithProgress();
			// Progress is hidden before the widgets are re-enabled, in the reverse order of setup.
			this.reEnableUI();
		}

		protected internal void reEnableUI()
		{
			if (this._isUIDisabled && this._sidebar != null)
			{
				this._sidebar.enableUIWidgets(true, true, this);
			}
			this._isUIDisabled = false;
		}

		protected internal virtual string getErrorMessage(Exception t)
		{
			return null;
		}

		public virtual void setDialogHandler(com.daltedor.sharepoint.sidebar.dialogs.IDialogHandler dlgHandler)
		{
			// Locks the instance, so a handler set from another thread is seen by
			// getDialogHandler.
			lock (this)
			{
				this._dialogHandler = dlgHandler;
			}
		}

		public virtual com.daltedor.sharepoint.sidebar.dialogs.IDialogHandler getDialogHandler()
		{
			com.daltedor.sharepoint.sidebar.dialogs.IDialogHandler result;
			lock (this)
			{
				result = this._dialogHandler;
			}
			return result;
		}

		protected internal virtual void usageLogActivity(com.daltedor.configurations.UsageInfo message, string documentName, string searchTerm)
		{
			if (this._sidebar != null)
			{
				this._sidebar.usageLogActivity(message, documentName, searchTerm);
			}
		}

		protected internal virtual string getDocumentsDialogTitle()
		{
			// Needs a non-null sidebar, unlike getDialogsShell, which returns null when there is
			// none.
			return this._sidebar.getDocumentsDialogTitle();
		}

		protected internal virtual org.eclipse.swt.widgets.Shell getDialogsShell()
		{
			return (this._sidebar == null) ? null : this._sidebar.getDialogsShell();
		}

		protected internal com.daltedor.sharepoint.sidebar.SideBarViewPart _sidebar
		{
			get;
			private set;
		}

		protected internal int _operationType
		{
			get;
			private set;
		}

		public static org.eclipse.core.runtime.QualifiedName SidebarProperty;

		private com.daltedor.sharepoint.sidebar.dialogs.IDialogHandler _dialogHandler;

		protected internal bool _withProgress;

		protected internal bool _disableUI;

		private bool _progressIsShown;

		private bool _isUIDisabled;

		private static java.util.logging.Logger Log;
	}
}
