using java.util;
using java.util.function;
using com.daltedor.sharepoint.sidebar.peopletab.controls.repeater;

namespace com.daltedor.sharepoint.sidebar.peopletab.comparators
{
	/// <summary>
	/// Orders people by the date of their last activity, the most recent first; a person without
	/// activity comes last.
	/// </summary>
	public class DateComparator : java.lang.Object, Comparator
	{
		private static readonly DateComparator Instance = new DateComparator();

		public static DateComparator getInstance()
		{
			return Instance;
		}

		private static Date getLastActivityDate(UserProfileRepeaterItem item)
		{
			com.daltedor.obvaro.data.IActivity activity = item.getProfile2() == null ? null : item.getProfile2().getLastActivity();
			return activity == null ? null : com.daltedor.sharepoint.sidebar.DateTimeConverter.convertToDate(activity.getDate(), false);
		}

		public virtual int compare(UserProfileRepeaterItem o1, UserProfileRepeaterItem o2)
		{
			Date date1 = getLastActivityDate(o1);
			Date date2 = getLastActivityDate(o2);
			if (date1 == null || date2 == null)
			{
				return date1 == null ? (date2 == null ? 0 : 1) : -1;
			}
			return date2.compareTo(date1);
		}

		public virtual int compare(object o1, object o2)
		{
			return compare((UserProfileRepeaterItem)o1, (UserProfileRepeaterItem)o2);
		}

		public virtual Comparator thenComparing(Comparator b) => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)this, b);

		public virtual Comparator reversed() => Comparator.__n0fc25931f46fc65a052dbe47((Comparator)this);

		public virtual Comparator thenComparing(Function b, Comparator c) => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)this, b, c);

		public virtual Comparator thenComparing(Function b) => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)this, b);

		public virtual Comparator thenComparingInt(ToIntFunction b) => Comparator.__nb04b953c84fde04b7646fdaf((Comparator)this, b);

		public virtual Comparator thenComparingLong(ToLongFunction b) => Comparator.__na9863834c1fecd6e3862a9ac((Comparator)this, b);

		public virtual Comparator thenComparingDouble(ToDoubleFunction b) => Comparator.__nf585929e0bbd59de4c59f838((Comparator)this, b);

		bool Comparator.equals(object b) => java.lang.Object.instancehelper_equals(this, b);
	}
}
