/*
 * Event pairs a type value with an optional data object, both fixed at construction and exposed
 * through getters and matching read-only properties.
 */
namespace com.daltedor.sharepoint.sidebar.events {
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using System;


[Signature("<Type:Ljava/lang/Object;>Ljava/lang/Object;")]
public class Event : java.lang.Object {

    
    
    [Signature("TType;")]
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private object _type;

    
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private object _data;

    
    [Signature("()TType;")]
    [LineNumberTable((ushort)21)]
    public virtual object getType()
    {
        return _type;
    }

    
    [LineNumberTable((ushort)26)]
    public virtual object getData()
    {
        return _data;
    }

    /// <summary>
    /// The type and data in property form.
    /// </summary>
    public object Type => getType();

    /// <summary>
    /// Mirrors getData and is null for events built with the one-argument constructor.
    /// </summary>
    public object Data => getData();

    
    [Signature("(TType;Ljava/lang/Object;)V")]
    [LineNumberTable(new byte[] {
        159, 139, 98, 137, 104, 104
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Event(object type, object data)
    {
        this._type = type;
        this._data = data;
    }

    
    /// <summary>
    /// Chains to the two-argument constructor with null data.
    /// </summary>
    [Signature("(TType;)V")]
    [LineNumberTable(new byte[] {
        159, 140, 130, 107
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Event(object type)
        : this(type, null)
    {

    }
}

}
