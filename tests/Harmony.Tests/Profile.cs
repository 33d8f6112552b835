using System;
using Microsoft.Win32;

namespace Harmony.Tests
{
    // The user profile the tests run in, made to look like one where the add-in has written its settings: the shared
    // settings key HKCU\Software\Daltedor\Prefs exists (the engine's RegistryPreferences and the add-in's
    // RegistryManager open it without creating it). Made before any test runs; a key this run made goes when the
    // process ends, as the other scratch keys do.
    internal static class Profile
    {
        internal const string PrefsPath = @"Software\Daltedor\Prefs";

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Prepare()
        {
            using (RegistryKey existing = Registry.CurrentUser.OpenSubKey(PrefsPath))
                if (existing != null)
                    return;
            Registry.CurrentUser.CreateSubKey(PrefsPath).Dispose();
            EventHandler cleanUp = (s, e) => Registry.CurrentUser.DeleteSubKeyTree(PrefsPath, false);
            AppDomain.CurrentDomain.ProcessExit += cleanUp;
            AppDomain.CurrentDomain.DomainUnload += cleanUp;
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
