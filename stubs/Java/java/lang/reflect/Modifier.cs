// Stand-in for java.lang.reflect.Modifier (the Java class library, served by IKVM in the product).
using System;
using System.Reflection;

namespace java.lang.reflect
{
    public class Modifier : Object
    {
        public const int PUBLIC = 0x1, PRIVATE = 0x2, PROTECTED = 0x4, STATIC = 0x8, FINAL = 0x10, SYNCHRONIZED = 0x20,
            VOLATILE = 0x40, TRANSIENT = 0x80, NATIVE = 0x100, INTERFACE = 0x200, ABSTRACT = 0x400;

        public static bool isPublic(int mod) => (mod & PUBLIC) != 0;
        public static bool isStatic(int mod) => (mod & STATIC) != 0;
        public static bool isInterface(int mod) => (mod & INTERFACE) != 0;

        internal static int of(Type t)
        {
            int m = t.IsPublic || t.IsNestedPublic ? PUBLIC : t.IsNestedPrivate ? PRIVATE : t.IsNestedFamily ? PROTECTED : 0;
            if (t.IsInterface) m |= INTERFACE | ABSTRACT;
            else if (t.IsAbstract && t.IsSealed) m |= STATIC | FINAL;
            else if (t.IsAbstract) m |= ABSTRACT;
            else if (t.IsSealed) m |= FINAL;
            if (t.IsNested && !t.IsInterface && t.IsAbstract && t.IsSealed) m |= STATIC;
            return m;
        }

        internal static int of(FieldInfo f) =>
            access(f.IsPublic, f.IsPrivate, f.IsFamily || f.IsFamilyOrAssembly) | (f.IsStatic ? STATIC : 0) | (f.IsInitOnly || f.IsLiteral ? FINAL : 0);

        internal static int of(MethodBase m) =>
            access(m.IsPublic, m.IsPrivate, m.IsFamily || m.IsFamilyOrAssembly) | (m.IsStatic ? STATIC : 0) |
            (m.IsAbstract ? ABSTRACT : 0) | (m.IsFinal || (!m.IsVirtual && !m.IsConstructor && !m.IsStatic) ? FINAL : 0);

        private static int access(bool isPublic, bool isPrivate, bool isProtected) =>
            isPublic ? PUBLIC : isPrivate ? PRIVATE : isProtected ? PROTECTED : 0;
    }
}
