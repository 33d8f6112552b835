/*
 * Reaches through private reflection into an object's configuration element and rewrites one
 * attribute in that element's name/value array. setConfigurationAttributeValue walks a fixed
 * chain: the object's getConfigurationElement gives a ConfigurationElementHandle, whose own
 * getConfigurationElement gives a ConfigurationElement, whose getPropertiesAndValue gives the
 * array. getMethodFromObject finds each method, and every reflective call passes the one CallerID
 * that getCallerID creates lazily. The static Log initializer also calls getCallerID, so the first
 * use of the class creates that instance.
 */
namespace com.daltedor.common
{
    using System.Runtime.CompilerServices;
    using global::ikvm.@internal;
    using global::java.lang;
    using global::java.lang.reflect;
    using global::org.eclipse.core.@internal.registry;

    public class JReflectUtil : global::java.lang.Object
    {
        static JReflectUtil()
        {
        }

        /// <summary>
        /// The same method name is looked up twice: once on the caller's object and once on the
        /// handle it returns.
        /// </summary>
        private const string GET_ELEMENT_METHOD = "getConfigurationElement";

        private const string GET_PROPS_METHOD = "getPropertiesAndValue";

        private static CallerID callerID;

        private static global::java.util.logging.Logger Log = global::java.util.logging.Logger.getLogger(ClassLiteral<JReflectUtil>.Value.getName(), JReflectUtil.getCallerID());

        /// <summary>
        /// Returns false without logging when o or newValue is null. Any failure in the chain is
        /// logged and also gives false, including a null Method, which fails at setAccessible.
        /// </summary>
        public static bool setConfigurationAttributeValue(object o, string attrName, string newValue)
        {
            int succeeded = 0;
            if (o != null && newValue != null)
            {
                try
                {
                    Method method = JReflectUtil.getMethodFromObject(o, "getConfigurationElement");
                    method.setAccessible(true);
                    // setAccessible must come before invoke, so that non-public methods can be
                    // called.
                    ConfigurationElementHandle configurationElementHandle = (ConfigurationElementHandle)method.invoke(o, new object[0], JReflectUtil.getCallerID());
                    Method method2 = JReflectUtil.getMethodFromObject(configurationElementHandle, "getConfigurationElement");
                    method2.setAccessible(true);
                    ConfigurationElement configurationElement = (ConfigurationElement)method2.invoke(configurationElementHandle, new object[0], JReflectUtil.getCallerID());
                    Method method3 = JReflectUtil.getMethodFromObject(configurationElement, "getPropertiesAndValue");
                    method3.setAccessible(true);
                    string[] propertiesAndValues = (string[])method3.invoke(configurationElement, new object[0], JReflectUtil.getCallerID());
                    // The array holds name/value pairs, as in {"name", "A", "id", "7"}, so names
                    // sit at even indexes and each value at the following index.
                    for (int i = 0; i < propertiesAndValues.Length; i += 2)
                    {
                        if (global::java.lang.String.instancehelper_equalsIgnoreCase(propertiesAndValues[i], attrName))
                        {
                            propertiesAndValues[i + 1] = newValue;
                            // Only the first name that matches case-insensitively is replaced.
                            break;
                        }
                    }
                    // Success means only that the chain was read. It is still true when no name
                    // matched attrName.
                    succeeded = 1;
                }
                catch (global::System.Exception ex)
                {
                    JReflectUtil.Log.log(global::java.util.logging.Level.SEVERE, "Exception caught while setting attribute value.", ex);
                }
            }
            return succeeded != 0;
        }

        /// <summary>
        /// Tries getDeclaredMethod first, which finds any method declared on the runtime class
        /// itself, private ones included. If that fails, it tries getMethod, which finds public
        /// methods, inherited ones included. Only parameterless methods are matched.
        /// </summary>
        private static Method getMethodFromObject(object o, string method)
        {
            try
            {
                return global::java.lang.Object.instancehelper_getClass(o).getDeclaredMethod(method, new Class[0], JReflectUtil.getCallerID());
            }
            catch (global::System.Exception ex)
            {
                try
                {
                    return global::java.lang.Object.instancehelper_getClass(o).getMethod(method, new Class[0], JReflectUtil.getCallerID());
                }
                catch (global::System.Exception)
                {
                }
                // If both lookups fail, only the exception from the first lookup is logged, and
                // callers get null.
                JReflectUtil.Log.log(global::java.util.logging.Level.SEVERE, "Exception caught while getting method " + method + ".", ex);
                return null;
            }
        }

        /// <summary>
        /// Treats each primitive type and its wrapper class alike. Boolean gives true, not false;
        /// int, long and double give zero, and any other type, for example float or String, gives
        /// null.
        /// </summary>
        public static object getDefault(Class type)
        {
            if (Boolean.TYPE == type || global::java.lang.Object.instancehelper_equals(ClassLiteral<Boolean>.Value, type))
            {
                return Boolean.valueOf(true);
            }
            if (Integer.TYPE == type || global::java.lang.Object.instancehelper_equals(ClassLiteral<Integer>.Value, type))
            {
                return Integer.valueOf(0);
            }
            if (Long.TYPE == type || global::java.lang.Object.instancehelper_equals(ClassLiteral<Long>.Value, type))
            {
                return Long.valueOf(0L);
            }
            if (Double.TYPE == type || global::java.lang.Object.instancehelper_equals(ClassLiteral<Double>.Value, type))
            {
                return Double.valueOf(0.0);
            }
            return null;
        }

        /// <summary>
        /// Uses the same declared-then-public lookup order and the same logging as
        /// getMethodFromObject, but for fields.
        /// </summary>
        private static Field getFieldFromObject(object o, string field)
        {
            try
            {
                return global::java.lang.Object.instancehelper_getClass(o).getDeclaredField(field, JReflectUtil.getCallerID());
            }
            catch (global::System.Exception ex)
            {
                try
                {
                    return global::java.lang.Object.instancehelper_getClass(o).getField(field, JReflectUtil.getCallerID());
                }
                catch (global::System.Exception)
                {
                }
                JReflectUtil.Log.log(global::java.util.logging.Level.SEVERE, "Exception caught while getting field " + field + ".", ex);
                return null;
            }
        }

        /// <summary>
        /// The match is case-insensitive, so a stored "Name" or "NAME" entry is also replaced.
        /// </summary>
        public static bool setConfigurationName(object o, string newValue)
        {
            return JReflectUtil.setConfigurationAttributeValue(o, "name", newValue);
        }

        internal static CallerID getCallerID()
        {
            if (JReflectUtil.callerID == null)
            {
                JReflectUtil.callerID = new JReflectUtil.CallerIDImpl();
            }
            return JReflectUtil.callerID;
        }

        private sealed class CallerIDImpl : CallerID
        {
            internal CallerIDImpl()
            {
            }
        }
    }
}
