/*
 * Keeps a java.util.HashSet of strings stored in the form returned by JTextUtil.toLower. Probes to
 * contains and remove are lowered the same way, and the bulk methods loop through those
 * single-item overrides. So every path compares lowered forms, and iterating the set yields the
 * lowered strings, not the spellings callers added.
 */
namespace com.daltedor.common.collections
{
    [System.Serializable]
    [IKVM.Attributes.Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
    public class CaseInsensitiveHashSet : java.util.HashSet
    {
        /// <summary>
        /// Only strings are lowered; any other object is returned unchanged and is compared as is
        /// against the stored lowered strings.
        /// </summary>
        private static object toLower(object key)
        {
            return key is string ? JTextUtil.toLower((string)key) : key;
        }

        public override bool contains(object key)
        {
            return base.contains(toLower(key));
        }

        /// <summary>
        /// Returns the base result, which is true only when the lowered form was not yet present;
        /// adding "ABC" after "abc" returns false.
        /// </summary>
        public virtual bool add(string key)
        {
            return base.add(JTextUtil.toLower(key));
        }

        public override bool remove(object o)
        {
            return base.remove(toLower(o));
        }

        public CaseInsensitiveHashSet()
        {
        }

        public CaseInsensitiveHashSet(int size) : base(size)
        {
        }

        /// <summary>
        /// Each element goes through the overridden contains, so it is lowered before lookup; the
        /// loop stops at the first miss, and an empty collection gives true.
        /// </summary>
        [IKVM.Attributes.Signature("(Ljava/util/Collection<*>;)Z")]
        public override bool containsAll(java.util.Collection c)
        {
            java.util.Iterator i = c.iterator();
            for (; i.hasNext(); )
            {
                object o = i.next();
                if (!contains(o))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Casts every element to string, so a non-string element fails after earlier elements were
        /// already added; the result is true if any add changed the set.
        /// </summary>
        [IKVM.Attributes.Signature("(Ljava/util/Collection<+Ljava/lang/String;>;)Z")]
        public override bool addAll(java.util.Collection c)
        {
            bool changed = false;
            java.util.Iterator i = c.iterator();
            while (i.hasNext())
            {
                string elem = (string)i.next();
                if (add(elem))
                    changed = true;
            }
            return changed;
        }

        [IKVM.Attributes.Signature("(Ljava/util/Collection<*>;)Z")]
        public override bool removeAll(java.util.Collection c)
        {
            bool changed = false;
            java.util.Iterator i = c.iterator();
            while (i.hasNext())
            {
                object elem = i.next();
                if (remove(elem))
                    changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Untyped entry point that casts to string and forwards to the typed add, so calls through
        /// java.util.Set also lower the key.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
        public override bool add(object obj)
        {
            return add((string)obj);
        }

        [IKVM.Attributes.HideFromJava]
        protected CaseInsensitiveHashSet(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
