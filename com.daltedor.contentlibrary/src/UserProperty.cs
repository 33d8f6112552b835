/*
 * Holds one immutable named, typed value. create returns null instead of an instance when the
 * value is null.
 */
namespace com.daltedor.contentlibrary {

using System;

public class UserProperty {

    private readonly String _name;
    private readonly UserPropertyType _type;
    private readonly Object _val;

    /// <summary>
    /// Profile lookups rely on a null result to mean the property is absent.
    /// </summary>
    public static UserProperty create(String name , Object val , UserPropertyType type) {
        return val != null ? new UserProperty(name , val , type) : null;
    }

    protected UserProperty(String name , Object val , UserPropertyType type) {
        _name = name;
        _val = val;
        _type = type;
    }

    public String getName() {
        return _name;
    }

    public UserPropertyType getType() {
        return _type;
    }

    public Object getValue() {
        return _val;
    }
}
}
