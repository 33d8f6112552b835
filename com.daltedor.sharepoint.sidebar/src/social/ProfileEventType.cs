/*
 * ProfileEventType is an enum-style class with one constant, Update, at ordinal 0. The static
 * constructor builds it and the values array, values hands out copies of that array, and valueOf
 * looks constants up by name.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.social
{
    [Serializable]
    public sealed class ProfileEventType : java.lang.Enum
    {
        private static readonly ProfileEventType update;
        private static ProfileEventType[] valuesArray;

        public static ProfileEventType Update
        {
            get { return update; }
        }

        private ProfileEventType(string str, int i) : base(str, i)
        {
        }

        static ProfileEventType()
        {
            // The name "Update" is what valueOf matches, and 0 is its ordinal.
            update = new ProfileEventType("Update", 0);
            valuesArray = new ProfileEventType[]
            {
                update
            };
        }

        public static ProfileEventType[] values()
        {
            ProfileEventType[] array = valuesArray;
            ProfileEventType[] array2 = array;
            int num = 0;
            int num2;
            // The copy is a new array of full length, so a caller that edits the result never
            // changes valuesArray.
            ProfileEventType[] array3 = new ProfileEventType[num2 = array2.Length];
            ProfileEventType[] result = array3;
            Array.Copy(array, num, array3, 0, num2);
            return result;
        }

        public static ProfileEventType valueOf(string str)
        {
            // The base Enum lookup uses the class literal to search this type's constants, so
            // valueOf("Update") returns Update.
            return (ProfileEventType) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ProfileEventType>.Value, str);
        }
    }
}
