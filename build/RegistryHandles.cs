// Compiled into the programs that play a host under Mono (examples/OutlookHost) and into the tests, which call it the same
// way, from this one copy.
using System.Collections;
using System.Reflection;
using Microsoft.Win32;

internal static class RegistryHandles
{
    // Mono keeps one entry for equal registry handles (same key, same access) and drops it when any of them is closed:
    // closing one writable handle to a key marks every other "for deletion", as the add-in's settings key (held open by
    // its RegistrySettings) once the engine has written a value in Prefs. Windows keeps handles apart; so does this table.
    // Each application domain has its own: a program calls this at its start, in each domain where it reads the registry.
    internal static void KeepApart()
    {
        var handles = typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler")?.GetField("key_to_handler", BindingFlags.Static | BindingFlags.NonPublic);
        if (handles != null)
            lock (handles.DeclaringType)
                handles.SetValue(null, new Hashtable((IDictionary)handles.GetValue(null)));
    }
}
