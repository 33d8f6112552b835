/*
 * Converts objects whose types carry JsonObjectAttribute into string-keyed dictionaries and back,
 * using reflection over public instance properties. Serialization recurses through arrays and
 * marked types and leaves other values as they are. Deserialization creates the target type and
 * copies matching keys into properties. It recurses into nested marked types and dictionary array
 * elements, then coerces values to each property's type through SetValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.metadata
{
    class JsonSerializer {
        /// <summary>
        /// Returns true when the type or a base type carries JsonObjectAttribute, because inherited
        /// attributes are included.
        /// </summary>
        private static bool isJsonObjType(Type type) {
            object[] attr = type.GetCustomAttributes(typeof(JsonObjectAttribute), true);
            foreach (object a in attr) {
                if (a is JsonObjectAttribute) return true;
            }
            return false;
        }

        private static object serialize_i(object obj) {
			if (obj == null) return null;

            Type type = obj.GetType();

            // An array becomes an object[] of converted elements, so an int[] becomes an object[]
            // of boxed ints.
            if (obj is Array) {
                ArrayList list = new ArrayList();
                foreach (object item in (Array) obj)
                    list.Add(serialize_i(item));
                return list.ToArray();
            } 

			if (!isJsonObjType(type)) 
				return obj;

			var json = ExtJson.CreateJsonObj();
	
			serialize_i(obj, json);
			return json;
        }

        private static void serialize_i(object obj, IDictionary<string, object> json) {
            Type type = obj.GetType();
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo p in properties) {
                try {
                    object v = serialize_i(p.GetValue(obj, null));
                    // A null result is skipped, so its key is absent rather than null. The empty
                    // catch drops any property whose getter throws or whose name is already
                    // present.
                    if (v != null) json.Add(p.Name, v);
                } catch {}
            }
        }

        public static IDictionary<string, object> serialize<T>(T t) {
			IDictionary<string, object> result = ExtJson.CreateJsonObj();
			// Checks the declared T, not the runtime type; if T is not marked, the result is an
			// empty dictionary.
			if (isJsonObjType(typeof(T)))
				serialize_i(t, result);
			return result;
		}

        /// <summary>
        /// SetValue finds this method by name through reflection, so renaming it breaks array
        /// deserialization.
        /// </summary>
        public static T[] convertArray<T>(object[] arr) {
            return Array.ConvertAll<object, T>(arr, delegate(object o) { return (T)o; });
        }

		private static void SetValue(PropertyInfo info, object instance, object value) {
			var type = info.PropertyType;
			if (type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>))) {
				type = new NullableConverter(info.PropertyType).UnderlyingType;
			}
			if(type.IsArray) {
				var elementType = value.GetType().GetElementType();
				// An object[] from deserialize is converted to the property's element type, e.g.
				// object[]{1,2} becomes int[] for an int[] property; each element is cast, not
				// converted.
				if (elementType.Equals(typeof(object))) {
					MethodInfo method_convert = MethodBase.GetCurrentMethod().DeclaringType.GetMethod("convertArray");
					MethodInfo generic = method_convert.MakeGenericMethod(type.GetElementType());

					info.SetValue(instance, generic.Invoke(null, new object[] { value }), null);
				} else info.SetValue(instance, value, null);
			} else info.SetValue(instance, Convert.ChangeType(value, type), null);
		}

        private static object deserialize(IDictionary<string, object> json, Type type) {
            // Uses the type's parameterless constructor; a null instance skips all property
            // copying and is returned as is.
            object instance = type.Assembly.CreateInstance(type.FullName);
            if (instance != null) {
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
                    object val;
                    json.TryGetValue(p.Name, out val);
                    // A missing or null key leaves the property at its constructed value.
                    if (val != null) {
                        if (p.PropertyType.IsArray) {
							var list = new ArrayList();
                            foreach (object o in (Array) val) {
                                if (o is IDictionary<string, object>)
									list.Add(deserialize(o as IDictionary<string, object>, p.PropertyType.GetElementType()));
								else
									list.Add(o);
                            }
							val = list.ToArray();
                        }
						else if (isJsonObjType(p.PropertyType))
							val = deserialize(val as IDictionary<string, object>, p.PropertyType);
						if (val != null)
							SetValue(p, instance, val);
                    }
                }
            }
            return instance;
        }

        public static T deserialize<T>(IDictionary<string, object> json) {
            return (T)deserialize(json, typeof(T));
        }
    }
}
