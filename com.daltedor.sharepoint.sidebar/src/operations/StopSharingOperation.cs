/*
 * Stops sharing the selected items in three steps: the user confirms, each item is then passed to
 * a per-item handler that either skips it or stops sharing it, and a balloon tip finally reports
 * the outcome. The balloon text is picked by looking up the status of the last handler run in a
 * lazily built table. That table maps each run-status ordinal to one case number of a message
 * switch.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public class StopSharingOperation : SharingOperationBase
	{
		public StopSharingOperation(string name, SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem[] items, bool syncUI)
			: base(name, sidebar, items, syncUI)
		{
		}

		/// <summary>
		/// Ordinal-to-case table that stays null until getRunStatusMap first builds it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static)]
		private static int[] runStatusMap;

		[LineNumberTable(new byte[]
		{
			159,
			128,
			98,
			127,
			23,
			111,
			111,
			111,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getBalloonMsg()
		{
			// Looks up the case number by the ordinal of the last handler status, computed from
			// the item count; for example SomeItems maps to 4 and selects the some-items text.
			switch (getRunStatusMap()[getLastHandlerStatus(_items.Length).ordinal()])
			{
				case 1:
					return IResourceProvider.ISharingProvider.Resources.StopSharing_RunSingleItemSuccess.getString(this);
				case 5:
					return IResourceProvider.ISharingProvider.Resources.StopSharing_RunAllItems.getString(this);
				case 3:
					return IResourceProvider.ISharingProvider.Resources.StopSharing_RunNoItems.getString(this);
				case 4:
					return IResourceProvider.ISharingProvider.Resources.StopSharing_RunSomeItems.getString(this);
			}
			// A status whose table entry is still 0 matches no case, so the balloon message is
			// null.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		[Modifiers(Modifiers.Static)]
		internal static int[] getRunStatusMap()
		{
			int[] result;
			// The table is built on the first call and reused on every later call.
			if ((result = runStatusMap) == null)
			{
				// The array is sized by the enum's value count, so every ordinal is a valid index;
				// values not assigned below stay 0.
				int[] array = new int[SidebarItemsOperation.ItemsRunStatus.values().Length];
				array[SidebarItemsOperation.ItemsRunStatus.NoItems.ordinal()] = 5;
				array[SidebarItemsOperation.ItemsRunStatus.SingleItemError.ordinal()] = 5;
				array[SidebarItemsOperation.ItemsRunStatus.AllItems.ordinal()] = 3;
				array[SidebarItemsOperation.ItemsRunStatus.SingleItemSuccess.ordinal()] = 3;
				array[SidebarItemsOperation.ItemsRunStatus.SomeItems.ordinal()] = 4;
				result = runStatusMap = array;
			}
			return result;
		}

		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			98,
			120,
			119,
			44
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool onUIStart()
		{
			// The confirmation text is built from the selected items.
			string stopSharingConfirmMessage = _resourceProvider.getSharingProvider().getStopSharingConfirmMessage(_items);
			// The question box must answer Yes before the base start runs; any other answer cancels
			// the operation before run is ever reached.
			return org.eclipse.swt.SWT.YES == JUIUtil.openQuestionMessageBox(getName(), stopSharingConfirmMessage, getDialogsShell()) && base.onUIStart();
		}

		[LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			103,
			106,
			63,
			8,
			231,
			74
		})]
		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void run()
		{
			// Base run work happens first; then every item goes to the handler, which takes the
			// title, the continue question and the failure format it needs when an item fails.
			base.run();
			applyForAll(_items, new StopSharingItemHandler(this, this, IResourceProvider.ISharingProvider.Resources.StopSharing_RunTitle.getString(this), IResourceProvider.ISharingProvider.Resources.StopSharing_RunContinue.getString(this), IResourceProvider.ISharingProvider.Resources.StopSharing_RunFailed.getString(this)));
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			103,
			117
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onUIFinally()
		{
			base.onUIFinally();
			// Because this runs in the finally step, the balloon appears after success and after
			// failure alike, and its text reflects the last handler status.
			showRunBalloonTip(getName(), getBalloonMsg());
		}

		/// <summary>
		/// Per-item handler whose base adapter prompts on errors and offers more details; this
		/// class adds only the stop-sharing step.
		/// </summary>
		internal class StopSharingItemHandler : SidebarItemsOperation.OnErrorMoreDetailsAdapter
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal StopSharingOperation _operation;

			[LineNumberTable(new byte[]
			{
				159,
				142,
				98,
				232,
				100
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal StopSharingItemHandler(StopSharingOperation sso, SidebarItemsOperation sio, string title, string question, string errorFormat) : base(sio, title, question, errorFormat)
			{
				_operation = sso;
			}

			[Throws(new string[]
			{
				"java.lang.Throwable"
			})]
			[LineNumberTable(new byte[]
			{
				159,
				132,
				130,
				116,
				113,
				126
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal virtual void run(ViewItem item)
			{
				// An item that is not shared does not reach stopSharing; it throws
				// ChangeApplyState carrying Skip, so the apply loop gets a skip request rather
				// than an error.
				if (!_operation.getSharingProvider().isSharedItem(item))
				{
					ApplyForAll.OnErrorBehaviour onErrorBehaviour = ApplyForAll.OnErrorBehaviour.Skip;
					java.lang.Throwable.__n350b49d78442d68bfb57f494();
					throw new ApplyForAll.ChangeApplyState(onErrorBehaviour);
				}
				// The content node must be a Document; any other node type makes the cast throw.
				_operation._fileShareManager.stopSharing((Document)item.getContentNode());
			}

			[Throws(new string[]
			{
				"java.lang.Throwable"
			})]
			[Modifiers(Modifiers.Protected | Modifiers.Volatile | Modifiers.Synthetic)]
			[LineNumberTable(1)]
			protected internal override void run(object obj)
			{
				// Untyped entry point that casts to ViewItem; an argument of another type throws
				// InvalidCastException.
				run((ViewItem)obj);
			}
		}
	}
}
