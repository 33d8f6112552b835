// Stand-in for org.eclipse.swt.widgets.Display (the UI thread's event loop: runs asyncExec/syncExec/timerExec
// runnables from its queue in readAndDispatch, with the thread's Windows Forms messages, as SWT's loop on Windows dispatches
// every message of the thread; tracks shells, focus and display-wide filters/listeners). An STA thread
// waiting in syncExec takes the messages other threads send to its windows (the Windows stand-in's PeekMessage).
using System.Collections.Generic;
using System.Threading;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Display : Device
    {
        private static readonly object displaysLock = new object();
        private static readonly List<Display> displays = new List<Display>();
        private static Display Default;
        private static string appName;

        public org.eclipse.swt.@internal.win32.MSG msg = new org.eclipse.swt.@internal.win32.MSG();

        private readonly java.lang.Thread thread;
        private readonly object queueLock = new object();
        private readonly LinkedList<java.lang.Runnable> asyncQueue = new LinkedList<java.lang.Runnable>();
        private readonly List<KeyValuePair<long, java.lang.Runnable>> timers = new List<KeyValuePair<long, java.lang.Runnable>>();
        private readonly AutoResetEvent wakeEvent = new AutoResetEvent(false);
        private readonly List<Shell> shells = new List<Shell>();
        private readonly Dictionary<long, Widget> widgets = new Dictionary<long, Widget>();
        private readonly Dictionary<int, List<Listener>> eventTable = new Dictionary<int, List<Listener>>();
        private readonly Dictionary<int, List<Listener>> filterTable = new Dictionary<int, List<Listener>>();
        private readonly List<java.lang.Runnable> disposeList = new List<java.lang.Runnable>();
        private readonly Dictionary<int, Cursor> cursors = new Dictionary<int, Cursor>();
        private readonly Dictionary<int, Image> systemImages = new Dictionary<int, Image>();
        private readonly Dictionary<string, object> keyedData = new Dictionary<string, object>();
        private Tray tray;
        private Point cursorLocation = new Point(0, 0);
        internal Control focusControl;
        internal Shell activeShell;

        public Display() : this(null) { }

        public Display(DeviceData data) : base(data)
        {
            thread = java.lang.Thread.currentThread();
            lock (displaysLock)
            {
                foreach (var d in displays)
                    if (d.thread == thread && !d.isDisposed()) throw new SWTError(SWT.ERROR_NOT_IMPLEMENTED, "Not implemented [multiple displays]");
                displays.Add(this);
                if (Default == null) Default = this;
            }
        }

        protected internal virtual void checkSubclass() { }

        public static Display getCurrent() => findDisplay(java.lang.Thread.currentThread());

        public static Display getDefault()
        {
            lock (displaysLock)
            {
                if (Default == null || Default.isDisposed()) Default = null;
            }
            return Default ?? new Display();
        }

        internal static Display existingDefault()
        {
            lock (displaysLock) return Default != null && !Default.isDisposed() ? Default : null;
        }

        public static Display findDisplay(java.lang.Thread thread)
        {
            lock (displaysLock)
            {
                foreach (var d in displays)
                    if (d.thread == thread) return d;
            }
            return null;
        }

        public static void setAppName(string name) { appName = name; }
        public static string getAppName() => appName;

        public virtual java.lang.Thread getThread()
        {
            if (isDisposed()) SWT.error(SWT.ERROR_DEVICE_DISPOSED);
            return thread;
        }

        internal bool isValidThread() => thread == java.lang.Thread.currentThread();

        // ---- runnables ----
        public virtual void asyncExec(java.lang.Runnable runnable)
        {
            lock (queueLock)
            {
                if (isDisposed()) SWT.error(SWT.ERROR_DEVICE_DISPOSED);
                if (runnable != null) asyncQueue.AddLast(runnable);
            }
            wake();
        }

        /// <summary>Runs the runnable on the UI thread and waits for it; on the UI thread itself it runs at once. An STA
        /// thread (Outlook's) takes the messages other threads send to its windows while it waits, as the runtime's
        /// waits on an STA thread do on Windows.</summary>
        public virtual void syncExec(java.lang.Runnable runnable)
        {
            if (isDisposed()) SWT.error(SWT.ERROR_DEVICE_DISPOSED);
            if (isValidThread())
            {
                runnable?.run();
                return;
            }
            var job = new SyncRunnable(runnable);
            byte[] msg = Thread.CurrentThread.GetApartmentState() == ApartmentState.STA ? new byte[48] : null;
            asyncExec(job);
            while (!job.done)
            {
                lock (job) if (!job.done) System.Threading.Monitor.Wait(job, msg != null ? 10 : 100);
                if (msg != null) PeekMessageW(msg, System.IntPtr.Zero, 0, 0, PM_QS_SENDMESSAGE);
                if (!job.done && isDisposed()) SWT.error(SWT.ERROR_DEVICE_DISPOSED);
            }
            if (job.error != null) SWT.error(SWT.ERROR_FAILED_EXEC, job.error);
        }

        private const int PM_QS_SENDMESSAGE = 0x400000;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool PeekMessageW(byte[] msg, System.IntPtr hwnd, int min, int max, int remove);

        private sealed class SyncRunnable : java.lang.Object, java.lang.Runnable
        {
            private readonly java.lang.Runnable runnable;
            internal volatile bool done;
            internal System.Exception error;

            internal SyncRunnable(java.lang.Runnable runnable) { this.runnable = runnable; }

            public void run()
            {
                try { runnable?.run(); }
                catch (System.Exception e) { error = e; }
                finally
                {
                    lock (this) { done = true; System.Threading.Monitor.PulseAll(this); }
                }
            }
        }

        /// <summary>Schedules (or, with a negative delay, cancels) the runnable to run on the UI thread after the delay.</summary>
        public virtual void timerExec(int milliseconds, java.lang.Runnable runnable)
        {
            checkDevice();
            if (runnable == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            lock (queueLock)
            {
                timers.RemoveAll(t => t.Value == runnable);
                if (milliseconds >= 0) timers.Add(new KeyValuePair<long, java.lang.Runnable>(now() + milliseconds, runnable));
            }
            wake();
        }

        private static long now() => System.Diagnostics.Stopwatch.GetTimestamp() * 1000 / System.Diagnostics.Stopwatch.Frequency;

        /// <summary>Dispatches the thread's Windows Forms messages (while a form is open: Windows Forms needs an X display),
        /// runs the timers that are due and the next queued runnable; false when there was no runnable to run.</summary>
        public virtual bool readAndDispatch()
        {
            checkDevice();
            if (System.Windows.Forms.Application.OpenForms.Count > 0) System.Windows.Forms.Application.DoEvents();
            var due = new List<java.lang.Runnable>();
            java.lang.Runnable next = null;
            lock (queueLock)
            {
                long t = now();
                foreach (var timer in timers.ToArray())
                    if (timer.Key <= t) { due.Add(timer.Value); timers.Remove(timer); }
            }
            // (the queued runnable is taken once the timers have run: a timer that throws leaves it queued)
            foreach (var r in due) run(r);
            lock (queueLock)
            {
                if (asyncQueue.Count > 0)
                {
                    next = asyncQueue.First.Value;
                    asyncQueue.RemoveFirst();
                }
            }
            if (next != null) run(next);
            return due.Count > 0 || next != null;
        }

        private void run(java.lang.Runnable r)
        {
            try { r.run(); }
            catch (SWTException) { throw; }
            catch (SWTError) { throw; }
            catch (System.Exception e) { SWT.error(SWT.ERROR_FAILED_EXEC, e); }
        }

        /// <summary>Blocks the UI thread until a runnable is queued, a timer is due or wake is called, at most 50 ms: a
        /// Windows Forms message for the thread sets no wake, the next readAndDispatch takes it.</summary>
        public virtual bool sleep()
        {
            checkDevice();
            int wait;
            lock (queueLock)
            {
                if (asyncQueue.Count > 0) return true;
                wait = -1;
                foreach (var t in timers)
                {
                    long left = System.Math.Max(0, t.Key - now());
                    if (wait < 0 || left < wait) wait = (int)System.Math.Min(left, int.MaxValue);
                }
            }
            wakeEvent.WaitOne(wait < 0 || wait > 50 ? 50 : wait);
            return true;
        }

        public virtual void wake()
        {
            if (isDisposed()) SWT.error(SWT.ERROR_DEVICE_DISPOSED);
            wakeEvent.Set();
        }

        public virtual void disposeExec(java.lang.Runnable runnable)
        {
            checkDevice();
            disposeList.Add(runnable);
        }

        // ---- display events ----
        public virtual void addListener(int eventType, Listener listener)
        {
            checkDevice();
            if (listener == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            add(eventTable, eventType, listener);
        }

        public virtual void addFilter(int eventType, Listener listener)
        {
            checkDevice();
            if (listener == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            add(filterTable, eventType, listener);
        }

        public virtual void removeFilter(int eventType, Listener listener)
        {
            checkDevice();
            if (filterTable.TryGetValue(eventType, out var l)) l.Remove(listener);
        }

        private static void add(Dictionary<int, List<Listener>> table, int type, Listener listener)
        {
            if (!table.TryGetValue(type, out var list)) table[type] = list = new List<Listener>();
            list.Add(listener);
        }

        internal void filterEvent(Event @event)
        {
            if (filterTable.TryGetValue(@event.type, out var list))
                foreach (var l in list.ToArray()) l.handleEvent(@event);
        }

        private Event sendEvent(int type, Event @event)
        {
            @event.type = type;
            @event.display = this;
            if (@event.time == 0) @event.time = System.Environment.TickCount;
            filterEvent(@event);
            if (eventTable.TryGetValue(type, out var list))
                foreach (var l in list.ToArray()) l.handleEvent(@event);
            return @event;
        }

        // ---- shells, focus, widgets ----
        internal void addShell(Shell shell) { lock (shells) shells.Add(shell); }
        internal void removeShell(Shell shell) { lock (shells) shells.Remove(shell); }

        public virtual Shell[] getShells()
        {
            checkDevice();
            lock (shells) return shells.FindAll(s => !s.isDisposed()).ToArray();
        }

        public virtual Shell getActiveShell()
        {
            checkDevice();
            return activeShell != null && !activeShell.isDisposed() ? activeShell : null;
        }

        internal void setActiveShell(Shell shell)
        {
            if (activeShell == shell) return;
            var old = activeShell;
            activeShell = shell;
            if (old != null && !old.isDisposed()) old.sendEvent(SWT.Deactivate);
            if (shell != null && !shell.isDisposed()) shell.sendEvent(SWT.Activate);
        }

        public virtual Control getFocusControl()
        {
            checkDevice();
            return focusControl != null && !focusControl.isDisposed() ? focusControl : null;
        }

        internal void setFocusControl(Control control)
        {
            if (focusControl == control) return;
            var old = focusControl;
            focusControl = control;
            if (old != null && !old.isDisposed()) old.sendEvent(SWT.FocusOut);
            if (control != null && !control.isDisposed() && focusControl == control) control.sendEvent(SWT.FocusIn);
        }

        internal void addWidget(long handle, Widget widget) { lock (widgets) widgets[handle] = widget; }
        internal void removeWidget(long handle) { lock (widgets) widgets.Remove(handle); }

        public virtual Widget findWidget(long handle)
        {
            checkDevice();
            lock (widgets) return widgets.TryGetValue(handle, out var w) ? w : null;
        }

        /// <summary>The item of the widget with the given id (a TreeItem's handle).</summary>
        public virtual Widget findWidget(Widget widget, long id)
        {
            checkDevice();
            if (widget is Tree tree)
            {
                var pending = new List<TreeItem>(tree.items);
                for (int i = 0; i < pending.Count; i++)
                {
                    if (pending[i].handle == id) return pending[i];
                    pending.AddRange(pending[i].items);
                }
            }
            return null;
        }

        public virtual Control getCursorControl() { checkDevice(); return null; }

        public virtual Point getCursorLocation() { checkDevice(); return new Point(cursorLocation.x, cursorLocation.y); }

        public virtual Point map(Control from, Control to, int x, int y)
        {
            checkDevice();
            var p = from != null ? from.toDisplay(x, y) : new Point(x, y);
            return to != null ? to.toControl(p) : p;
        }

        public virtual Point map(Control from, Control to, Point point)
        {
            if (point == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return map(from, to, point.x, point.y);
        }

        public virtual Rectangle map(Control from, Control to, int x, int y, int width, int height)
        {
            var p = map(from, to, x, y);
            return new Rectangle(p.x, p.y, width, height);
        }

        public virtual Rectangle map(Control from, Control to, Rectangle rectangle)
        {
            if (rectangle == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return map(from, to, rectangle.x, rectangle.y, rectangle.width, rectangle.height);
        }

        // ---- resources and settings ----
        public virtual Cursor getSystemCursor(int id)
        {
            checkDevice();
            if (id < SWT.CURSOR_ARROW || id > SWT.CURSOR_HAND) return null;
            if (!cursors.TryGetValue(id, out var c)) cursors[id] = c = new Cursor(this, id);
            return c;
        }

        public virtual Image getSystemImage(int id)
        {
            checkDevice();
            if (id != SWT.ICON_ERROR && id != SWT.ICON_INFORMATION && id != SWT.ICON_QUESTION && id != SWT.ICON_WARNING && id != SWT.ICON_WORKING)
                return null;
            if (!systemImages.TryGetValue(id, out var i)) systemImages[id] = i = new Image(this, 32, 32);
            return i;
        }

        public virtual Monitor[] getMonitors() { checkDevice(); return new[] { getPrimaryMonitor() }; }

        public virtual Monitor getPrimaryMonitor()
        {
            checkDevice();
            return new Monitor(getBounds(), getClientArea());
        }

        public override Rectangle getClientArea() { checkDevice(); var b = getBounds(); return new Rectangle(b.x, b.y, b.width, b.height - 40); }

        public virtual Tray getSystemTray()
        {
            checkDevice();
            return tray ?? (tray = new Tray(this, SWT.NONE));
        }

        public virtual bool getHighContrast() { checkDevice(); return false; }
        public virtual void beep() { checkDevice(); }

        public virtual object getData(string key)
        {
            checkDevice();
            if (key == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return keyedData.TryGetValue(key, out var v) ? v : null;
        }

        public virtual void setData(string key, object value)
        {
            checkDevice();
            if (key == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (value == null) keyedData.Remove(key); else keyedData[key] = value;
        }

        protected override void release()
        {
            sendEvent(SWT.Dispose, new Event());
            foreach (var s in getShells()) if (!s.isDisposed()) s.dispose();
            while (readAndDispatch()) { }
            foreach (var r in disposeList.ToArray()) r?.run();
            disposeList.Clear();
            tray?.dispose();
            lock (displaysLock)
            {
                displays.Remove(this);
                if (Default == this) Default = null;
            }
            base.release();
        }

        public override void dispose()
        {
            if (isDisposed()) return;
            base.dispose();
            wakeEvent.Set();
        }
    }
}
