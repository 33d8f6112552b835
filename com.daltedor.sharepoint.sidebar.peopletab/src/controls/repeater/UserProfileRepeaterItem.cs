/*
 * A user repeater item that holds a profile type and scores its profile with a whole-number rating
 * built from recent and document activity counts. calculateRating must run before getRating
 * returns anything other than zero. Equality first requires the other object to be this item type,
 * then uses the base comparison, and the string form is the profile's.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.search;
using java.lang;
using java.util.logging;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
namespace com.daltedor.sharepoint.sidebar.peopletab.controls.repeater
{
	public class UserProfileRepeaterItem : UserRepeaterItem
	{
		[LineNumberTable(new byte[] {
			159, 132, 66, 104, 105, 119, 105, 120, 159, 14, 
			110, 127, 21, 247, 61, 200, 111
		})]
		public virtual void calculateRating(double recentStarValue, double documentStarValue)
		{
			UserProfile2 userProfile2 = getProfile2();
			double d = (double)userProfile2.getRecentActivityCount();
			// A star value of zero or below gives a ratio of 0 rather than dividing.
			double value = (recentStarValue > 0 ? d / recentStarValue : 0);
			double d2 = (double)userProfile2.getDocumentsActivityCount();
			double value2 = (documentStarValue > 0 ? d2 / documentStarValue : 0);
			// The document ratio is capped at 5 and weighted by 0.3 before adding, then rounded
			// up; for example, 6 recent at star 2 gives 3, and 20 documents at star 2 gives 10,
			// which is capped to 5 and weighted to 1.5, so the rating is ceil(4.5) = 5.
			_rating = IKVM.Runtime.ByteCodeHelper.d2i(java.lang.Math.ceil(value + java.lang.Math.min(value2, 5d) * DOCUMENT_ACTIVITY_WEIGHT));
			string message = JTextUtil.format("{0} - Recent Activity Count: {1}, Recent Star Value: {2}, Recent Rating: {3}, Documents Activity Count: {4}, Documents Star Value {5}, Documents Rating: {6}, Total Rating: {7}", new object[] { this, java.lang.Double.valueOf(d), java.lang.Double.valueOf(recentStarValue), java.lang.Double.valueOf(value), java.lang.Double.valueOf(d2), java.lang.Double.valueOf(documentStarValue), java.lang.Double.valueOf(value2), java.lang.Integer.valueOf(_rating) });
			Log.fine(message);
		}

		[LineNumberTable(55)]
		public virtual int getRating()
		{
			return _rating;
		}

		[LineNumberTable(new byte[] { 159, 139, 66, 26 })]
		static UserProfileRepeaterItem()
		{
			Log = Logger.getLogger(ClassLiteral<UserProfileRepeaterItem>.Value.getName());
		}

		[LineNumberTable(new byte[] { 159, 138, 162, 138, 104 })]
		public UserProfileRepeaterItem(UserProfile2 prof2, UserProfileType userProfileType) : base(prof2)
		{
			_userProfileType = userProfileType;
		}

		[LineNumberTable(26)]
		public virtual UserProfileType getUserProfileType()
		{
			return _userProfileType;
		}

		[LineNumberTable(new byte[] { 159, 135, 162, 105, 163 })]
		public override bool equals(object other)
		{
			// Null and other types return false here, so the base comparison never sees them.
			if (!(other is UserProfileRepeaterItem))
			{
				return false;
			}
			return base.equals(other);
		}

		[LineNumberTable(60)]
		public override string toString()
		{
			return java.lang.Object.instancehelper_toString(getProfile2());
		}

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log;

		private const double DOCUMENT_ACTIVITY_WEIGHT = 0.3;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private UserProfileType _userProfileType;

		/// <summary>
		/// This stays 0 until calculateRating runs.
		/// </summary>
		private int _rating;
	}
}
