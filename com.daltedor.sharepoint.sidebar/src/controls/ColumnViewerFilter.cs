namespace com.daltedor.sharepoint.sidebar.controls
{
	using DateTimeRange = com.daltedor.utils.DateTimeRange;
	using IValuesRange = com.daltedor.utils.IValuesRange;
	using TableVisibleColumn = com.daltedor.sharepoint.view.TableVisibleColumn;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using Viewer = org.eclipse.jface.viewers.Viewer;
	using ViewerFilter = org.eclipse.jface.viewers.ViewerFilter;

	/// <summary>
	/// Filter on one column of the documents table: an item stays when one of its values for the
	/// column is among the chosen criteria (a range criterion keeps values from that range on), or
	/// when it has no value and the empty value was chosen. Rows that are not items (groups) stay.
	/// </summary>
	public class ColumnViewerFilter : ViewerFilter
	{
		private readonly java.util.Set _criteria;
		private readonly TableVisibleColumn _column;
		private bool _emptyValue;

		public ColumnViewerFilter(java.util.Set criteria, TableVisibleColumn column)
		{
			_criteria = criteria ?? getSortedSetWithCustomComparison();
			_column = column;
		}

		/// <summary>
		/// A set ordered so that values of one type keep their natural order and anything else
		/// falls back to case-insensitive text order.
		/// </summary>
		public static java.util.Set getSortedSetWithCustomComparison()
		{
			return new java.util.TreeSet(new ValuesComparator());
		}

		public virtual TableVisibleColumn getColumn()
		{
			return _column;
		}

		public virtual java.util.Set getFilteringCriteria()
		{
			return _criteria;
		}

		public virtual void addEmptyValue()
		{
			_emptyValue = true;
		}

		public virtual bool hasEmptyValue()
		{
			return _emptyValue;
		}

		/// <summary>
		/// True when the value is filtered out, i.e. no criterion keeps it.
		/// </summary>
		public virtual bool hasFilter(object value)
		{
			return !matches(value);
		}

		public override bool select(Viewer viewer, object parentElement, object element)
		{
			if (!(element is ViewItem) || _column == null)
			{
				return true;
			}
			object[] values = ((ViewItem)element).getComparableValuesForColumn(_column);
			bool anyValue = false;
			if (values != null)
			{
				foreach (object v in values)
				{
					if (v == null || "".Equals(v.ToString()))
					{
						continue;
					}
					anyValue = true;
					if (matches(v))
					{
						return true;
					}
				}
			}
			return !anyValue && _emptyValue;
		}

		private bool matches(object value)
		{
			if (value == null)
			{
				return _emptyValue;
			}
			if (_criteria.contains(value))
			{
				return true;
			}
			java.util.Iterator it = _criteria.iterator();
			while (it.hasNext())
			{
				object criterion = it.next();
				if (criterion is IValuesRange && inRange(value, criterion))
				{
					return true;
				}
			}
			return false;
		}

		private static bool inRange(object value, object range)
		{
			if (range is DateTimeRange)
			{
				DateTimeRange r = (DateTimeRange)range;
				DateTimeRange valueRange = value is DateTimeRange ? (DateTimeRange)value : (value is System.DateTime ? DateTimeRange.fromDate(value) : null);
				return valueRange != null && valueRange.CompareTo(r) >= 0;
			}
			return value is System.IComparable && value.GetType() == range.GetType() && ((System.IComparable)value).CompareTo(range) >= 0;
		}

		internal class ValuesComparator : java.lang.Object, java.util.Comparator
		{
			public virtual int compare(object o1, object o2)
			{
				if (o1 == o2)
				{
					return 0;
				}
				if (o1 == null)
				{
					return -1;
				}
				if (o2 == null)
				{
					return 1;
				}
				if (o1.GetType() == o2.GetType() && o1 is System.IComparable)
				{
					return ((System.IComparable)o1).CompareTo(o2);
				}
				return string.Compare(o1.ToString(), o2.ToString(), System.StringComparison.OrdinalIgnoreCase);
			}

			public virtual java.util.Comparator reversed() => java.util.Comparator.__DefaultMethods.reversed(this);
			public virtual java.util.Comparator thenComparing(java.util.Comparator a) => java.util.Comparator.__DefaultMethods.thenComparing(this, a);
			public virtual java.util.Comparator thenComparing(java.util.function.Function a, java.util.Comparator b) => java.util.Comparator.__DefaultMethods.thenComparing(this, a, b);
			public virtual java.util.Comparator thenComparing(java.util.function.Function a) => java.util.Comparator.__DefaultMethods.thenComparing(this, a);
			public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction a) => java.util.Comparator.__DefaultMethods.thenComparingInt(this, a);
			public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction a) => java.util.Comparator.__DefaultMethods.thenComparingLong(this, a);
			public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction a) => java.util.Comparator.__DefaultMethods.thenComparingDouble(this, a);
		}
	}
}
