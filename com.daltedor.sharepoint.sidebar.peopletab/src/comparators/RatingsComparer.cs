/*
 * Orders user profile items by rating, highest first, and falls back to the display name order of
 * DisplayNameComparer when two ratings are equal. Before each comparison, both items recompute
 * their rating from the recent and documents star values of the ComputeStarValue given to the
 * constructor. The order therefore follows the current star values. The remaining members forward
 * the standard Comparator helpers to the java.util.Comparator defaults.
 */
using System.Runtime.CompilerServices;

using java.lang;
using java.util;
using java.util.function;

using com.daltedor.sharepoint.sidebar.peopletab.controls.repeater;
using com.daltedor.sharepoint.sidebar.peopletab.views;

namespace com.daltedor.sharepoint.sidebar.peopletab.comparators
{
	using IKVM.Attributes;
	using Runtime = global::java.lang.Runtime;

	[Signature("Lcom/daltedor/sharepoint/sidebar/peopletab/comparators/DisplayNameComparer;Ljava/u" +
		"til/Comparator<Lcom/daltedor/sharepoint/sidebar/peopletab/controls/repeater/Us" +
		"erProfileRepeaterItem;>;")]
	[Implements(new string[] { "java.util.Comparator" })]
	public class RatingsComparer : DisplayNameComparer, Comparator {
		// Set once in the constructor and read on every comparison.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ComputeStarValue _computeStarValue;

		[LineNumberTable(new byte[] {
			159, 139, 66, 137, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RatingsComparer(ComputeStarValue computeStarValue)
		{
			_computeStarValue = computeStarValue;
		}

		[LineNumberTable(new byte[] {
			159, 138, 162, 125, 125, 109, 109, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int compare(UserProfileRepeaterItem o1, UserProfileRepeaterItem o2)
		{
			// Ratings are computed inside compare rather than before sorting, so each item is
			// rated again in every comparison it takes part in.
			o1.calculateRating(_computeStarValue.getRecentStarValue(), _computeStarValue.getDocumentsStarValue());
			o2.calculateRating(_computeStarValue.getRecentStarValue(), _computeStarValue.getDocumentsStarValue());
			Integer b = Integer.valueOf(o1.getRating());
			Integer integer = Integer.valueOf(o2.getRating());
			// Comparing o2 to o1 reverses the natural order: with o1 rated 3 and o2 rated 5,
			// 5.compareTo(3) is positive, so o1 sorts after o2.
			int byRating = integer.compareTo(b);
			return ((byRating != 0) ? byRating : base.compare(o1, o2));
		}

		[HideFromJava()]
		public override Comparator thenComparing(Comparator b) => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)this, b);

		[HideFromJava()]
		public override Comparator reversed() => Comparator.__n0fc25931f46fc65a052dbe47((Comparator)this);

		[HideFromJava()]
		public override Comparator thenComparing(Function b, Comparator c) => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)this, b, c);

		[HideFromJava()]
		public override Comparator thenComparing(Function b) => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)this, b);

		[HideFromJava()]
		public override Comparator thenComparingInt(ToIntFunction b) => Comparator.__nb04b953c84fde04b7646fdaf((Comparator)this, b);

		[HideFromJava()]
		public override Comparator thenComparingLong(ToLongFunction b) => Comparator.__na9863834c1fecd6e3862a9ac((Comparator)this, b);

		[HideFromJava()]
		public override Comparator thenComparingDouble(ToDoubleFunction b) => Comparator.__nf585929e0bbd59de4c59f838((Comparator)this, b);

		// Equality follows java.lang.Object behavior, which is identity, and does not compare the
		// star values.
		bool Comparator.equals(object b) => Object.instancehelper_equals(this, b);

	}
}
