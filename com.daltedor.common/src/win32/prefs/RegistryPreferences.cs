/*
 * Stores preferences in the Windows registry through the ca.beq registry library, and each
 * instance wraps one registry key. Five shared roots are built once in the static constructor
 * without creating their keys, so where a key is missing every typed getter returns its default
 * and childrenNames is empty. node builds a child on the parent's root key and creates that key at
 * once, while nodeExists checks without creating anything. Booleans are stored as int 0 or 1,
 * doubles and floats as big-endian byte arrays, and strings, ints, longs and byte arrays through
 * the RegistryValue constructor for their type.
 */
namespace com.daltedor.common.win32.prefs
{
    using global::System;

    using global::ca.beq.util.win32.registry;

    using global::com.daltedor.common;

    using global::java.lang;
    using Throwable = global::java.lang.Throwable;
    
    using global::java.nio;
    using global::java.util;
    using Iterator = global::java.util.Iterator;
    using UnsupportedOperationException = global::java.lang.UnsupportedOperationException;
    
    public class RegistryPreferences : java.lang.Object, IPreferences
    {
        
        /// <summary>
        /// Shared by _userRoot and _systemRoot; the two differ only in the root key they open it
        /// under.
        /// </summary>
        private const string WINDOWS_ROOT_PATH = "Software\\Daltedor\\Prefs";
        
        /// <summary>
        /// The three paths behind acrobatRoot, kept in this order in the array; all are opened
        /// under the same root key as _systemRoot.
        /// </summary>
        private const string ACROBAT_ROOT_PATH_1 = "Software\\Adobe\\Adobe Acrobat";
        
        private const string ACROBAT_ROOT_PATH_2 = "Software\\Adobe\\Adobe Reader";
        
        private const string ACROBAT_ROOT_PATH_3 = "Software\\Adobe\\Acrobat Reader";
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string _path;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private RegistryPreferences _parent;
        
        /// <summary>
        /// Not final because sync replaces it. It may name a key that does not exist, which is why
        /// reads check exists() before touching values.
        /// </summary>
        private RegistryKey _key;

        /// <summary>
        /// The shared roots are set only in the static constructor and are handed out by the
        /// userRoot, systemRoot and acrobatRoot properties.
        /// </summary>
        internal static global::com.daltedor.common.win32.prefs.IPreferences _userRoot;

        internal static global::com.daltedor.common.win32.prefs.IPreferences _systemRoot;

