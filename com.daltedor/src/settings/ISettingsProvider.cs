/*
 * Defines a settings store addressed by string keys, plus named registry root handles.
 * createProvider takes a root as an int, such as a RegistryRootKeys constant, and a key, and
 * returns another provider. The remaining calls read and write values, sort orders, sub-items and
 * named properties by key; deleteValue has a force flag.
 */
using System;

namespace com.daltedor.settings
{
    public interface ISettingsProvider
    {
        ISettingsProvider createProvider(int root, string key);
        string[] getSortOrder(string key);
        string[] getSubItems(string key);
        string[] getValueNames(string key);
        string getValue(string key);
        bool isDeleted(string key);
        bool exists(string key);
        bool isReadOnly(string key);
        void setReadOnly(string key);
        void deleteValue(string key, bool force);
        void setSortOrder(string key, string[] sortOrder);
        void setValue(string key, string value);
        string getProperty(string key, string propName);
        byte[] getBinaryProperty(string key, string propName);
        string[] getMultiProperty(string key, string propName);
        void setProperty(string key, string propName, string value);
    }

    public static class RegistryRootKeys
    {
        /// <summary>
        /// The unchecked casts let these high-bit hex handles fit a signed Int32, so each constant
        /// is negative; for example, 0x80000000 becomes int.MinValue, -2147483648.
        /// </summary>
        public const Int32 HKEY_CLASSES_ROOT     = unchecked((Int32)0x80000000);
        public const Int32 HKEY_CURRENT_USER     = unchecked((Int32)0x80000001);
        public const Int32 HKEY_LOCAL_MACHINE    = unchecked((Int32)0x80000002);
        public const Int32 HKEY_USERS            = unchecked((Int32)0x80000003);
        public const Int32 HKEY_CURRENT_CONFIG   = unchecked((Int32)0x80000005);
        public const Int32 HKEY_DEFAULT          = unchecked((Int32)0x80000006);
    }
}
