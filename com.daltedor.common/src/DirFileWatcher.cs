/*
 * Runs a background thread that watches one directory for changes and reports each change to
 * registered listeners. The constructor opens the directory handle. run then loops, reading
 * batches of changes through Win32APIWrapper and handing each batch to a RunListenersJob, so
 * listeners are called off the watcher thread. Listeners live in an array that add and remove
 * replace wholesale under the object's monitor, and runListeners takes a snapshot under the same
 * monitor before calling out.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common.win32;
using org.eclipse.swt.@internal;
using java.lang;
using java.util.logging;

namespace com.daltedor.common {

    public partial class DirFileWatcher : Thread {

        public interface Listener {
            void onChange(string str,int i);
        }

        private static Logger Log;

        private LONG _dirHandle;

        private string _dirName;

        private int _changesMask;

        public DirFileWatcher(string dirName,int changesMask)
            : base(JTextUtil.format("Directory File Watcher for {0}", new object[] { dirName })){
                _listeners = (new DirFileWatcher.Listener[0]);
                _dirName = dirName;
                _changesMask = changesMask;
                // The handle is opened once here and is used by every ReadDirectoryChanges call in
                // run.
                _dirHandle = new LONG(Win32APIWrapper.OpenDirectory(_dirName));
        }

        private DirFileWatcher.Listener[] _listeners;

        private void runListeners(string[] changes){
            string[] changesa=(changes);
            DirFileWatcher.Listener[] _listenersa;
            // This uses the same monitor as the synchronized add and remove methods, which swap in
            // a new array instead of editing this one, so the snapshot cannot change during the
            // loop.
            lock (this){
                _listenersa = (this._listeners);
            }
            // Changes come in pairs: an even slot holds the change code as decimal text and the
            // next slot holds the name. For example, ["3", "a.txt"] calls onChange("a.txt", 3).
            for (int i=(0); i < changesa.Length; i+=(2)){
                DirFileWatcher.Listener[] listenerarr=(_listenersa);
                int length=(listenerarr.Length);
                for (int j = (0); j < length; j++){
                    DirFileWatcher.Listener listener=(listenerarr[j]);
                    try{
                        listener.onChange(changesa[i + 1],java.lang.Integer.parseInt(changesa[i]));
                    }catch (System.Exception exception){
                        Log.log(java.util.logging.Level.SEVERE, "File watcher onChange failed.", exception);
                    }
                }
            }
        }

        internal partial class RunListenersJob : SecondJob {

            internal DirFileWatcher _watcher;

            private string[] _changes;

            internal RunListenersJob(DirFileWatcher watcher, bool noThrow, string[] changes) : base(noThrow){
                this._watcher = watcher;
                this._changes = changes;
            }

            protected internal override void run(){
                this._watcher.runListeners(this._changes);
            }
        }

        private void asyncRunListeners(string[] changes){
            new RunListenersJob(this, true, changes).schedule();
        }

        private int getListenerIndex(DirFileWatcher.Listener listener){
            for (int i=0; i < this._listeners.Length; i++){
                // Listeners match by reference, not by equals.
                if ((object)(this._listeners[i])==(object)listener)
                    return i;
            }
            return -1;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void removeListener(DirFileWatcher.Listener listener){
            int listenerIndex=(this.getListenerIndex(listener));
            if (listenerIndex==-1) return;
            // For example, removing B from [A, B, C]: the first copy keeps A, the second moves C
            // to index 1, and the result is [A, C].
            DirFileWatcher.Listener[] listenerarr=(new DirFileWatcher.Listener[_listeners.Length - (1)]);
            java.lang.System.arraycopy(this._listeners, 0, listenerarr, 0, listenerIndex);
            java.lang.System.arraycopy(this._listeners, listenerIndex + 1, listenerarr, listenerIndex, _listeners.Length - listenerIndex - 1);
            this._listeners=(listenerarr);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void addListener(DirFileWatcher.Listener listener){
            // Duplicates are ignored, so a listener is called once per change.
            if (getListenerIndex(listener) != -1)
                return;
            DirFileWatcher.Listener[] listenerarr=(new DirFileWatcher.Listener[_listeners.Length + (1)]);
            java.lang.System.arraycopy(this._listeners, 0, listenerarr, 0, _listeners.Length);
            listenerarr[_listeners.Length]=(listener);
            this._listeners=(listenerarr);
        }

        public override void run(){
            while (true) {
                string[] changes;
                // A null result means the read failed. The thread then logs the last Win32 error,
                // waits 100 ms and retries, and an interrupt during the wait is swallowed.
                if (!((changes = Win32APIWrapper.ReadDirectoryChanges(_dirHandle.value, _changesMask)) != null)) {
                    DirFileWatcher.Log.log(Level.FINE,"ReadDirectoryChanges failed: {0}",java.lang.Integer.valueOf(org.eclipse.swt.@internal.win32.OS.GetLastError()));
                    try {
                        Thread.sleep(100L);
                    } catch (java.lang.InterruptedException) {
                    }
                    continue;
                }
                asyncRunListeners(changes);
            }
        }

        static DirFileWatcher(){
            Log = Logger.getLogger(ikvm.@internal.ClassLiteral<DirFileWatcher>.Value.getName());
        }
    }
}