        internal static global::com.daltedor.common.win32.prefs.IPreferences[] _acrobatRoots;
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void ensureInitialized()
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 162, 137, 104, 104, 117 })]
        private RegistryPreferences(RootKey root, string path)
        {
            this._parent = null;
            this._path = path;
            this._key = this.getRegistryKey(root, this._path, false);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 76, 97, 67, 105, 108, 167 })]
        private RegistryKey getRegistryKey(RootKey root, string path, bool create)
        {
            RegistryKey key = new RegistryKey(root, path);
            if (!key.exists() && create)
            {
                key.create();
            }
            return key;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(83)]
        public virtual bool valueExists(string valueName)
        {
            if (this._key.exists() && this._key.hasValue(valueName))  return true;
            return false;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 66, 137, 104, 120, 127, 5 })]
        private RegistryPreferences(RegistryPreferences parent, string subKey)
        {
            this._parent = parent;
            this._path = this._parent._key.makePath(subKey);
            this._key = this.getRegistryKey(this._parent._key.getRootKey(), this._path, true);
        }
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 66, 102, 38, 204, 43, 171, 105, 115, 115, 241, 61, 230, 46 })]
        static RegistryPreferences()
        {
            // Both roots share WINDOWS_ROOT_PATH and differ only in root key; isUserNode tells
            // them apart by the root key that _userRoot uses.
            _userRoot = new RegistryPreferences(global::ca.beq.util.win32.registry.RootKey.__n57bbced107a73ceeb04098c1, WINDOWS_ROOT_PATH);
            _systemRoot = new RegistryPreferences(global::ca.beq.util.win32.registry.RootKey.__n7b3a2ecf0bd69f7a81c42116, WINDOWS_ROOT_PATH);
            // Array order follows ACROBAT_ROOT_PATH_1, _2 and _3, all under the same root key as
            // _systemRoot and none created here.
            _acrobatRoots = new global::com.daltedor.common.win32.prefs.IPreferences[] { new RegistryPreferences(global::ca.beq.util.win32.registry.RootKey.__n7b3a2ecf0bd69f7a81c42116, ACROBAT_ROOT_PATH_1), new RegistryPreferences(global::ca.beq.util.win32.registry.RootKey.__n7b3a2ecf0bd69f7a81c42116, ACROBAT_ROOT_PATH_2), new RegistryPreferences(global::ca.beq.util.win32.registry.RootKey.__n7b3a2ecf0bd69f7a81c42116, ACROBAT_ROOT_PATH_3) };
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(52)]
        public virtual string absolutePath()
        {
            return this._key.getPath();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 128, 98, 110, 168, 103, 109, 99, 109, 14, 233, 69 })]
        public virtual string[] childrenNames()
        {
            // A missing key gives an empty array rather than an exception.
            if (!this._key.exists())
            {
                return new string[0];
            }
            global::java.util.ArrayList names = new global::java.util.ArrayList();
            // Collects the name of each direct subkey, in the order the library's iterator yields
            // them.
            Iterator iterator = this._key.subkeys();
            while (iterator.hasNext())
            {
                RegistryKey subkey = (RegistryKey)iterator.next();
                names.add(subkey.getName());
            }
            return (string[])names.toArray(new string[0]);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 98, 106, 163, 110 })]
        public virtual string get(string valueName, string def)
        {
            // A missing key, a missing value or a null RegistryValue all give def; otherwise the
            // result comes from getStringValue.
            if (!this.valueExists(valueName))
            {
                return def;
            }
            RegistryValue value = this._key.getValue(valueName);
            return value == null ? def : value.getStringValue();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 65, 67, 106, 163, 110 })]
        public virtual bool getBoolean(string valueName, bool def)
        {
            // The default is carried as 0 or 1, so both branches share one int-to-bool conversion
            // at the end.
            int defFlag = def ? 1 : 0;
            if (!this.valueExists(valueName))
            {
                return defFlag != 0;
            }
            RegistryValue value = this._key.getValue(valueName);
            // Only a stored Integer equal to 1 reads as true. putBoolean stores 1 or 0, and any
            // other number, such as 2, reads as false. Data that is not an Integer makes the cast
            // throw, with no fallback to def.
            return (value == null ? defFlag : (((java.lang.Integer)value.getData()).intValue() != 1 ? 0 : 1)) != 0;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 118, 130, 106, 163, 110 })]
        public virtual byte[] getByteArray(string valueName, byte[] def)
        {
            if (!this.valueExists(valueName))
            {
                return def;
            }
            RegistryValue value = this._key.getValue(valueName);
            // The stored data is returned as the byte array itself; data that is not a byte array
            // makes the cast throw.
            return value == null ? def : (byte[])value.getData();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 115, 66, 106, 164, 110, 105, 100, 115, 170 })]
        public virtual double getDouble(string valueName, double def)
        {
            if (!this.valueExists(valueName))
            {
                return def;
            }
            RegistryValue value = this._key.getValue(valueName);
            // The 16-byte buffer starts zeroed. putDouble stores 8 bytes, so a round trip fills
            // bytes 0 to 7 and getDouble(0) reads them back big-endian. Example: 1.0 is stored as
            // 3F F0 00 00 00 00 00 00 and read back as 1.0. Shorter data leaves the tail zero, and
            // data over 16 bytes overflows the buffer and throws.
            ByteBuffer buffer = ByteBuffer.allocate(16);
            if (value != null)
            {
                buffer.put((byte[])value.getData());
                return buffer.getDouble(0);
            }
            return def;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 111, 98, 106, 164, 110, 104, 100, 115, 170 })]
        public virtual float getFloat(string valueName, float def)
        {
            if (!this.valueExists(valueName))
            {
                return def;
            }
            RegistryValue value = this._key.getValue(valueName);
            // Same scheme with 8 bytes: putFloat stores 4 and getFloat(0) reads the first 4, so
            // 1.0f stored as 3F 80 00 00 reads back as 1.0f. More than 8 stored bytes overflow the
            // buffer and throw.
            ByteBuffer buffer = ByteBuffer.allocate(8);
            if (value != null)
            {
                buffer.put((byte[])value.getData());
                return buffer.getFloat(0);
            }
            return def;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 107, 130, 106, 131, 174, 159, 13, 130 })]
        public virtual int getInt(string valueName, int def)
        {
            if (!this.valueExists(valueName))
            {
                return def;
            }
            RegistryValue value = this._key.getValue(valueName);
            // Unlike the other typed getters, this one catches a failed cast and returns def. For
            // example, a name last written by putDouble holds a byte array, so getInt on it gives
            // def.
            try
            {
                return (value == null ? def : ((java.lang.Integer)value.getData()).intValue());
            }
            catch (global::System.Exception exception)
            {
                global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(exception, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
            }
            return def;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 103, 130, 106, 163, 110 })]
        public virtual long getLong(string valueName, long def)
        {
            if (!this.valueExists(valueName))
            {
                return def;
            }
            RegistryValue value = this._key.getValue(valueName);
            // Expects a Long, as written by putLong; other data makes the cast throw, with no
            // fallback.
            return (value == null ? def : ((java.lang.Long)value.getData()).longValue());
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(168)]
        public virtual bool isUserNode()
        {
            // Compares against the root key that _userRoot was built with. Children take their
            // parent's root key, so every node under userRoot also reports true.
            return java.lang.Object.instancehelper_equals(this._key.getRootKey(), RootKey.__n57bbced107a73ceeb04098c1);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 99, 98, 103, 109, 99, 109, 14, 233, 69 })]
        public virtual string[] keys()
        {
            // Lists this key's value names in the iterator's order; the target array is sized to
            // the list, so toArray fills it directly.
            global::java.util.ArrayList names = new global::java.util.ArrayList();
            Iterator iterator = this._key.values();
            while (iterator.hasNext())
            {
                RegistryValue value = (RegistryValue)iterator.next();
                names.add(value.getName());
            }
            return (string[])names.toArray(new string[names.size()]);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(185)]
        public virtual string name()
        {
            return this._key.getName();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(190)]
        public virtual IPreferences node(string pathName)
        {
            // Each call makes a new instance and creates the key if it is absent, so two calls
            // with the same name give distinct objects for one key. Call nodeExists first to probe
            // without writing.
            return new RegistryPreferences(this, pathName);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(195)]
        public virtual bool nodeExists(string pathName)
        {
            // Checks for a direct subkey without creating anything; a missing key here gives
            // false.
            if (this._key.exists() && this._key.hasSubkey(pathName))  return true;
            return false;
        }
        
        [global::IKVM.Attributes.LineNumberTable(200)]
        public virtual IPreferences parent()
        {
            return this._parent;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 91, 98, 117 })]
        public virtual void put(string valueName, string value)
        {
            // Each typed put pairs with the getter of the same type: put with get, putInt with
            // getInt, putLong with getLong, and putByteArray with getByteArray.
            RegistryKey key = this._key;
            key.setValue(new RegistryValue(valueName, value));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 90, 129, 67, 127, 1 })]
        public virtual void putBoolean(string valueName, bool value)
        {
            RegistryKey key = this._key;
            RegistryValue.__n3f1040d18b54b1c2cd1e4b5e();
            // Stores int 1 or 0, the form getBoolean expects.
            key.setValue(new RegistryValue(valueName, value ? 1 : 0));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 89, 162, 117 })]
        public virtual void putByteArray(string valueName, byte[] value)
        {
            RegistryKey key = this._key;
            key.setValue(new RegistryValue(valueName, value));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 87, 66, 104, 106, 127, 0 })]
        public virtual void putDouble(string valueName, double value)
        {
            // Eight bytes hold exactly one double, written big-endian, which matches getDouble's
            // read at offset 0.
            ByteBuffer buffer = ByteBuffer.allocate(8);
            buffer.putDouble(value);
            RegistryKey key = this._key;
            RegistryValue.__n3f1040d18b54b1c2cd1e4b5e();
            key.setValue(new RegistryValue(valueName, buffer.array()));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 86, 162, 104, 106, 127, 0 })]
        public virtual void putFloat(string valueName, float value)
        {
            // Four bytes hold exactly one float, written big-endian, which matches getFloat's read
            // at offset 0.
            ByteBuffer buffer = ByteBuffer.allocate(4);
            buffer.putFloat(value);
            RegistryKey key = this._key;
            RegistryValue.__n3f1040d18b54b1c2cd1e4b5e();
            key.setValue(new RegistryValue(valueName, buffer.array()));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 84, 130, 117 })]
        public virtual void putInt(string valueName, int value)
        {
            RegistryKey key = this._key;
            key.setValue(new RegistryValue(valueName, value));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 83, 162, 117 })]
        public virtual void putLong(string valueName, long value)
        {
            RegistryKey key = this._key;
            key.setValue(new RegistryValue(valueName, value));
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 81, 66, 111 })]
        public virtual void remove(string valueName)
        {
            RegistryKey key = this._key;
            // Deletes one named value; the key itself stays.
            key.deleteValue(valueName);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 80, 98, 123, 177, 110, 142 })]
        public virtual void removeNode()
        {
            // Only the user and system roots are guarded, compared by equals. Any other node,
            // including the acrobat roots, goes on to deletion.
            if (java.lang.Object.instancehelper_equals(this, _userRoot) || java.lang.Object.instancehelper_equals(this, _systemRoot))
            {
                string message = "Can't remove the root!";
                global::java.lang.Throwable.__n350b49d78442d68bfb57f494();
                throw new UnsupportedOperationException(message);
            }
            // A missing key makes this a no-op. After deletion this instance keeps its handle, so
            // its typed getters then return their defaults.
            if (this._key.exists())
            {
                this._key.delete();
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 77, 66, 125 })]
        public virtual void sync()
        {
            // Rebuilds the handle from the root key and _path without creating the key, and copies
            // no values in either direction.
            this._key = new RegistryKey(this._key.getRootKey(), this._path);
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        public static IPreferences userRoot
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return _userRoot;
            }
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        public static IPreferences systemRoot
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return _systemRoot;
            }
        }
        
        /// <summary>
        /// Returns the shared array itself, so changing an element changes it for every caller.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        public static IPreferences[] acrobatRoot
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return _acrobatRoots;
            }
        }

        /// <summary>The user root, under the name the preview code reads (the preview window shares its values there).</summary>
        public static IPreferences getInstance()
        {
            return _userRoot;
        }

        /// <summary>The user root, under the names the usage log (per-user id) and the provisioning store (prompt answers) read.</summary>
        public static IPreferences DefaultImpl => _userRoot;
        /// <summary>
        /// A third name for the same user root instance.
        /// </summary>
        public static IPreferences __nfdc8670cb45d1de3dd43e7e1 => _userRoot;
    }
}
