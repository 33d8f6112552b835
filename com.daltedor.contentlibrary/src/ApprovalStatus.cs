/*
 * Defines five approval states as singleton instances of a named enum-like class, ordered by the
 * base class ordinal and shown through localized resource text.
 */
using System;
using com.daltedor.utils;
using DisplayStrings = com.daltedor.contentlibrary.Properties.DisplayStrings;

namespace com.daltedor.contentlibrary
{
	public sealed class ApprovalStatus : BaseHarmonyEnum<ApprovalStatus>, IComparable
	{
		private ApprovalStatus(string name) : base(name)
		{
		}

		public static readonly ApprovalStatus Approved = new ApprovalStatus("Approved");
		public static readonly ApprovalStatus Rejected = new ApprovalStatus("Rejected");
		public static readonly ApprovalStatus Pending = new ApprovalStatus("Pending");
		public static readonly ApprovalStatus Draft = new ApprovalStatus("Draft");
		public static readonly ApprovalStatus Scheduled = new ApprovalStatus("Scheduled");

        public int getIntStatus()
        {
            return ToOrdinal();
        }

		public string getDisplayString()
		{
			// Looks up a key such as ApprovalStatusPending; ResourceManager returns null when the
			// key is absent.
			return DisplayStrings.ResourceManager.GetString("ApprovalStatus" + _name);
		}
		public int CompareTo(Object obj)
		{
			// A non-ApprovalStatus argument, null included, makes this instance compare greater.
			if (!(obj is ApprovalStatus)) return 1;
			return ToOrdinal().CompareTo(((ApprovalStatus)obj).ToOrdinal());
		}
	}
}
