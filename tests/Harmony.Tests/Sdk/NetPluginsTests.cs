using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Harmony.Tests.Engine;
using Harmony.Tests.Programs;
using Microsoft.Win32;
using Obvaro.SDK;
using Xunit;

namespace Harmony.Tests.Sdk
{
    // .NET upload plug-ins as an administrator adds them: a sub-key of Plugins under the user's Prefs key a module, its
    // path the sub-key's value. Each upload the sidebar starts while enterprise content shows (the sidebar window runs on
    // the evaluation licence) loads them and takes in every handler a module marks with UploadOperation (a subclass of a
    // marked one too); a module that fails to load does not stop the rest. Here the tests' own assembly is the module,
    // and its handler stops the upload of a file dropped in the sidebar window.
    public class NetPluginsTests
    {
        [UploadOperation]
        public class StoppingHandler : UploadOperationHandler
        {
            internal static readonly List<string> Seen = new List<string>();

            public override void init(ISidebar sidebar, bool isMulti) => Seen.Add(GetType().Name);

            public override bool onBeforeUpload(IWrappedList items) => false;

            public override void onAfterUpload(IWrappedList items, bool uploadCancelled) => Seen.Add("cancelled " + uploadCancelled);
        }

        public class DerivedHandler : StoppingHandler
        {
        }

        [Fact]
        public void TheRegisteredPlugInsTakePartInADropAndCanStopIt() => StandaloneSidebar.Run(() =>
        {
            string file = Path.Combine(Path.GetTempPath(), "plugin-" + Guid.NewGuid().ToString("N"), "stopped.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "never uploaded");
            string[] modules = { "missing-" + Guid.NewGuid().ToString("N"), "tests-" + Guid.NewGuid().ToString("N") };
            try
            {
                using (new KeptKey(@"Software\Daltedor\Prefs\Plugins", modules))
                {
                    Registry.SetValue(@"HKEY_CURRENT_USER\Software\Daltedor\Prefs\Plugins\" + modules[0], "", "NoSuchPlugin.dll");
                    Registry.SetValue(@"HKEY_CURRENT_USER\Software\Daltedor\Prefs\Plugins\" + modules[1], "", typeof(StoppingHandler).Assembly.Location);
                    StoppingHandler.Seen.Clear();
                    StandaloneSidebar.InLibrary();
                    StandaloneSidebar.OnUi(() => StandaloneSidebar.DropFiles(StandaloneSidebar.Select("Plans"), file));
                    // Both handlers are taken in (in no set order); the first asked stops the upload.
                    StandaloneSidebar.Until(() => StoppingHandler.Seen.Count == 3);
                    Assert.Equal(new[] { "DerivedHandler", "StoppingHandler" }, StoppingHandler.Seen.Take(2).OrderBy(n => n));
                    Assert.Equal("cancelled True", StoppingHandler.Seen[2]);
                    Assert.False(File.Exists(FakeSharePointSite.Instance.Disk("/Docs/Plans/stopped.txt")));
                }
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        });
    }
}
