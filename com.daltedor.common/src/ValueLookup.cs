/*
 * Lookup that is generic in Key and Value: getValue maps a key to a value, and both are typed
 * object in C#.
 */
namespace com.daltedor.common
{
    [global::IKVM.Attributes.Signature("<Key:Ljava/lang/Object;Value:Ljava/lang/Object;>Ljava/lang/Object;")]
    public interface ValueLookup
    {
        [global::IKVM.Attributes.Signature("(TKey;)TValue;")]
        object getValue(object obj);
    }
}
