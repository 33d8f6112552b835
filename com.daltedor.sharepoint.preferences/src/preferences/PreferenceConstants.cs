/*
 * Holds the string keys under which preference values are stored and read. P_BOOLEAN, P_CHOICE and
 * P_STRING equal the literal keys that PreferenceInitializer gives defaults, so renaming a
 * constant alone leaves those defaults on the old key.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using IKVM.Attributes;
using IKVM.Runtime;
using j = global::java;

namespace com.daltedor.sharepoint.preferences.preferences
{
    public class PreferenceConstants : java.lang.Object
    {
        public const string P_PATH = "pathPreference";

        public const string P_BOOLEAN = "booleanPreference";

        public const string P_CHOICE = "choicePreference";

        public const string P_STRING = "stringPreference";

        [LineNumberTable(6)]
        public PreferenceConstants()
            : base()
        {
        }
    }
}
