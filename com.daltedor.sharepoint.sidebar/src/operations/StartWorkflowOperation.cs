/*
 * Starts a workflow through a view model during the operation's run, then refreshes a sidebar tab
 * on success or shows an error box on failure, using the sidebar's dialog shell as parent.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.dialogs.viewmodels;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public class StartWorkflowOperation : SidebarOperation
	{
		private K2StartWorkflowViewModel _model;

		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			114,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StartWorkflowOperation(SideBarViewPart sidebar, K2StartWorkflowViewModel model) : base(SideBarMessages.K2StartWorkflowOperation, sidebar, 8, true, true)
		{
			// The model is only stored here; it is used later when run calls its startWorkflow.
			_model = model;
		}

		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			103,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void run()
		{
			// Base run work comes before the workflow is started, so an exception from either one
			// ends the run.
			base.run();
			_model.startWorkflow();
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			98,
			103,
			115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onUISuccess()
		{
			base.onUISuccess();
			// The tab is refreshed only on the success path; on failure onUIError shows a message
			// instead and the tab is left as it was.
			_sidebar.getK2Tab().refresh();
		}

		[LineNumberTable(new byte[]
		{
			159,
			133,
			162,
			126
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onUIError(System.Exception e)
		{
			// Shows the exception's own message, not its cause's, under the start-workflow failed
			// title.
			JUIUtil.openErrorMessageBox(SideBarMessages.K2StartWorkflowFailedTitle, Throwable.instancehelper_getMessage(e), _sidebar.getDialogsShell());
		}
	}
}
