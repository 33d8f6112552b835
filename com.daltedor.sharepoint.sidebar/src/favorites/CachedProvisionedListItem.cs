/*
 * Caches the values, read-only flags and deleted flags of provisioned settings items in front of
 * the base ProvisionedListItem, and records a parent item for each item name. Every cache is a
 * static map, so all instances of all subclasses share it, keyed by setting key, path or item
 * name. Reads check the cache under _valuesLock, ask the base class outside the lock on a miss,
 * then store the answer. Writes update both the cache and the base class. delete empties every
 * cached value and flag, while parent links sit apart under _parentsLock.
 */
namespace com.daltedor.sharepoint.sidebar.favorites {

using System.Runtime.CompilerServices;
using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;


public abstract class CachedProvisionedListItem : com.daltedor.settings.ProvisionedListItem {
    /// <summary>
    /// Guards _values, _readOnlyKeys and _deletedKeys; the base-class calls in the methods below
    /// are made outside it.
    /// </summary>
    [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
    private static object _valuesLock;
    /// <summary>
    /// Maps each setting key to its cached value. A null value is stored as the nullValue sentinel
    /// so a cached null can be told apart from a missing entry, which HashMap.get also reports as
    /// null.
    /// </summary>
    [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
    [IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
    private static java.util.Map _values;
    /// <summary>
    /// Maps each path to a read-only answer, filled from the base class by isReadOnly and forced to
    /// TRUE by setReadOnly.
    /// </summary>
    [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
    [IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Boolean;>;")]
    private static java.util.Map _readOnlyKeys;
    /// <summary>
    /// Maps each path from getPath to the cached result of isDeleted.
    /// </summary>
    [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
    [IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Boolean;>;")]
    private static java.util.Map _deletedKeys;
    /// <summary>
    /// Separate lock for _parents, so parent lookups do not wait on the value caches.
    /// </summary>
    [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
    private static object _parentsLock;
    /// <summary>
    /// Maps item name from getName to its parent item; shared by all instances, so items with the
    /// same name share one entry.
    /// </summary>
    [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
    [IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/sharepoint/sidebar/favorites/CachedProvisionedListItem;>;")]
    private static java.util.Map _parents;
    /// <summary>
    /// Compared by reference only; new string makes it a distinct instance, so a real value with
    /// the same text is returned as is.
    /// </summary>
    [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
    private static string nullValue;

    [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
    protected internal static void ClassInit()
    {
    }
    
    [LineNumberTable(new byte[] {
        159, 114, 130, 109, 56, 182, 105
    }), MethodImpl(MethodImplOptions.NoInlining)]
    public override void setValue(string key, string value)
    {
        object __monitor;
        System.Threading.Monitor.Enter(__monitor = _valuesLock);
        try
        {
            // The cache is written before the base call, so if base.setValue throws, the cache
            // still holds the new value.
            _values.put(key, (object) value == null ? nullValue : value);
        }
        finally{System.Threading.Monitor.Exit(__monitor);}
        base.setValue(key, value);
    }

    
    
    
    [LineNumberTable(new byte[] {
        159, 139, 98, 107, 107, 107, 139, 107, 
        139, 255, 38, 54
    })]
    static CachedProvisionedListItem()
    {
        _valuesLock = new java.lang.Object();
        _values = new java.util.HashMap();
        _readOnlyKeys = new java.util.HashMap();
        _deletedKeys = new java.util.HashMap();
        _parentsLock = new java.lang.Object();
        _parents = new java.util.HashMap();
        nullValue = new string("---null---".ToCharArray());
    }

    [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
        159, 136, 98, 107
    })]
    public CachedProvisionedListItem(com.daltedor.settings.ISettingsProvider provider, string name) : 
        base(provider, name)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
        159, 135, 130, 109, 100, 149, 242, 60, 
        246, 70
    })]
    protected internal virtual void setParent(com.daltedor.sharepoint.sidebar.favorites.CachedProvisionedListItem parent)
    {
        object __monitor;
        System.Threading.Monitor.Enter(__monitor = _parentsLock);
        try
        {
            // A null parent removes the link, after which getParent returns null.
            if (parent != null)
            {
                _parents.put(getName(), parent);
            }
            else
            {
                _parents.remove(getName());
            }
        }
        finally{System.Threading.Monitor.Exit(__monitor);}
    }

    [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
        159, 132, 66, 109, 63, 3
    })]
    public virtual com.daltedor.sharepoint.sidebar.favorites.CachedProvisionedListItem getParent()
    {
        object __monitor;
        System.Threading.Monitor.Enter(__monitor = _parentsLock);
        try
        {
            // Returns null when no parent is recorded for this name.
            return (com.daltedor.sharepoint.sidebar.favorites.CachedProvisionedListItem)_parents.get(getName());
        }
        finally{System.Threading.Monitor.Exit(__monitor);}
    }

    [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
        159, 131, 161, 67, 141, 107, 107, 235, 
        60, 246, 70, 104
    })]
    public override void delete(bool force)
    {
        object __monitor;
        System.Threading.Monitor.Enter(__monitor = _valuesLock);
        try
        {
            // Clears entries for all keys and paths, not only this item's; later reads refill them
            // from the base class.
            _deletedKeys.clear();
            _values.clear();
            _readOnlyKeys.clear();
        }
        finally{System.Threading.Monitor.Exit(__monitor);}
        base.delete(force);
    }

    [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
        159, 128, 130, 109, 119, 100, 240, 61, 
        248, 69, 104, 110, 56, 184
    })]
    public override bool isDeleted()
    {
        object __monitor;
        System.Threading.Monitor.Enter(__monitor = _valuesLock);
        try
        {
            // A hit returns at once; a miss (null) falls through to the base check made outside
            // the lock.
            java.lang.Boolean value = (java.lang.Boolean)_deletedKeys.get(getPath());
            if (value != null)
            {
                return value.booleanValue();
            }
        }
        finally{System.Threading.Monitor.Exit(__monitor);}
        bool deleted = base.isDeleted();
        object __monitor2;
        System.Threading.Monitor.Enter(__monitor2 = _valuesLock);
        try
        {
            // The result is cached even when false and stays until delete clears the map.
            _deletedKeys.put(getPath(), java.lang.Boolean.valueOf(deleted));
        }
        finally{System.Threading.Monitor.Exit(__monitor2);}
        return deleted;
    }

    [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
        159, 124, 66, 109, 114, 100, 240, 61, 
        248, 69, 105, 110, 51, 184
    })]
    public override bool isReadOnly(string path)
    {
        object __monitor;
        System.Threading.Monitor.Enter(__monitor = _valuesLock);
        try
        {
            // A hit returns the cached flag; a miss asks the base class below and caches its
            // answer for this path.
            java.lang.Boolean value = (java.lang.Boolean)_readOnlyKeys.get(path);
            if (value != null)
            {
                return value.booleanValue();
            }
        }
        finally{System.Threading.Monitor.Exit(__monitor);}
        bool readOnly = base.isReadOnly(path);
        object __monitor2;
        System.Threading.Monitor.Enter(__monitor2 = _valuesLock);
        try
        {
            _readOnlyKeys.put(path, java.lang.Boolean.valueOf(readOnly));
        }
        finally{System.Threading.Monitor.Exit(__monitor2);}
        return readOnly;
    }

