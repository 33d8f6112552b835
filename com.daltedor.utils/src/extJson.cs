/*
 * Builds, reads and serializes JSON that is held as nested IDictionary<string, object> trees with
 * object[] arrays, using JavaScriptSerializer for the text form. The path-based getters all go
 * through get(dict, path, useDot), which walks dot-separated segments through nested dictionaries.
 * The typed getters then cast the result or fall back to a default. The object-typed overloads
 * take an untyped JSON value and cast it to a dictionary first. The builder helpers return either
 * the same dictionary, for chaining, or the child they create.
 */
using System;
using System.Collections.Generic;

using Daltedor.Web.Script.Serialization;


using com.daltedor.utils.log;


namespace com.daltedor.utils
{
    public static class ExtJson
    {
        public static IDictionary<string, object> Add(this IDictionary<string, object> that, string key, object val)
        {
            // Add throws on a key that already exists. The dictionary is returned so calls can be
            // chained, as in CreateJsonObj().Add("a", 1).Add("b", 2).
            that.Add(key, val);
            return that;
        }

        public static IDictionary<string, object> CreateJsonObj()
        {
            return new Dictionary<string, object>();
        }

        public static IDictionary<string, object> CreateJsonObj(this IDictionary<string, object> that, string key)
        {
            var newDict = new Dictionary<string, object>();
            // Replaces any existing value at key. The child is returned rather than the parent, so
            // chained calls continue inside the new object.
            that[key] = newDict;
            return newDict;
        }

        public static IDictionary<string, object> setMetadata(this IDictionary<string, object> that, string type)
        {
            var metadata = new Dictionary<string, object>();
            // Produces {"__metadata": {"type": type}}, replaces any earlier metadata and returns
            // the parent.
            that["__metadata"] = metadata;
            metadata["type"] = type;
            return that;
        }

        public static string toJsonString(this IDictionary<string, object> dict)
        {
            if (dict == null)
                return string.Empty;
            var serializer = new JavaScriptSerializer();
            return serializer.Serialize(dict);
        }

        public static string toJsonArrayString(this IDictionary<string, object> dict, string path)
        {
            if (dict == null)
                return string.Empty;
            var serializer = new JavaScriptSerializer();
            // Serializes only the array found at path, not the whole dictionary.
            var arr = dict.getArray(path);
            return serializer.Serialize(arr);
        }

        public static string toJsonString(this object[] array)
        {
            var serializer = new JavaScriptSerializer();
            return serializer.Serialize(array);
        }

        public static IDictionary<string, object> readJson(this string jsonText)
        {
            // The as cast gives null when the text parses to something other than an object, such
            // as an array.
            return jsonText.readJsonText() as IDictionary<string, object>;
        }

        public static object[] readJsonArray(this string jsonText)
        {
            return jsonText.readJsonText() as object[];
        }

        public static object readJsonText(this string jsonText)
        {
            var serializer = new JavaScriptSerializer();
            return JavaScriptSerializer.Evaluate(serializer.DeserializeObjectInternal(jsonText), true);
        }

        public static string getString(IDictionary<string, object> obj)
        {
            return new JavaScriptSerializer().Serialize(obj);
        }

        public static string getString(this IDictionary<string, object> dict, string jsonPath)
        {
            return dict.getString(jsonPath, true);
        }

        public static string getString(this IDictionary<string, object> dict, string jsonPath, bool useDotForGettingNestedValues)
        {
            return dict.get(jsonPath, useDotForGettingNestedValues) as string;
        }

        public static object[] getArray(this IDictionary<string, object> dict, string jsonPath)
        {
            return dict.get(jsonPath) as object[];
        }

        public static IDictionary<string, object> getJsonObj(this IDictionary<string, object> dict, string jsonPath)
        {
            return dict.get(jsonPath) as IDictionary<string, object>;
        }

        public static object get(this IDictionary<string, object> dict, string jsonPath)
        {
            return dict.get(jsonPath, true);
        }

        public static bool getBool(this IDictionary<string, object> dict, string jsonPath)
        {
            var v = dict.get(jsonPath);
            // Only a boxed true counts; a missing key, the string "true" or a number all give
            // false.
            return v is bool && (bool)v;
        }

