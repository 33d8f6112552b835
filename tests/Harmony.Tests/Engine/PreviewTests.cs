using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.messaging;

namespace Harmony.Tests.Engine
{
    // A program beside the engine (daltedor.library.path) that writes the arguments it was started with to a file.
    internal sealed class RecordingProgram : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "program-" + Guid.NewGuid().ToString("N"));
        private readonly string _args;
        private readonly string _oldLibraryPath = java.lang.System.getProperty("daltedor.library.path");

        internal RecordingProgram(string name)
        {
            Directory.CreateDirectory(_dir);
            string program = Path.Combine(_dir, name);
            _args = program + ".args";
            File.WriteAllText(program, "#!/bin/sh\nfor a in \"$@\"; do printf '%s\\n' \"$a\"; done > \"$0.tmp\" && mv \"$0.tmp\" \"$0.args\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
            java.lang.System.setProperty("daltedor.library.path", _dir);
        }

        // The program's command line (without its own path), once it has run.
        internal string[] Arguments()
        {
            for (int i = 0; i < 300 && !File.Exists(_args); i++)
                Thread.Sleep(50);
            string text = File.ReadAllText(_args);
            return text.Substring(0, text.Length - 1).Split('\n');
        }

        public void Dispose()
        {
            if (_oldLibraryPath == null)
                java.lang.System.getProperties().remove("daltedor.library.path");
            else
                java.lang.System.setProperty("daltedor.library.path", _oldLibraryPath);
            Directory.Delete(_dir, true);
        }
    }

    // The sidebar view as far as its own message listener goes (the engine's window, with the rest of the view, cannot
    // open headless): the listener is joined to the view and started on the UI thread the way the view's init does it.
    internal sealed class SidebarPart : IDisposable
    {
        private sealed class Ui : java.lang.Object, java.lang.Runnable
        {
            private readonly Action _action;
            internal Ui(Action action) { _action = action; }
            public void run() => _action();
        }

        internal readonly SideBarViewPart Part = (SideBarViewPart)FormatterServices.GetUninitializedObject(typeof(SideBarViewPart));
        internal readonly WindowsMessageListener Listener = new WindowsMessageListener();

        internal SidebarPart()
        {
            typeof(SideBarViewPart).GetField("_listener", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Part, Listener);
            Listener.setSidebar(Part);
            OnUiThread(Listener.startListening);
        }

        internal long ListenerId => long.Parse(Listener.getListenerId());

        internal static void OnUiThread(Action action) => JUIUtil.syncExec(new Ui(action));

        public void Dispose() => OnUiThread(Listener.dispose);
    }
}
