// The sidebar engine start (EclipseLoader.Program -> Equinox launcher -> OSGi framework -> application), run the
// way the loader runs it, with a bundle laid out on disk as osgi.bundles names it.
using System;
using System.IO;
using Xunit;

namespace Harmony.Tests.Eclipse
{
    public class LauncherTests
    {
        public class Activator : java.lang.Object, org.osgi.framework.BundleActivator
        {
            internal static bool Started;
            public void start(org.osgi.framework.BundleContext context) { Started = true; }
            public void stop(org.osgi.framework.BundleContext context) { }
        }

        public class App : java.lang.Object, org.eclipse.core.runtime.IPlatformRunnable
        {
            internal static object Args;
            internal static bool ActivatorStartedFirst;

            public object run(object args)
            {
                Args = args;
                ActivatorStartedFirst = Activator.Started;
                return org.eclipse.core.runtime.IPlatformRunnable.EXIT_OK;
            }
        }

        [Fact]
        public void LoaderStartsTheBundlesThenRunsTheApplicationOfTheirPluginXml()
        {
            string root = Path.Combine(Path.GetTempPath(), "e3-launch-" + Guid.NewGuid().ToString("N"));
            string bundle = Path.Combine(root, "plugins", "test.launch");
            Directory.CreateDirectory(Path.Combine(bundle, "META-INF"));
            Directory.CreateDirectory(Path.Combine(root, "configuration"));
            File.WriteAllText(Path.Combine(bundle, "META-INF", "MANIFEST.MF"),
                "Manifest-Version: 1.0\nBundle-SymbolicName: test.launch;singleton:=true\nBundle-Activator: Harmony.Tests.Eclipse.LauncherTests$Activator\n");
            File.WriteAllText(Path.Combine(bundle, "plugin.xml"),
                "<plugin><extension id=\"app\" point=\"org.eclipse.core.runtime.applications\"><application>" +
                "<run class=\"Harmony.Tests.Eclipse.LauncherTests$App\"/></application></extension></plugin>");
            File.WriteAllText(Path.Combine(root, "configuration", "config.ini"), "osgi.bundles=org.eclipse.core.runtime,test.launch@start\n");
            try
            {
                var result = (object[])Isolated.Run(Launch, root);

                Assert.Equal(new[] { "-minimized" }, (string[])result[0]);
                Assert.True((bool)result[1]);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        private static void Launch()
        {
            string root = (string)AppDomain.CurrentDomain.GetData("argument");
            EclipseLoader.Program.Main(new[] { "-install", root, "-configuration", Path.Combine(root, "configuration"),
                "-data", Path.Combine(root, "workspace"), "-application", "test.launch.app", "-minimized" });
            AppDomain.CurrentDomain.SetData("result", new object[] { App.Args, App.ActivatorStartedFirst });
        }
    }
}
