/*
 * Defines a fixed set of membership values, each a static instance keyed by a string, plus a
 * lookup that maps one extra string onto an existing value.
 */
using com.daltedor.utils;
using System;

namespace com.daltedor.configurations
{
	[Serializable]
	public class MembershipType : BaseHarmonyEnum<MembershipType>
	{
        //NOTE: unknownFutureValue : This member's mode within the group. Possible values: private, shared
        public static MembershipType Standard = new MembershipType("standard");
		public static MembershipType Private = new MembershipType("private");
		public static MembershipType Shared = new MembershipType("shared");

		private MembershipType(string key) : base(key) { }

		/// <summary>
		/// Falls back to Shared only for "unknownFutureValue"; any other string that FromString
		/// cannot match still yields null.
		/// </summary>
		public static MembershipType FromStringEx(string value)
		{
			var result = FromString(value);
            if (result is null)
				if (value.Equals("unknownFutureValue"))
				result = Shared;
			return result;
		}
    }

}
