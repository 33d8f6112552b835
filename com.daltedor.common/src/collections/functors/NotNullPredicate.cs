/*
 * A stateless, serializable predicate that accepts any non-null value. One instance is created in
 * the static constructor and shared through getInstance and the INSTANCE property; JPred.notNull
 * hands out that instance. The public constructor still allows separate instances. The
 * ISerializable members route .NET serialization through the Java serialization helpers, so the
 * object supports both mechanisms.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.lang;

namespace com.daltedor.common.collections.functors
{
    [System.Serializable]
    [SourceFile("NotNullPredicate.java")]
    [Implements(new string[] { "com.daltedor.common.collections.Predicate", "java.io.Serializable" })]
    [Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<TT;>;Ljava/io/Serializable;")]
    public sealed class NotNullPredicate : Object, Predicate, Serializable.__Interface, System.Runtime.Serialization.ISerializable
    {
        // Identifies the serialized form for Java serialization; changing it makes earlier
        // serialized instances unreadable.
        internal const long serialVersionUID = 7533784454832764388L;

        // Shared instance, set once when the class is first initialised.
        internal static Predicate instance;

        // Exposes the same shared instance to .NET callers and is hidden from the Java view.
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Predicate INSTANCE
        {
            [HideFromJava]
            get { return instance; }
        }

        [LineNumberTable(49)]
        [Signature("<T:Ljava/lang/Object;>()Lcom/daltedor/common/collections/Predicate<TT;>;")]
        public static Predicate getInstance()
        {
            return instance;
        }

        [LineNumberTable(new byte[] { 159, 129, 130, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotNullPredicate()
        {
        }

        [LineNumberTable(new byte[] { 159, 132, 66, 235, 54 })]
        static NotNullPredicate()
        {
            instance = new NotNullPredicate();
        }

        // True for every non-null reference and false only for null.
        [LineNumberTable(64)]
        [Signature("(TT;)Z")]
        public bool evaluate(object @object)
        {
            if (@object != null)
            {
                return true;
            }
            return false;
        }

        // Lets the predicate be passed where a java.io.Serializable is expected.
        [HideFromJava]
        public static implicit operator Serializable(NotNullPredicate predicate)
        {
            return Serializable.Cast(predicate);
        }

        // Writes the object's fields through the Java serialization helper when .NET serialization
        // asks for data.
        [HideFromJava]
        [System.Security.SecurityCritical]
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => global::ikvm.@internal.Serialization.writeObject((object)this, info);

        // Counterpart used when .NET deserializes: it restores the fields through the same helper.
        [HideFromJava]
        protected NotNullPredicate(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => global::ikvm.@internal.Serialization.readObject((object)this, info);
    }
}
