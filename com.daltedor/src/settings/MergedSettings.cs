using System;
using System.Collections.Generic;

namespace com.daltedor.settings
{
    /// <summary>
    /// Per-user settings laid over provisioned (machine-wide) ones. A user value wins over a
    /// provisioned one, except where the provisioned key is read-only; writes always go to the user
    /// store, and deleting a provisioned entry leaves a "Deleted" marker in the user store so the
    /// provisioned value stays hidden.
    /// </summary>
    public class MergedSettings : IMergedSettingsProvider
    {
        private const string DeletedKeyName = "Deleted";

        private readonly ISettingsProvider _user;
        private readonly ISettingsProvider _provisioned;

        /// <summary>
        /// A null provisioned provider means nothing is provisioned.
        /// </summary>
        public MergedSettings(ISettingsProvider user, ISettingsProvider provisioned)
        {
            _user = user;
            _provisioned = provisioned ?? new EmptySettings();
        }

        public ISettingsProvider getProvisionedProvider() { return _provisioned; }

        public ISettingsProvider getUserProvider() { return _user; }

        public string getProvisionedValue(string key)
        {
            return _provisioned.getValue(key);
        }

        public bool isProvisionedReadOnly(string key)
        {
            return _provisioned.isReadOnly(key);
        }

        /// <summary>
        /// The default root keeps the merge (user and provisioned roots) over the new path; an
        /// explicit root gives a plain provider from the user side.
        /// </summary>
        public ISettingsProvider createProvider(int root, string key)
        {
            return root == RegistryRootKeys.HKEY_DEFAULT
                ? new MergedSettings(_user.createProvider(root, key), _provisioned.createProvider(root, key))
                : _user.createProvider(root, key);
        }

        public string[] getSortOrder(string key)
        {
            return _user.getSortOrder(key) ?? _provisioned.getSortOrder(key);
        }

        public string[] getSubItems(string key)
        {
            return Union(_user.getSubItems(key), _provisioned.getSubItems(key));
        }

        public string[] getValueNames(string key)
        {
            return Union(_user.getValueNames(key), _provisioned.getValueNames(key));
        }

        public string getValue(string key)
        {
            if (isProvisionedReadOnly(key)) return _provisioned.getValue(key);
            return _user.isDeleted(key) ? null : _user.getValue(key) ?? _provisioned.getValue(key);
        }

        public bool isDeleted(string key)
        {
            return !isProvisionedReadOnly(key) && _user.isDeleted(key);
        }

        public bool exists(string key)
        {
            return _user.exists(key) || _provisioned.exists(key);
        }

        public bool isReadOnly(string key)
        {
            return isProvisionedReadOnly(key) || _user.isReadOnly(key);
        }

        public void setReadOnly(string key)
        {
            _user.setReadOnly(key);
        }

        public void deleteValue(string key, bool force)
        {
            if (!force) TestProvisionedReadOnly(key);
            _user.deleteValue(key, force);
            if (_provisioned.exists(key))
                _user.setValue(key + "\\" + DeletedKeyName, bool.TrueString);
        }

        public void setSortOrder(string key, string[] sortOrder)
        {
            _user.setSortOrder(key, sortOrder);
        }

        public void setValue(string key, string value)
        {
            TestProvisionedReadOnly(key);
            _user.setValue(key, value);
        }

        public string getProperty(string key, string propName)
        {
            if (isProvisionedReadOnly(key)) return _provisioned.getProperty(key, propName);
            return _user.isDeleted(key) ? null : _user.getProperty(key, propName) ?? _provisioned.getProperty(key, propName);
        }

        public byte[] getBinaryProperty(string key, string propName)
        {
            if (isProvisionedReadOnly(key)) return _provisioned.getBinaryProperty(key, propName);
            return _user.isDeleted(key) ? null : _user.getBinaryProperty(key, propName) ?? _provisioned.getBinaryProperty(key, propName);
        }

        public string[] getMultiProperty(string key, string propName)
        {
            if (isProvisionedReadOnly(key)) return _provisioned.getMultiProperty(key, propName);
            return _user.isDeleted(key) ? null : _user.getMultiProperty(key, propName) ?? _provisioned.getMultiProperty(key, propName);
        }

        public void setProperty(string key, string propName, string value)
        {
            _user.setProperty(key, propName, value);
        }

        private void TestProvisionedReadOnly(string key)
        {
            if (isProvisionedReadOnly(key))
                throw new InvalidOperationException("Can not modify a readonly setting: " + key);
        }

        /// <summary>
        /// User names first, then the provisioned ones the user side lacks (registry names ignore
        /// case).
        /// </summary>
        private static string[] Union(string[] first, string[] second)
        {
            var result = new List<string>(first);
            foreach (string name in second)
                if (!result.Exists(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
                    result.Add(name);
            return result.ToArray();
        }
    }
}
