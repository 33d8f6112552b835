// Stand-in for ca.beq.util.win32.registry.RegistryKey (the third-party Java registry library "jRegistryKey"): a
// registry key named by root and path, opened on each call over Microsoft.Win32.RegistryKey. With setWow64(true)
// the 64-bit view is used, otherwise the process' default view.
using System;
using Microsoft.Win32;
using NativeKey = Microsoft.Win32.RegistryKey;

namespace ca.beq.util.win32.registry
{
    public class RegistryKey : java.lang.Object
    {
        private readonly RootKey _root;
        private readonly string _path;
        private bool _wow64;

        public RegistryKey(RootKey root, string path)
        {
            _root = root;
            _path = path ?? "";
        }

        public virtual RootKey getRootKey() => _root;

        public virtual string getPath() => _path;

        /// <summary>The last part of the path.</summary>
        public virtual string getName()
        {
            int i = _path.LastIndexOf('\\');
            return i < 0 ? _path : _path.Substring(i + 1);
        }

        public virtual string makePath(string subKey) => _path.Length == 0 ? subKey : _path + "\\" + subKey;

        public virtual void setWow64(bool wow64) { _wow64 = wow64; }

        private NativeKey baseKey() => NativeKey.OpenBaseKey(_root.Hive, _wow64 ? RegistryView.Registry64 : RegistryView.Default);

        private T withKey<T>(bool writable, Func<NativeKey, T> action, T missing)
        {
            try
            {
                using (NativeKey root = baseKey())
                using (NativeKey key = _path.Length == 0 ? root : root.OpenSubKey(_path, writable))
                    return key == null ? missing : action(key);
            }
            catch (Exception e) when (!(e is RegistryException))
            {
                throw new RegistryException("Registry access failed: " + _root + "\\" + _path, e);
            }
        }

        private NativeKey openOrThrow(NativeKey root, bool writable)
        {
            NativeKey key = _path.Length == 0 ? root : root.OpenSubKey(_path, writable);
            if (key == null) throw new RegistryException("Key does not exist: " + _root + "\\" + _path);
            return key;
        }

        private void withExistingKey(Action<NativeKey> action)
        {
            try
            {
                using (NativeKey root = baseKey())
                using (NativeKey key = openOrThrow(root, true))
                    action(key);
            }
            catch (Exception e) when (!(e is RegistryException))
            {
                throw new RegistryException("Registry access failed: " + _root + "\\" + _path, e);
            }
        }

        public virtual bool exists() => withKey(false, k => true, false);

        public virtual void create()
        {
            try
            {
                using (NativeKey root = baseKey())
                using (root.CreateSubKey(_path)) { }
            }
            catch (Exception e)
            {
                throw new RegistryException("Cannot create key: " + _root + "\\" + _path, e);
            }
        }

        /// <summary>Deletes the key with everything below it.</summary>
        public virtual void delete()
        {
            try
            {
                using (NativeKey root = baseKey())
                {
                    // Mono deletes a tree child by child, and a subkey another thread writes meanwhile fails its last
                    // step; the tree is then deleted again.
                    for (int attempt = 0; ; attempt++)
                    {
                        try { root.DeleteSubKeyTree(_path, attempt == 0); break; }
                        catch (InvalidOperationException) when (attempt < 3) { }
                    }
                }
            }
            catch (Exception e)
            {
                throw new RegistryException("Cannot delete key: " + _root + "\\" + _path, e);
            }
        }

        public virtual bool hasValue(string name) => withKey(false, k => Array.IndexOf(k.GetValueNames(), name ?? "") >= 0, false);

        public virtual bool hasValues() => withKey(false, k => k.ValueCount > 0, false);

        public virtual bool hasSubkey(string name) => withKey(false, k => Array.Exists(k.GetSubKeyNames(), n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)), false);

        public virtual bool hasSubkeys() => withKey(false, k => k.SubKeyCount > 0, false);

        /// <summary>The named value (null name: the key's default value), or null when it is not there.</summary>
        public virtual RegistryValue getValue(string name)
        {
            return withKey(false, k =>
            {
                object data = k.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                if (data == null) return null;
                RegistryValueKind kind = k.GetValueKind(name);
                return new RegistryValue(name, kind, RegistryValue.fromNative(data, kind));
            }, null);
        }

        public virtual void setValue(RegistryValue value)
        {
            withExistingKey(k => k.SetValue(value.getName() ?? "", value.toNative(), value.Kind));
        }

        public virtual void deleteValue(string name)
        {
            withExistingKey(k => k.DeleteValue(name ?? "", true));
        }

        /// <summary>Iterator over the direct subkeys (RegistryKey, same root and view).</summary>
        public virtual java.util.Iterator subkeys()
        {
            var list = new java.util.ArrayList();
            foreach (string name in withKey(false, k => k.GetSubKeyNames(), new string[0]))
            {
                var sub = new RegistryKey(_root, makePath(name));
                sub._wow64 = _wow64;
                list.add(sub);
            }
            return list.iterator();
        }

        /// <summary>Iterator over the values (RegistryValue).</summary>
        public virtual java.util.Iterator values()
        {
            var list = new java.util.ArrayList();
            foreach (string name in withKey(false, k => k.GetValueNames(), new string[0]))
            {
                RegistryValue value = getValue(name);
                if (value != null) list.add(value);
            }
            return list.iterator();
        }

        public override string ToString() => _root + "\\" + _path;
    }
}
