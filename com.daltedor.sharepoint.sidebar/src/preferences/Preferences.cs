/*
 * Keeps plugin settings in the Eclipse preference store that the plugin activator supplies the
 * first time this class is used. StateManager objects are saved under a key built from their
 * runtime class plus their own key. Other objects are Java-serialized, Base64-encoded and written
 * to disk if the store is persistent. Loading reverses these steps and returns null when an entry
 * is missing or empty, or when it cannot be read back.
 */
using System;
using global::com.daltedor.common;
using global::com.daltedor.utils;
using global::ikvm.@internal;
using global::java.io;
using global::java.lang;
using global::java.util.logging;
using global::org.eclipse.jface.preference;
namespace com.daltedor.sharepoint.sidebar.preferences
{
    public class Preferences : java.lang.Object
    {
        /// <summary>
        /// Shared by every static method and set once in the static constructor, so all callers
        /// read and write the same store.
        /// </summary>
        private static IPreferenceStore _store;

        private static Logger Log;

        private const string SERVER_TYPE = "server.type";

        public Preferences()
        {
        }

        public static void save(StateManager stateManager)
        {
            // The key starts with the Class toString form (for example "class Foo") and then
            // getKey(), so two manager classes with equal keys get separate entries.
            _store.setValue(java.lang.Object.instancehelper_getClass(stateManager).toString() + stateManager.getKey(), stateManager.saveState());
        }

        public static void load(StateManager stateManager)
        {
            stateManager.loadState(_store.getString(java.lang.Object.instancehelper_getClass(stateManager).toString() + stateManager.getKey()));
        }

        public static string getServerType()
        {
            string value = _store.getString(SERVER_TYPE);
            string result;
            // An empty string counts as unset, because the store's getString gives an empty string
            // for a missing key.
            if (JTextUtil.IsNullOrEmpty(value))
            {
                result = null;
            }
            else
            {
                result = value;
            }
            return result;
        }

        public static string getString(string propName)
        {
            return _store.getString(propName);
        }

        public static void save(string key, object obj)
        {
            ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
            try
            {
                new ObjectOutputStream(byteArrayOutputStream).writeObject(obj);
            }
            catch (IOException ex)
            {
                Log.log(Level.SEVERE, "Problem in Preferences save ", ex);
                // Failing here stops the save before the store is changed.
                throw new RuntimeException("Serializtion failed", ex);
            }
            byte[] array = byteArrayOutputStream.toByteArray();
            _store.setValue(key, Utils.toBase64(array));
            // The disk write happens only when setValue has made the store dirty.
            if (_store != null && _store.needsSaving() && _store is IPersistentPreferenceStore)
            {
                try
                {
                    ((IPersistentPreferenceStore)_store).save();
                }
                catch (IOException ex)
                {
                    // Only logged, so the new value stays in the in-memory store.
                    Log.log(Level.SEVERE, "Cannot save Preferences", ex);
                }
            }
        }

        public static object load(string key)
        {
            string value = _store.getString(key);
            object result;
            if (JTextUtil.IsNullOrEmpty(value))
            {
                result = null;
            }
            else
            {
                byte[] buffer = Utils.fromBase64(value);
                try
                {
                    result = new ObjectInputStream(new ByteArrayInputStream(buffer)).readObject();
                }
                catch (System.Exception ex)
                {
                    Log.log(Level.SEVERE, "", ex);
                    Log.log(Level.SEVERE, "Problem in Preferences load ", ex);
                    result = null;
                }
            }
            return result;
        }

        static Preferences()
        {
            Preferences._store = Activator.getDefault().getPreferenceStore();
            Preferences.Log = Logger.getLogger(ClassLiteral<Preferences>.Value.getName());
        }
    }
}
