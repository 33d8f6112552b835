/*
 * Map-like contract, generic in K and V, where each key holds a Collection of V, as the signatures
 * of get, map and entrySet show. Some calls take a key and a single value (put, remove,
 * containsValue), while others take or return a key's whole collection (get, one-argument remove,
 * putAll with a collection). The key-less size, values, keySet and clear calls work across all
 * keys.
 */
namespace com.daltedor.common.collections
{
    using java.util;

    [global::IKVM.Attributes.Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/lang/Object;")]
    public interface MultiMap
    {
        [global::IKVM.Attributes.Signature("(TK;TV;)TV;")]
        object put(object obj1, object obj2);
        
        [global::IKVM.Attributes.Signature("(Ljava/lang/Object;Ljava/lang/Object;)TV;")]
        object remove(object obj1, object obj2);

        int size(object obj);

        int size();

        [global::IKVM.Attributes.Signature("(Ljava/lang/Object;)Ljava/util/Collection<TV;>;")]
        Collection get(object obj);

        bool containsValue(object obj);

        bool containsValue(object obj1, object obj2);

        [global::IKVM.Attributes.Signature("(Ljava/lang/Object;)Ljava/util/Collection<TV;>;")]
        Collection remove(object obj);
        
        [global::IKVM.Attributes.Signature("()Ljava/util/Collection<TV;>;")]
        Collection values();

        bool isEmpty();

        bool containsKey(object obj);

        /// <summary>
        /// Three putAll overloads: from a plain Map of K to V, from another MultiMap, or a whole
        /// collection under one key; only the last returns a boolean.
        /// </summary>
        [global::IKVM.Attributes.Signature("(Ljava/util/Map<+TK;+TV;>;)V")]
        void putAll(Map m);

        [global::IKVM.Attributes.Signature("(Lcom/daltedor/common/collections/MultiMap<+TK;+TV;>;)V")]
        void putAll(MultiMap mm);
        
        [global::IKVM.Attributes.Signature("(TK;Ljava/util/Collection<+TV;>;)Z")]
        bool putAll(object obj, Collection c);
        
        [global::IKVM.Attributes.Signature("(Ljava/lang/Object;)Ljava/util/Iterator<TV;>;")]
        Iterator iterator(object obj);

        void clear();

        [global::IKVM.Attributes.Signature("()Ljava/util/Set<TK;>;")]
        Set keySet();
        
        /// <summary>
        /// Each entry pairs a key with its whole Collection of V, not with single values.
        /// </summary>
        [global::IKVM.Attributes.Signature("()Ljava/util/Set<Ljava/util/Map$Entry<TK;Ljava/util/Collection<TV;>;>;>;")]
        Set entrySet();
        
        /// <summary>
        /// Gives the content as a Map from K to Collection of V.
        /// </summary>
        [global::IKVM.Attributes.Signature("()Ljava/util/Map<TK;Ljava/util/Collection<TV;>;>;")]
        Map map();

        /// <summary>
        /// Declared here so implementations supply equals and hashCode, which must agree with each
        /// other.
        /// </summary>
        bool equals(object obj);
        
        int hashCode();
    }
}
