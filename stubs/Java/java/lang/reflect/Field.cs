// Stand-in for java.lang.reflect.Field (the Java class library, served by IKVM in the product), over a FieldInfo.
using System.Linq;
using System.Reflection;

namespace java.lang.reflect
{
    public sealed class Field : AccessibleObject
    {
        private readonly FieldInfo _field;

        internal Field(FieldInfo field) { _field = field; }

        public string getName() => _field.Name;
        public Class getType() => Class.forType(_field.FieldType);
        public Class getDeclaringClass() => Class.forType(_field.DeclaringType);
        public int getModifiers() => Modifier.of(_field);

        public object get(object obj) => Boxing.toJava(_field.GetValue(obj));
        public bool getBoolean(object obj) => (bool)_field.GetValue(obj);
        public int getInt(object obj) => (int)_field.GetValue(obj);
        public long getLong(object obj) => (long)_field.GetValue(obj);
        public void set(object obj, object value) => _field.SetValue(obj, Boxing.fromJava(value, _field.FieldType));
        public void setBoolean(object obj, bool value) => _field.SetValue(obj, value);
        public void setInt(object obj, int value) => _field.SetValue(obj, value);

        public annotation.Annotation getAnnotation(Class annotationClass) =>
            (_field.GetCustomAttributes(true).FirstOrDefault(a => annotationClass.type().IsInstanceOfType(a)) as annotation.Annotation);

        public override bool equals(object obj) => obj is Field f && f._field == _field;
        public override int hashCode() => _field.GetHashCode();
        public override string toString() => getType().getName() + " " + getDeclaringClass().getName() + "." + getName();
    }
}
