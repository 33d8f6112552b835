/*
 * Exposes the subkeys under one path of a settings provider as named properties, each property's
 * value being that subkey's default string value.
 */
using System;
using com.daltedor.utils;

namespace com.daltedor.settings {
    public class SettingsPropertyBag : IProperties, IPropertiesBase {
        private readonly ISettingsProvider _source;
        private readonly string _path;

        public SettingsPropertyBag(ISettingsProvider source, string path) {
            _source = source;
            _path = path;
        }

        string getKey(string propertyName) {
            // Property "x" under path "a\b" maps to "a\b\x".
            return _path + @"\" + propertyName;
        }

        public string[] getPropertyNames() {
            // Names come from the subkeys of the path, not from its values.
            return _source.getSubItems(_path);
        }

        public object getProperty(string propertyName) {
            return _source.getValue(getKey(propertyName));
        }

        public IProperties setProperty(string propertyName, object value) {
            // Null becomes an empty string; the provider's setValue may throw for a read-only key.
            _source.setValue(getKey(propertyName), (value ?? string.Empty).ToString());
            return this;
        }

        public IProperties addPropertySource(IProperties source) {
            throw new NotSupportedException();
        }

        public string getString(string propertyName) {
            return _source.getValue(getKey(propertyName));
        }

        public bool isTrue(string propertyName) {
            return getString(propertyName).IsTrue();
        }
    }
}