    [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
        159, 121, 130, 104, 109, 51, 182
    })]
    public override void setReadOnly(string path)
    {
        // Base first: if it throws, no TRUE flag is cached.
        base.setReadOnly(path);
        object __monitor;
        System.Threading.Monitor.Enter(__monitor = _valuesLock);
        try
        {
            _readOnlyKeys.put(path, java.lang.Boolean.TRUE);
        }
        finally{System.Threading.Monitor.Exit(__monitor);}
    }

    [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
        159, 119, 130, 109, 114, 100, 246, 61, 
        248, 69, 105, 110, 56, 184
    })]
    public override string getValue(string key)
    {
        object __monitor;
        System.Threading.Monitor.Enter(__monitor = _valuesLock);
        try
        {
            // Null here means no entry, while a cached null is the sentinel, mapped back by the
            // reference check below. Example: after setValue(k, null), _values holds nullValue and
            // getValue(k) returns null without calling the base class.
            string s = (string)_values.get(key);
            if (s != null)
            {
                return (object) s == (object) nullValue ? null : s;
            }
        }
        finally{System.Threading.Monitor.Exit(__monitor);}
        // Loaded outside the lock, so another thread may set the key meanwhile.
        string newValue = base.getValue(key);
        object __monitor2;
        System.Threading.Monitor.Enter(__monitor2 = _valuesLock);
        try
        {
            // Fills only if still absent, so a value written by a concurrent setValue is kept; the
            // caller still gets the base value it read.
            if (_values.get(key) == null)
            {
                _values.put(key, (object) newValue == null ? nullValue : newValue);
            }
        }
        finally{System.Threading.Monitor.Exit(__monitor2);}
        return newValue;
    }

    [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
        159, 115, 66, 105, 107
    })]
    protected internal virtual void setValueIfExists(string key, string value)
    {
        // Values that JTextUtil.notEmpty rejects are skipped, leaving both the cache and the base
        // untouched.
        if (com.daltedor.common.JTextUtil.notEmpty(value))
        {
            setValue(key, value);
        }
    }

    /// <summary>
    /// Subclasses must supply this; the body here only throws AbstractMethodError if it is reached.
    /// </summary>
    [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Abstract)]
    internal virtual string getNamePrefix()
    {
        throw new java.lang.AbstractMethodError("com.daltedor.sharepoint.sidebar.favorites.CachedProvisionedListItem.getNamePrefix()Ljava.lang.String;");
    }
}

}
