/*
 * Evaluates a comparison operator against multi-valued column strings whose parts are separated by
 * ";#". The result is true if any one part satisfies the operator. Taxonomy values keep every part
 * and compare them as case-insensitive strings. Person-or-group values keep only the even-indexed
 * parts, reject some operators outright, and compare numerically where both sides parse as
 * integers. Both entry points feed compareSQLColumnValue, which chooses its comparison strategy
 * through the CompareMethod enum.
 */
namespace com.daltedor.common
{
    using System.Runtime.CompilerServices;
    using global::ikvm.@internal;
    using global::ikvm.runtime;
    using global::java.lang;
    using global::java.lang.reflect;
    using global::java.util;

    public class JSQLUtils : global::java.lang.Object
    {
        static JSQLUtils()
        {
        }

        private static CallerID callerID;

        private static global::java.util.logging.Logger Log = global::java.util.logging.Logger.getLogger(ClassLiteral<JSQLUtils>.Value.getName(), JSQLUtils.getCallerID());

        /// <summary>
        /// These are the SQL operator strings that comparePersonOrGroupFieldValue refuses.
        /// contains() matches by string equality against op.
        /// </summary>
        private static List UnsupportedPersonGroupOperators = Arrays.asList(new string[] { global::com.daltedor.contentlibrary.CamlOperator.Lt.getSQLOperator(), global::com.daltedor.contentlibrary.CamlOperator.Gt.getSQLOperator(), global::com.daltedor.contentlibrary.CamlOperator.Contains.getSQLOperator(), global::com.daltedor.contentlibrary.CamlOperator.BeginsWith.getSQLOperator() });

        public static bool compareTaxonomyFieldValue(string columnValue, string valueToCompareTo, string op)
        {
            // A null column becomes a null array, which compareSQLColumnValue treats as empty:
            // only Neq succeeds.
            string[] array = (columnValue != null) ? global::java.lang.String.instancehelper_split(columnValue, ";#") : null;
            return JSQLUtils.compareSQLColumnValue(array, valueToCompareTo, op, CompareMethod.Default);
        }

        public static bool comparePersonOrGroupFieldValue(string columnValue, string valueToCompareTo, string op)
        {
            if (JSQLUtils.UnsupportedPersonGroupOperators.contains(op))
            {
                JSQLUtils.Log.severe("JSQLUtils.comparePersonOrGroupFieldValue: compare was called with unsupported operator: \"" + op + "\"");
                return false;
            }
            ArrayList arrayList = new ArrayList();
            if (columnValue != null)
            {
                string[] array = global::java.lang.String.instancehelper_split(columnValue, ";#");
                // Keeps only the even-indexed parts. For "12;#Alice;#15;#Bob" that is {"12",
                // "15"}, which are then compared as integers.
                for (int i = 0; i < array.Length; i += 2)
                {
                    arrayList.@add(array[i]);
                }
            }
            return JSQLUtils.compareSQLColumnValue((string[]) arrayList.toArray(new string[arrayList.size()]), valueToCompareTo, op, CompareMethod.AsInt);
        }

