/*
 * Builds Predicate objects that test an IPropertiesBase item by named properties: a true flag, any
 * of several true flags, a false flag, or an exact string value. Each static factory only
 * constructs one nested class. That class stores the names and value given at creation and reads
 * the item anew on each evaluate call, so one predicate can be reused across many items. Every
 * nested class also has an evaluate(object) bridge that casts its argument to IPropertiesBase
 * before calling the typed evaluate, so an argument of another type fails with a cast exception.
 */
namespace com.daltedor.common.collections
{
    public class IPropertiesPred : java.lang.Object
    {
        public IPropertiesPred()
        {
        }

        /// <summary>
        /// The property name is captured once; the truth test itself is left to JTextUtil.isTrue at
        /// evaluation time.
        /// </summary>
        [IKVM.Attributes.Signature("(Ljava/lang/String;)Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/utils/IPropertiesBase;>;")]
        public static Predicate isTruePred(string propName)
        {
            return new IPropertiesPred.PredIsPropertyTrue(propName);
        }

        /// <summary>
        /// With no names given, the predicate holds an empty array and evaluates to false for every
        /// item.
        /// </summary>
        [IKVM.Attributes.Signature("([Ljava/lang/String;)Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/utils/IPropertiesBase;>;")]
        public static Predicate isAnyTruePred(params string[] propNames)
        {
            return new IPropertiesPred.PredIsAnyPropertyTrue(propNames);
        }

        /// <summary>
        /// Uses JTextUtil.isFalse, a separate call from isTrue, so the result is whatever that
        /// method decides rather than the negation of isTruePred.
        /// </summary>
        [IKVM.Attributes.Signature("(Ljava/lang/String;)Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/utils/IPropertiesBase;>;")]
        public static Predicate isFalsePred(string propName)
        {
            return new IPropertiesPred.PredIsPropertyFalse(propName);
        }

        /// <summary>
        /// Compares the property's string value with propValue through JTextUtil.nullEquals.
        /// </summary>
        [IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/lang/String;)Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/utils/IPropertiesBase;>;")]
        public static Predicate equalsPred(string propName, string propValue)
        {
            return new IPropertiesPred.PredPropertyEquals(propName, propValue);
        }

        [IKVM.Attributes.Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/utils/IPropertiesBase;>;")]
        public class PredIsPropertyTrue : java.lang.Object, Predicate
        {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            private string _propName;

            /// <summary>
            /// Stores the name without checking it; whatever was given is passed on to
            /// JTextUtil.isTrue at each evaluation.
            /// </summary>
            public PredIsPropertyTrue(string propname)
            {
                this._propName = propname;
            }

            public virtual bool evaluate(com.daltedor.utils.IPropertiesBase item)
            {
                return JTextUtil.isTrue(item, this._propName);
            }

            /// <summary>
            /// Bridge for callers holding the untyped Predicate; because of the cast, only
            /// IPropertiesBase items can be evaluated.
            /// </summary>
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
            public virtual bool evaluate(object obj)
            {
                return this.evaluate((com.daltedor.utils.IPropertiesBase)obj);
            }
        }

        [IKVM.Attributes.Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/utils/IPropertiesBase;>;")]
        public class PredIsAnyPropertyTrue : java.lang.Object, Predicate
        {
            /// <summary>
            /// Holds the very array passed in, not a copy, so a caller that passes an existing
            /// array and later changes its entries changes what the predicate checks.
            /// </summary>
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            private string[] _propNames;

            public virtual bool evaluate(com.daltedor.utils.IPropertiesBase item)
            {
                // Each stored name is checked with JTextUtil.isTrue; the first true one makes the
                // result true.
                foreach (string propName in this._propNames)
                {
                    if (JTextUtil.isTrue(item, propName))
                    {
                        return true;
                    }
                }
                return false;
            }

            public PredIsAnyPropertyTrue(params string[] propname)
            {
                this._propNames = propname;
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
            public virtual bool evaluate(object obj)
            {
                return this.evaluate((com.daltedor.utils.IPropertiesBase)obj);
            }
        }

        [IKVM.Attributes.Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/utils/IPropertiesBase;>;")]
        public class PredIsPropertyFalse : java.lang.Object, Predicate
        {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            private string _propName;

            /// <summary>
            /// Keeps the name for later calls to JTextUtil.isFalse; nothing is read from any item
            /// here.
            /// </summary>
            public PredIsPropertyFalse(string propname)
            {
                this._propName = propname;
            }

            public virtual bool evaluate(com.daltedor.utils.IPropertiesBase item)
            {
                return JTextUtil.isFalse(item, this._propName);
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
            public virtual bool evaluate(object obj)
            {
                return this.evaluate((com.daltedor.utils.IPropertiesBase)obj);
            }
        }

        [IKVM.Attributes.Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/utils/IPropertiesBase;>;")]
        public class PredPropertyEquals : java.lang.Object, Predicate
        {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            private string _propName;

            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            private string _propValue;

            /// <summary>
            /// Both strings are only stored; no lookup happens until evaluate.
            /// </summary>
            public PredPropertyEquals(string propname, string propValue)
            {
                this._propName = propname;
                this._propValue = propValue;
            }

            /// <summary>
            /// Calls getString on the item directly, so a null item throws before any comparison;
            /// the stored value is passed first and the item's value second.
            /// </summary>
            public virtual bool evaluate(com.daltedor.utils.IPropertiesBase viewItem)
            {
                return JTextUtil.nullEquals(this._propValue, viewItem.getString(this._propName));
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
            public virtual bool evaluate(object obj)
            {
                return this.evaluate((com.daltedor.utils.IPropertiesBase)obj);
            }
        }
    }
}
