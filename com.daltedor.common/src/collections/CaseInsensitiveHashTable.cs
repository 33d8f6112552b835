/*
 * Wraps java.util.Hashtable so that string keys are lowered through JTextUtil.toLower on every
 * put, get, containsKey and remove, so keys read back from the table come out lowered.
 */
namespace com.daltedor.common.collections
{
    [System.Serializable]
    [IKVM.Attributes.Signature("<V:Ljava/lang/Object;>Ljava/util/Hashtable<Ljava/lang/String;TV;>;")]
    public class CaseInsensitiveHashTable : java.util.Hashtable
    {
        private static object toLower(object key)
        {
            return key is string ? JTextUtil.toLower((string)key) : key;
        }

        [IKVM.Attributes.Signature("(Ljava/lang/String;TV;)TV;")]
        public virtual object put(string key, object value)
        {
            return base.put(JTextUtil.toLower(key), value);
        }

        public CaseInsensitiveHashTable()
        {
        }

        public CaseInsensitiveHashTable(int size) : base(size)
        {
        }

        /// <summary>
        /// Non-string keys are looked up unlowered.
        /// </summary>
        public override bool containsKey(object key)
        {
            return base.containsKey(toLower(key));
        }

        [IKVM.Attributes.Signature("(Ljava/lang/Object;)TV;")]
        public override object get(object key)
        {
            return base.get(toLower(key));
        }

        [IKVM.Attributes.Signature("(Ljava/lang/Object;)TV;")]
        public override object remove(object key)
        {
            return base.remove(toLower(key));
        }

        /// <summary>
        /// Reads each value from the source with its original key, then the typed put lowers the
        /// key. Two source keys that differ only in case, such as "Id" and "ID", land on one entry,
        /// and the one iterated last wins.
        /// </summary>
        [IKVM.Attributes.Signature("(Ljava/util/Map<+Ljava/lang/String;+TV;>;)V")]
        public override void putAll(java.util.Map m)
        {
            java.util.Iterator keys = m.keySet().iterator();
            while (keys.hasNext())
            {
                string key = (string)keys.next();
                this.put(key, m.get(key));
            }
        }

        /// <summary>
        /// Casts the key to string and forwards to the typed put, so untyped calls also lower the
        /// key.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
        public override object put(object obj1, object obj2)
        {
            return this.put((string)obj1, obj2);
        }

        [IKVM.Attributes.HideFromJava]
        protected CaseInsensitiveHashTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
