/*
 * Lets only one dialog per manager be in progress at a time, using the volatile
 * _isProcessingDialog flag as a slot. execute claims the slot: a UI-thread caller gets null if it
 * is taken, and other threads poll in waitForDialogClose until it frees. runDialog then runs an
 * OpenDialogJob on the UI thread, which gets the dialog from the subclass's createDialog and
 * creates it. msgWait pumps UI events for up to openTimeout milliseconds before the dialog is
 * opened, so a dialog closed or a slot released during that pause is not shown. finalizeDialogRun
 * frees the slot afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using com.daltedor.common;
using com.daltedor.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using org.eclipse.core.runtime;
using org.eclipse.jface.dialogs;
using Dialog = org.eclipse.jface.dialogs.Dialog;
using org.eclipse.jface.window;
using org.eclipse.swt.widgets;
namespace com.daltedor.common
{
	[Signature("<T:Lcom/daltedor/common/SingletonDialogManager$DialogEx;>Ljava/lang/Object;")]
	public abstract class SingletonDialogManager : java.lang.Object
	{
		public abstract class DialogEx : Dialog
		{
			/// <summary>
			/// Set by close() so msgWait can detect a dialog closed before or during its pause.
			/// </summary>
			private bool _isClosed;
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(98)]
			public DialogEx(Shell shell) : base(shell)
			{
			}
			[LineNumberTable(99)]
			public virtual bool isClosed()
			{
				return _isClosed;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(100)]
			public override bool close()
			{
				_isClosed = true;
				return base.close();
			}
		}
		public const long DefaultTimeout = 5000L;
		private volatile bool _isProcessingDialog;
		[Signature("([Ljava/lang/Object;)TT;")]
		protected internal abstract SingletonDialogManager.DialogEx createDialog(params object[] objarr);
		[LineNumberTable(new byte[]
		{
			159, 133, 97, 67, 107,
			100, 111, 131
		})]
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal virtual bool checkIfOpen(bool setIsOpen, params object[] waitParams)
		{
			bool result;
			// The test and the claim happen under the instance lock, so two callers cannot both
			// take a free slot.
			if (!_isProcessingDialog)
			{
				if (setIsOpen)
				{
					_isProcessingDialog = true;
					Thread.MemoryBarrier();
				}
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
		[LineNumberTable(new byte[]
		{
			159, 131, 161, 67, 104,
			131, 131, 107, 99, 102,
			104, 227, 59
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool waitForDialogClose(bool setIsOpen, params object[] waitParams)
		{
			bool result;
			// On a UI thread this returns false at once without polling, because execute has
			// already claimed the slot for such callers through checkIfOpen.
			if (Display.getCurrent() != null)
			{
				result = false;
			}
			else
			{
                bool waited = false;
				while (true)
				{
					if (checkIfOpen(setIsOpen, waitParams))
					{
						break;
					}
					// Between attempts it runs pending sync jobs and sleeps 1 ms. The result is
					// true only if at least one attempt failed.
					Job.execPendingSyncJobs();
					JFileUtil.sleep(1L);
					waited = true;
				}
				result = waited;
			}
			return result;
		}

        [LineNumberTable(new byte[]
		{
			159, 138, 130, 104, 235, 
			71, 109, 143, 103, 135
        })]
        [Signature("(J[Ljava/lang/Object;)TT;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
        private SingletonDialogManager.DialogEx runDialog(long openTimeout, params object[] dlgParams)
		{
            // The one-element array lets the job hand back the dialog it creates.
            var dlgs = new SingletonDialogManager.DialogEx[1];
			SecondJob job = new OpenDialogJob(this, dlgs, dlgParams, openTimeout);
			// On the default display's thread the job runs inline. From any other thread it is
			// queued for the UI, and waitForSyncComplete is called before the result is read.
			if (Display.getCurrent() == Display.getDefault())
			{
				job.run(new NullProgressMonitor());
			}
			else
			{
				job.asyncUIExec();
				job.waitForSyncComplete();
			}
			return dlgs[0];
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159,
			120,
			162,
			111
		})]
		public virtual void finalizeDialogRun()
		{
			_isProcessingDialog = false;
			Thread.MemoryBarrier();
		}
		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 130, 105, 99,
			101, 109, 104, 227, 61,
			255, 0, 70, 230, 57,
			241, 73, 107, 104
		})]
		private bool msgWait(SingletonDialogManager.DialogEx dlg, long millis)
		{
			// With millis 5000, the outer loop runs for about five seconds and yields between
			// rounds, unless the slot is released or the dialog closes first. With millis 0 it
			// does not run at all.
			for (long deadline = java.lang.System.currentTimeMillis() + millis; _isProcessingDialog && !dlg.isClosed() && java.lang.System.currentTimeMillis() < deadline; java.lang.Thread.@yield())
			{
				// Dispatches at most 1000 queued UI events per round; an empty queue ends the
				// round after a 1 ms sleep.
				for (int i = 0; i < 1000; i++)
				{
					if (!_isProcessingDialog || dlg.isClosed())
					{
						break;
					}
					if (!Display.getCurrent().readAndDispatch())
					{
						JFileUtil.sleep(1L);
						break;
					}
				}
			}
			// If finalizeDialogRun cleared the slot during the pause, the dialog is closed here,
			// so the result is false and the dialog is not opened.
			if (!_isProcessingDialog)
			{
				dlg.close();
			}
			return !dlg.isClosed();
		}
		[LineNumberTable(10)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SingletonDialogManager()
		{
		}
		[Signature("(J[Ljava/lang/Object;[Ljava/lang/Object;)TT;")]
		[LineNumberTable(new byte[]
		{
			159, 122, 98, 106, 175,
			103, 36, 227, 61
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SingletonDialogManager.DialogEx execute(long openTimeout, object[] waitParams, params object[] dlgParams)
		{
			SingletonDialogManager.DialogEx result;
			if (Display.getCurrent() != null && !checkIfOpen(true, waitParams))
			{
				return null;
			}
            try
            {
                // The finally releases the slot even when waiting, creating or opening throws; a
                // UI-thread caller claims the slot above, or gets null while it is taken.
                waitForDialogClose(true, waitParams);
                result = runDialog(openTimeout, dlgParams);
            }
            finally
            {
                finalizeDialogRun();
            }

            return result;
		}
		[SpecialName]
		[EnclosingMethod(null, "runDialog", "(J[Ljava.lang.Object;)Lcom.daltedor.common.SingletonDialogManager$DialogEx;")]
		internal class OpenDialogJob : SecondJob
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SingletonDialogManager _manager;
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private SingletonDialogManager.DialogEx[] _dialogs;
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private object[] _dlgParams;
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private long _openTimeout;
			[LineNumberTable(new byte[]
			{
				159, 142, 98, 254, 82
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal OpenDialogJob(SingletonDialogManager manager, SingletonDialogManager.DialogEx[] dialogs, object[] dlgParams, long openTimeout)
			{
				this._manager = manager;
				this._dialogs = dialogs;
				this._dlgParams = dlgParams;
				this._openTimeout = openTimeout;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 137, 98, 122, 110,
				124, 111
			})]
			protected internal override void run()
			{
				_dialogs[0] = _manager.createDialog(_dlgParams);
				// create() builds the dialog before the pause, and open() runs only if msgWait
				// reports the dialog still unclosed.
				_dialogs[0].create();
				if (_manager.msgWait(_dialogs[0], _openTimeout))
				{
					((Window)_dialogs[0]).open();
				}
			}
		}
	}
}