        /// <summary>
        /// Succeeds on the first value that satisfies the operator. Eq needs an equal value, Lt
        /// needs a smaller one, Gt needs a larger one, and Leq and Geq accept either equality or
        /// their direction. Neq succeeds only when no value is equal. Any other operator string
        /// returns false.
        /// </summary>
        private static bool compareSQLColumnValue(string[] values, string valueToCompareTo, string op, CompareMethod howToCompare)
        {
            if (values == null || values.Length == 0)
            {
                // Missing or empty values count as not equal to anything, so Neq alone is true.
                return global::java.lang.String.instancehelper_equals(op, global::com.daltedor.contentlibrary.CamlOperator.Neq.getSQLOperator());
            }
            int anyEqual = 0;
            int count = values.Length;
            for (int i = 0; i < count; i++)
            {
                string value = values[i];
                // The sign is value relative to valueToCompareTo. A negative result therefore
                // means the column value is the smaller one.
                int comparison = ((CompareMethod.AsInt == howToCompare) ? JSQLUtils.matchesAsInt(value, valueToCompareTo, op) : global::java.lang.String.instancehelper_compareToIgnoreCase(value, valueToCompareTo));
                if (comparison == 0)
                {
                    anyEqual = 1;
                }
                // Example: values {"3", "7"}, target "5", op Gt. "3" gives -1 and fails, then "7"
                // gives 1 and returns true.
                if (comparison == 0 && (global::java.lang.String.instancehelper_equals(op, global::com.daltedor.contentlibrary.CamlOperator.Leq.getSQLOperator()) || global::java.lang.String.instancehelper_equals(op, global::com.daltedor.contentlibrary.CamlOperator.Geq.getSQLOperator()) || global::java.lang.String.instancehelper_equals(op, global::com.daltedor.contentlibrary.CamlOperator.Eq.getSQLOperator())) || (comparison < 0 && (global::java.lang.String.instancehelper_equals(op, global::com.daltedor.contentlibrary.CamlOperator.Leq.getSQLOperator()) || global::java.lang.String.instancehelper_equals(op, global::com.daltedor.contentlibrary.CamlOperator.Lt.getSQLOperator()))) || (comparison > 0 && (global::java.lang.String.instancehelper_equals(op, global::com.daltedor.contentlibrary.CamlOperator.Geq.getSQLOperator()) || global::java.lang.String.instancehelper_equals(op, global::com.daltedor.contentlibrary.CamlOperator.Gt.getSQLOperator()))))
                {
                    return true;
                }
            }
            // No value satisfied an equality or range operator. anyEqual records whether any value was
            // equal, which decides Neq.
            return anyEqual == 0 && global::java.lang.String.instancehelper_equals(op, global::com.daltedor.contentlibrary.CamlOperator.Neq.getSQLOperator());
        }

        /// <summary>
        /// op is not read here. Parsing both sides first makes "10" compare above "9", while the
        /// string fallback would put "10" first.
        /// </summary>
        private static int matchesAsInt(string a, string b, string op)
        {
            try
            {
                int value = global::java.lang.Integer.parseInt(a);
                int value2 = global::java.lang.Integer.parseInt(b);
                // Returns -1, 0 or 1, which avoids the overflow that subtracting the two ints
                // could cause.
                return (value != value2) ? ((value <= value2) ? -1 : 1) : 0;
            }
            catch (global::System.Exception)
            {
            }
            // This line is reached when either side is not an integer, for example a name, and
            // then plain case-insensitive text ordering applies.
            return global::java.lang.String.instancehelper_compareToIgnoreCase(a, b);
        }

        internal static CallerID getCallerID()
        {
            if (JSQLUtils.callerID == null)
            {
                JSQLUtils.callerID = new JSQLUtils.CallerIDImpl();
            }
            return JSQLUtils.callerID;
        }

        /// <summary>
        /// A Java-style enum with two constants. AsInt sends comparisons through matchesAsInt, and
        /// Default compares case-insensitive strings.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompareMethod : global::java.lang.Enum
        {
            public static CompareMethod AsInt;

            public static CompareMethod Default;

            private static CompareMethod[] compareMethodValues;

            private CompareMethod(string str, int i)
                : base(str, i)
            {
            }

            static CompareMethod()
            {
                CompareMethod.AsInt = new CompareMethod("AsInt", 0);
                CompareMethod.Default = new CompareMethod("Default", 1);
                CompareMethod.compareMethodValues = new CompareMethod[] { CompareMethod.AsInt, CompareMethod.Default };
            }

            public static CompareMethod[] values()
            {
                // Returns a clone so that callers cannot reorder or replace entries in the shared
                // array.
                return (CompareMethod[])CompareMethod.compareMethodValues.Clone();
            }

            /// <summary>
            /// Defers to Enum.valueOf, which throws for a name other than "AsInt" or "Default".
            /// </summary>
            public static CompareMethod valueOf(string str)
            {
                return (CompareMethod)global::java.lang.Enum.valueOf(ClassLiteral<CompareMethod>.Value, str);
            }
        }

        private sealed class CallerIDImpl : CallerID
        {
            internal CallerIDImpl()
            {
            }
        }
    }
}
