// Part of the stand-in for java.lang.reflect (the Java class library, served by IKVM in the product): reflection
// hands primitive values to Java code as java.lang.Integer/Boolean/... and takes them back the same way.
using System;

namespace java.lang.reflect
{
    internal static class Boxing
    {
        internal static object toJava(object value)
        {
            switch (value)
            {
                case int i: return Integer.valueOf(i);
                case bool b: return Boolean.valueOf(b);
                case long l: return Long.valueOf(l);
                case double d: return Double.valueOf(d);
                case float f: return Float.valueOf(f);
                case short s: return Short.valueOf(s);
                case byte b: return Byte.valueOf(b);
                case char c: return Character.valueOf(c);
                default: return value;
            }
        }

        internal static object fromJava(object value, Type type)
        {
            if (!type.IsPrimitive)
                return value;
            if (value == null) return Activator.CreateInstance(type);
            switch (value)
            {
                case Number n:
                    if (type == typeof(int)) return n.intValue();
                    if (type == typeof(long)) return n.longValue();
                    if (type == typeof(double)) return n.doubleValue();
                    if (type == typeof(float)) return n.floatValue();
                    if (type == typeof(short)) return n.shortValue();
                    if (type == typeof(byte)) return n.byteValue();
                    break;
                case Boolean b: return b.booleanValue();
                case Character c: return c.charValue();
            }
            return value;
        }

        internal static object[] fromJava(object[] args, global::System.Reflection.ParameterInfo[] parameters)
        {
            if (args == null) return new object[0];
            var result = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
                result[i] = i < parameters.Length ? fromJava(args[i], parameters[i].ParameterType) : args[i];
            return result;
        }
    }
}
