// Stand-in for ikvm.internal.AnnotationAttributeBase (IKVM's runtime): base of the .NET attributes that carry Java
// annotations. Values come from the definition array, from setters, or from the annotation interface's defaults.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ikvm.@internal
{
    public abstract class AnnotationAttributeBase : Attribute, java.lang.annotation.Annotation
    {
        private readonly java.lang.Class _annotationType;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        protected AnnotationAttributeBase(java.lang.Class annotationType) { _annotationType = annotationType; }

        public java.lang.Class annotationType() => _annotationType;

        /// <summary>Definition layout: tag 64, type descriptor, then name/value pairs.</summary>
        protected void setDefinition(object[] definition)
        {
            for (int i = 2; i + 1 < definition.Length; i += 2) _values[(string)definition[i]] = decode(definition[i + 1]);
        }

        protected void setValue(string name, object value) { _values[name] = toJava(value); }

        protected object getValue(string name)
        {
            if (_values.TryGetValue(name, out object value)) return value;
            var m = _annotationType.type().GetMethod(name, Type.EmptyTypes);
            var def = m?.GetCustomAttribute<IKVM.Attributes.AnnotationDefaultAttribute>();
            return def == null ? null : decode(def.DefaultValue);
        }

        protected bool getBooleanValue(string name)
        {
            object value = getValue(name);
            return value is java.lang.Boolean b ? b.booleanValue() : value is bool x && x;
        }

        /// <summary>Decodes a value as the compiler encodes it: 'e' enum constants, '[' arrays, 'c' classes; other
        /// values stand for themselves.</summary>
        internal static object decode(object encoded)
        {
            if (!(encoded is object[] arr) || arr.Length == 0 || !(arr[0] is byte tag)) return encoded;
            switch ((char)tag)
            {
                case 'e':
                    return java.lang.Enum.valueOf(java.lang.Class.forName(descriptorToName((string)arr[1])), (string)arr[2]);
                case '[':
                    var items = new object[arr.Length - 1];
                    for (int i = 1; i < arr.Length; i++) items[i - 1] = decode(arr[i]);
                    return items;
                case 'c':
                    return java.lang.Class.forName(descriptorToName((string)arr[1]));
                default:
                    return encoded;
            }
        }

        private static string descriptorToName(string descriptor)
        {
            string d = descriptor.StartsWith("L") && descriptor.EndsWith(";") ? descriptor.Substring(1, descriptor.Length - 2) : descriptor;
            int comma = d.IndexOf(',');
            if (comma >= 0) d = d.Substring(0, comma);
            return d.Replace('/', '.');
        }

        /// <summary>A .NET __Enum value nested in a Java enum class becomes that class's constant.</summary>
        private static object toJava(object value)
        {
            if (value is Enum e && e.GetType().DeclaringType is Type outer && typeof(java.lang.Enum).IsAssignableFrom(outer))
                return java.lang.Enum.valueOf(java.lang.Class.forType(outer), e.ToString());
            return value;
        }
    }
}
