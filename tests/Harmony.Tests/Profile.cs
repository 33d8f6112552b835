using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Harmony.Tests
{
    // The user profile the tests run in, made to look like one of an enterprise installation where the add-in has
    // written its settings: the shared settings key HKCU\Software\Daltedor\Prefs exists (the engine's
    // RegistryPreferences and the add-in's RegistryManager open it without creating it), the installation is marked
    // enterprise ("IP Server") and its user has not registered yet nor installed a licence. Made before any test runs; what this run made (the whole Software\Daltedor key when
    // there was none) goes when the process ends, as the other scratch keys do, and the flag and registrations are put back.
    internal static class Profile
    {
        internal const string PrefsPath = @"Software\Daltedor\Prefs";

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Prepare()
        {
            // Mono's shared registry handles kept apart (build/RegistryHandles.cs). Mono runs a module's initializer in the
            // first domain only: the domains the tests make (Eclipse.Isolated) call it too, the sidebar window's too, where
            // the engine polls Prefs while other threads read it.
            RegistryHandles.KeepApart();
            // Once, in the runner's domain: the domains the engine's window tests open later load this module too, while
            // the add-in and its engine use the profile.
            if (!AppDomain.CurrentDomain.IsDefaultAppDomain())
                return;
            bool hadDaltedor;
            using (RegistryKey daltedor = Registry.CurrentUser.OpenSubKey(@"Software\Daltedor"))
                hadDaltedor = daltedor != null;
            Action putBack = Saved(@"Software\Daltedor\Harmony\Registration");
            using (RegistryKey harmony = Registry.CurrentUser.CreateSubKey(@"Software\Daltedor\Harmony"))
            {
                object server = harmony.GetValue("IP Server");
                RegistryValueKind kind = server == null ? RegistryValueKind.DWord : harmony.GetValueKind("IP Server");
                putBack += () =>
                {
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Daltedor\Harmony"))
                        if (server == null) key.DeleteValue("IP Server", false);
                        else key.SetValue("IP Server", server, kind);
                };
                harmony.SetValue("IP Server", 1);
            }
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Daltedor\Harmony\Registration", false);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => putBack();
            // The runner is stopped with SIGTERM (it does not end by itself once the engine ran), on which Mono ends the
            // process without telling its domains: the process is ended as an exit instead, so the clean-ups run.
            Type signal = Type.GetType("Mono.Unix.UnixSignal, Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
            if (signal != null)
            {
                var term = (System.Threading.WaitHandle)Activator.CreateInstance(signal, Enum.Parse(signal.Assembly.GetType("Mono.Unix.Native.Signum"), "SIGTERM"));
                new System.Threading.Thread(() => { term.WaitOne(); Environment.Exit(143); }) { IsBackground = true }.Start();
            }
            // The administrator's key (HKLM Software\Daltedor\Prefs) is there too: the add-in's start holds it open for the
            // process (its RegistrySettings), and Mono drops a held key for good once the key is deleted, as a test's KeptKey
            // made before that start deleted it with the keys it made above it (no provisioned value was seen after that).
            var machine = new Programs.KeptKey(Registry.LocalMachine, PrefsPath);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => machine.Dispose();
            // The add-in's start marks it in Outlook's list of add-ins never to disable, as on an installation; the mark goes
            // back as found when the process ends. So does the list of recent files that Mono's file dialog keeps when the
            // user opens one (the licence file from the preferences' License tab), and the user settings the add-in's jobs
            // save (the program's user.config, in a folder of the program's maker in the user's local data) go with that
            // folder when this run made it.
            var resiliency = new Programs.KeptKey(@"Software\Microsoft\Office\16.0\Outlook\Resiliency\DoNotDisableAddinList", "Outlook.Sidebar.AddInShim");
            AppDomain.CurrentDomain.ProcessExit += (s, e) => resiliency.Dispose();
            // The add-in writes that entry once per profile, as its mark under Software\Daltedor\Harmony\SetByObvaro tells:
            // a mark an earlier run left (the entry it marks put back, so gone) would keep this run's start from writing the
            // entry. The profile is one where the add-in has not marked it yet: the mark goes until the end, then back as
            // found, before the entry (putBack runs first).
            const string mark = @"Software\Microsoft\Office\16.0\Outlook\Resiliency\DoNotDisableAddinList\Outlook.Sidebar.AddInShim";
            putBack += new Programs.KeptKey(@"Software\Daltedor\Harmony\SetByObvaro", mark).Dispose;
            using (RegistryKey marks = Registry.CurrentUser.OpenSubKey(@"Software\Daltedor\Harmony\SetByObvaro", true))
                marks.DeleteValue(mark, false);
            string recent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".recently-used");
            byte[] recentlyUsed = File.Exists(recent) ? File.ReadAllBytes(recent) : null;
            putBack += () => { if (recentlyUsed == null) File.Delete(recent); else File.WriteAllBytes(recent, recentlyUsed); };
            string maker = Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;
            maker = string.IsNullOrEmpty(maker) ? null : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), maker);
            if (maker != null && !Directory.Exists(maker))
                putBack += () => { if (Directory.Exists(maker)) Directory.Delete(maker, true); };
            // The user has installed no licence: a 'Licensed' flag an earlier run left in this profile goes until the end.
            putBack += Saved(PrefsPath + @"\Licensed");
            Registry.CurrentUser.DeleteSubKeyTree(PrefsPath + @"\Licensed", false);
            // The sites the profile has in its settings (Prefs\Sites, or the marks hiding the administrator's there): the
            // site list tests empty them (SitesTests.removeAllSites); they go back as found.
            putBack += Saved(PrefsPath + @"\Sites");
            using (RegistryKey existing = Registry.CurrentUser.OpenSubKey(PrefsPath))
                if (existing != null)
                    return;
            string made = hadDaltedor ? PrefsPath : @"Software\Daltedor";
            Registry.CurrentUser.CreateSubKey(PrefsPath).Dispose();
            EventHandler cleanUp = (s, e) => Registry.CurrentUser.DeleteSubKeyTree(made, false);
            AppDomain.CurrentDomain.ProcessExit += cleanUp;
            AppDomain.CurrentDomain.DomainUnload += cleanUp;
        }

        // Puts the key back as it is now (its values and subkeys), or removes it when there is none.
        private static Action Saved(string path)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
            {
                if (key == null)
                    return () => Registry.CurrentUser.DeleteSubKeyTree(path, false);
                Action putBack = () => Registry.CurrentUser.DeleteSubKeyTree(path, false);
                foreach (string name in key.GetValueNames())
                {
                    object value = key.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                    RegistryValueKind kind = key.GetValueKind(name);
                    putBack += () => { using (RegistryKey made = Registry.CurrentUser.CreateSubKey(path)) made.SetValue(name, value, kind); };
                }
                putBack += () => Registry.CurrentUser.CreateSubKey(path).Dispose();
                foreach (string name in key.GetSubKeyNames())
                    putBack += Saved(path + "\\" + name);
                return putBack;
            }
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
