/*
 * Ordinal day index, first through fourth or last, with NONE as zero.
 */
namespace com.daltedor.contentlibrary {

public enum DayIndexPattern
			{
						NONE = 0,
						first = 1,
						second = 2,
						third = 3,
						fourth = 4,
						last = 5,
	 		}
}
