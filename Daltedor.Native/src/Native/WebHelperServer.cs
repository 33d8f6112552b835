/*
 * Runs a background thread with its own message loop around a hidden Control, so actions can be
 * queued to it with BeginInvoke. The thread starts on the first BeginInvoke, and Exit queues an
 * action that ends the loop, after which the control is disposed.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using com.daltedor.utils;
using log4net;
using com.daltedor.utils.ui;

namespace Daltedor.Native {
	public class WebHelperServer {
		private static readonly ILog Log = LogManager.GetLogger(typeof(WebHelperServer));

		private Control _control = null;
		private Thread _thread = null;
		private EventWaitHandle _evt;

		private bool _running = false;

		public WebHelperServer(IntPtr dpiAwarenessContext) {
			_running = false;

			_control = null;
			_evt = new EventWaitHandle(false, EventResetMode.ManualReset);
			_thread = Localize.CreateThread("Web helper server thread", delegate() {
				ThemeUtils.Init();
				Log.Info("Starting");
				_running = true;
                DPIUtils.setThreadDpiAwarenessContext(dpiAwarenessContext);
				_control = new Control();
				_control.CreateControl();
				_evt.Set();
				while (_running)
					Win32Utils.DoEventssAndYield();
				_control.Dispose();
				_control = null;
				ThemeUtils.Finit();
				Log.Info("Exiting");
			});
		}

		private bool startThread() {
			lock (_evt) {
				// Only an unstarted thread is started, and the wait lasts until the control has
				// been created; an exited thread is not restarted, so BeginInvoke then logs an
				// error.
				if ((_thread.ThreadState & ThreadState.Unstarted) != 0) {
					_evt.Reset();
					_thread.Start();
					_evt.WaitOne();
				}
			}
			return _thread.IsAlive;
		}

		public void BeginInvoke(MethodInvoker action) {
			Log.Debug("Invoking action inside the event loop");
			if (!startThread()) {
				Log.Error("Failed to start WebHelperServer thread.");
				return;
			}
			_control.BeginInvoke(action);
		}

		public void Exit() {
			if (_thread.IsAlive && _running) {
				BeginInvoke(() => _running = false);
			}
		}
	}
}
