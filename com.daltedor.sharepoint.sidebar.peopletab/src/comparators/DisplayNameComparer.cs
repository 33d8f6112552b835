using java.util;
using java.util.function;
using com.daltedor.sharepoint.sidebar.peopletab.controls.repeater;

namespace com.daltedor.sharepoint.sidebar.peopletab.comparators
{
	/// <summary>
	/// Orders people by display name, ignoring case; a person without a name comes first.
	/// </summary>
	public class DisplayNameComparer : java.lang.Object, Comparator
	{
		public virtual int compare(UserProfileRepeaterItem o1, UserProfileRepeaterItem o2)
		{
			string name1 = o1.getProfile2() == null ? null : o1.getProfile2().getDisplayName();
			string name2 = o2.getProfile2() == null ? null : o2.getProfile2().getDisplayName();
			if (name1 == null || name2 == null)
			{
				return name1 == null ? (name2 == null ? 0 : -1) : 1;
			}
			return java.lang.String.instancehelper_compareToIgnoreCase(name1, name2);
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