        public static int getInt(this IDictionary<string, object> dict, string jsonPath)
        {
            // Narrowing cast of the long result, which defaults to 0 like getLong.
            return (int)getLong(dict, jsonPath);
        }

        public static long getLong(this IDictionary<string, object> dict, string jsonPath)
        {
            return getLong(dict, jsonPath, 0);
        }

        public static long getLong(this IDictionary<string, object> dict, string jsonPath, long defValue)
        {
            var v = dict.get(jsonPath);
            // Accepts a boxed long or int; any other type, such as a double or a string, and a
            // missing key give defValue.
            return v != null ? (v is long ? (long)v : (v is int ? (int)v : defValue)) : defValue;
        }

        public static object readJsonObject(string jsonText)
        {
            return jsonText.readJsonText();
        }

        public static string[] getKeys(object dict)
        {
            // The explicit cast throws InvalidCastException when dict is some other type.
            return ((IDictionary<string, object>)dict).Keys.toArray();
        }

        public static string getValue(object dict, string key)
        {
            // A missing key gives an empty string, and a present value is turned into text with
            // ToString.
            return ((IDictionary<string, object>)dict).ContainsKey(key) ? ((IDictionary<string, object>)dict)[key].ToString() : string.Empty;
        }

        public static object getJsonValue(object dict, string key)
        {
            return ((IDictionary<string, object>)dict).ContainsKey(key) ? ((IDictionary<string, object>)dict)[key] as IDictionary<string, object> : null;
        }

        public static string[] getArrayValue(object dict, string key)
        {
            var obj = dict as IDictionary<string, object>;
            var lst = new List<string>();
            if (obj != null)
            {
                // Non-dictionary input, a missing key or a non-array value all give an empty
                // result; null elements are skipped.
                if (obj.ContainsKey(key) && obj[key] is object[])
                {
                    object[] arr = (object[])obj[key];
                    foreach (object el in arr)
                    {
                        if (el != null)
                            lst.Add(el.ToString());
                    }
                }
            }
            return lst.toArray();
        }

        public static string getString(object dict, string jsonPath, bool useDotForGettingNestedValues)
        {
            var dictionary = (IDictionary<string, object>)dict;
            return dictionary.get(jsonPath, useDotForGettingNestedValues) as string;
        }

        public static object[] getJsonArray(object jsonObj, string path)
        {
            return getArray((IDictionary<string, object>)jsonObj, path);
        }

        public static object get(this IDictionary<string, object> dict, string jsonPath, bool useDotForGettingNestedValues)
        {
            if (dict == null || string.IsNullOrEmpty(jsonPath))
                return null;
            var currentDict = dict;
            // With dots enabled, "a.b.c" walks a and then b as nested dictionaries and finally
            // reads c from b. A missing or non-dictionary segment returns null. With dots off, or
            // when there is no dot, the whole string is one key.
            if (useDotForGettingNestedValues && jsonPath.IndexOf('.') != -1)
            {
                var path = jsonPath.Split('.');
                for (int i = 0; i < path.Length - 1; i++)
                {
                    object v;
                    if (currentDict.TryGetValue(path[i], out v) && v is IDictionary<string, object>)
                        currentDict = (IDictionary<string, object>)v;
                    else
                        return null;
                }
                jsonPath = path[path.Length - 1];
            }
            object value;
            currentDict.TryGetValue(jsonPath, out value);
            return value;
        }

        public static string toJsonGuid(this string guid)
        {
            // Strips braces from both ends and lowercases, so "{AB-12}" becomes "ab-12".
            return guid.Trim('{', '}').ToLowerInvariant();
        }

        public static string fromJsonGuid(this string guid)
        {
            // Adds braces unless the text already starts with '{'. Input rejected by
            // CultureUtils.NotEmpty is returned unchanged, with null becoming an empty string.
            return CultureUtils.NotEmpty(guid) && guid[0] != '{' ? "{" + guid + "}" : guid ?? string.Empty;
        }

        public static string toJsonString(this bool val)
        {
            // bool.ToString gives "True" or "False", and the result is lowercased to match JSON
            // literals.
            return val.ToString().ToLowerInvariant();
        }
    }
}
