/*
 * Scheduled by ShareDialogBase when the view model needs initialization. It runs the view model's
 * init and then postInit with the job's monitor, and hands each step back to the dialog through
 * JUIUtil.syncExec. After init it enables the controls and builds the area for the model's share
 * option. After postInit it calls the dialog's onAfterPostInit hook. If either phase throws, the
 * error goes to the dialog's handler with extra details, and the dialog closes with return code 1.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal partial class InitializationJob : com.daltedor.common.SecondJob
	{
		internal ShareDialogBase owner;

		internal static ShareDialogBase getDialog(InitializationJob job)
		{
			return job.owner;
		}

		protected internal override void run()
		{
			try
			{
				((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).init(getMonitor());
				// Passing true makes switchSharingOption lay out the composite and pack the shell
				// after it builds the area.
				com.daltedor.common.JUIUtil.syncExec(new EnableUIRunnable(this));
				((ShareDialogBaseViewModel)ShareDialogBase.accessViewModel(owner)).postInit(getMonitor());
				com.daltedor.common.JUIUtil.syncExec(new PostInitRunnable(this));
			}
			catch (global::System.Exception e)
			{
				// The details text falls back on the generic request-error message.
				string moreDetails = com.daltedor.common.JTextUtil.getMoreDetails(e, SideBarMessages.ErrorDuringRequestMessage);
				ShareDialogBase.accessHandleError(owner, e, moreDetails);
				com.daltedor.common.JUIUtil.syncExec(new InitFailedRunnable(this));
			}
		}

		internal class EnableUIRunnable : java.lang.Object, java.lang.Runnable
		{
			internal InitializationJob job;

			internal EnableUIRunnable(InitializationJob job)
			{
				this.job = job;
			}

			public virtual void run()
			{
				ShareDialogBase.accessEnableUIAndSwitchSharingOption(InitializationJob.getDialog(job), true);
			}
		}

		internal class PostInitRunnable : java.lang.Object, java.lang.Runnable
		{
			internal InitializationJob job;

			internal PostInitRunnable(InitializationJob job)
			{
				this.job = job;
			}

			public virtual void run()
			{
				InitializationJob.getDialog(job).onAfterPostInit();
			}
		}

		internal class InitFailedRunnable : java.lang.Object, java.lang.Runnable
		{
			internal InitializationJob job;

			internal InitFailedRunnable(InitializationJob job)
			{
				this.job = job;
			}

			public virtual void run()
			{
				ShareDialogBase.accessSetReturnCode(InitializationJob.getDialog(job), 1);
				InitializationJob.getDialog(job).close();
			}
		}
	}
}
