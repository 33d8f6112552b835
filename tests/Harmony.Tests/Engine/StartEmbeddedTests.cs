// J3/B1: the add-in's SpinManager starts the sidebar engine in its own process (the launcher on an engine thread,
// embedded flags set, no host process to watch) and reports it available once the engine's main listener has
// registered in the message bridge; the module then sends Outlook's theme, which the sidebar's tabs take. Run in an
// AppDomain of its own since the framework adaptor allows one instance per process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Threading;
using com.daltedor.obvaro.bridge.outlook;
using Daltedor.Harmony;
using Module = Daltedor.Harmony.SpinMoudle.Module;
using Xunit;

namespace Harmony.Tests.Engine
{
    public class StartEmbeddedTests
    {
        [Fact]
        public void SpinManagerStartsTheEngineAndReportsItAvailableOnceItsMainListenerRegisters()
        {
            string root = Path.Combine(Path.GetTempPath(), "sidebar-embedded-" + Guid.NewGuid().ToString("N"));
            // The engine keeps its settings under HKCU\Software\Daltedor; a key this run makes goes afterwards.
            bool hadSettings;
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Daltedor")) hadSettings = key != null;
            AppDomain domain = Harmony.Tests.Eclipse.Isolated.Create("embedded");
            try
            {
                domain.SetData("root", root);
                domain.DoCallBack(StartAndStop);
                Assert.True((bool)domain.GetData("available"));
                Assert.Equal("com.daltedor.sharepoint.sidebar.messaging.WindowsMessageListener", domain.GetData("listener"));
                Assert.Equal(0L, domain.GetData("parent"));
                Assert.Equal("201,201,201", domain.GetData("tabs"));
            }
            finally
            {
                AppDomain.Unload(domain);
                if (!hadSettings) Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Daltedor", false);
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }

        private static void StartAndStop()
        {
            string root = (string)AppDomain.CurrentDomain.GetData("root");
            Directory.CreateDirectory(Path.Combine(root, "configuration"));
            Directory.CreateDirectory(Path.Combine(root, "workspace"));
            java.lang.System.setProperty("osgi.configuration.area", Path.Combine(root, "configuration"));
            java.lang.System.setProperty("osgi.instance.area", Path.Combine(root, "workspace"));

            var module = (Module)FormatterServices.GetUninitializedObject(typeof(Module));
            GC.SuppressFinalize(module);
            typeof(Module).GetField("_harmony", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(module,
                new Answering(typeof(IHarmony), new Dictionary<string, object> { { "Application", new Microsoft.Office.Interop.Outlook.ApplicationClass() } })
                    .GetTransparentProxy());
            Type spin = typeof(Module).Assembly.GetType("Daltedor.Harmony.SpinMoudle.SpinManager");
            var available = new ManualResetEvent(false);
            // As the module's handler does: MSGWrapper.SetTheme(Outlook's theme, IsO2K7, IntPtr.Zero).
            Action sendTheme = () => typeof(Module).Assembly.GetType("Daltedor.Harmony.SpinMoudle.MSGWrapper").GetMethod("SetTheme")
                .Invoke(null, new object[] { "Black", false, IntPtr.Zero });
            spin.GetEvent("SpinAvailable").AddEventHandler(null, (Action)(() => { sendTheme(); available.Set(); }));
            spin.GetMethod("initSpinManger").Invoke(null, new object[] { module, "Black", IntPtr.Zero });

            spin.GetMethod("StartSpin").Invoke(null, null);
            AppDomain.CurrentDomain.SetData("available", available.WaitOne(60000));
            com.daltedor.common.JUIUtil.syncExec(new Nothing());
            AppDomain.CurrentDomain.SetData("parent", com.daltedor.sharepoint.sidebar.rcphost.Application.getEmbeddedParentPid());
            AppDomain.CurrentDomain.SetData("tabs", org.eclipse.ui.@internal.Workbench.getInstance().getPreferenceStore()
                .getString("org.eclipse.ui.workbench.ACTIVE_TAB_BG_START"));
            AppDomain.CurrentDomain.SetData("listener", SidebarMessageBridge.GetHandler(0L)?.GetType().FullName);
            spin.GetMethod("StopSpin").Invoke(null, null);
        }

        private sealed class Nothing : java.lang.Object, java.lang.Runnable
        {
            public void run() { }
        }

        /// <summary>Answers the named properties with the given values and other members with defaults.</summary>
        private class Answering : RealProxy
        {
            private readonly IDictionary<string, object> _values;

            public Answering(Type type, IDictionary<string, object> values) : base(type) { _values = values; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                string name = call.MethodName.StartsWith("get_") ? call.MethodName.Substring(4) : call.MethodName;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                if (!_values.TryGetValue(name, out object value) && type.IsValueType && type != typeof(void))
                    value = Activator.CreateInstance(type);
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
