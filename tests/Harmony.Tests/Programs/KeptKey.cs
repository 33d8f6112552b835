using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Harmony.Tests.Programs
{
    // The registry entries a program writes, as they were before it ran: the named values and subkeys of a key of the
    // user's (or another) hive (the key made for it when missing, and then removed with the keys made above it).
    internal sealed class KeptKey : IDisposable
    {
        private readonly RegistryKey _hive;
        private readonly string _path;
        private readonly string _missing;
        private readonly string[] _names;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly HashSet<string> _keys = new HashSet<string>();

        internal KeptKey(string path, params string[] names) : this(Registry.CurrentUser, path, names) { }

        internal KeptKey(RegistryKey hive, string path, params string[] names)
        {
            _hive = hive;
            _path = path;
            _names = names;
            for (int end = 0; _missing == null && end >= 0;)
            {
                end = path.IndexOf('\\', end + 1);
                string above = end < 0 ? path : path.Substring(0, end);
                using (var key = _hive.OpenSubKey(above))
                    if (key == null) _missing = above;
            }
            using (var key = _hive.CreateSubKey(path))
                foreach (var name in names)
                {
                    if (key.GetValue(name) is object value) _values[name] = value;
                    using (var subkey = key.OpenSubKey(name))
                        if (subkey != null) _keys.Add(name);
                }
        }

        public void Dispose()
        {
            if (_missing != null)
            {
                _hive.DeleteSubKeyTree(_missing, false);
                return;
            }
            using (var key = _hive.CreateSubKey(_path))
                foreach (var name in _names)
                {
                    if (_values.TryGetValue(name, out object value)) key.SetValue(name, value);
                    else key.DeleteValue(name, false);
                    if (!_keys.Contains(name)) key.DeleteSubKeyTree(name, false);
                }
        }
    }

    internal static class Wait
    {
        internal static void Until(Func<bool> done)
        {
            for (var end = DateTime.Now.AddSeconds(30); !done(); System.Threading.Thread.Sleep(50))
                Xunit.Assert.True(DateTime.Now < end, "timed out");
        }
    }
}
