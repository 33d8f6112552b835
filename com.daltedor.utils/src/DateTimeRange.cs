using System;

namespace com.daltedor.utils
{
 [Serializable]
 public class DateTimeRange : BaseHarmonyEnum<DateTimeRange>, IComparable, IValuesRange
 {
    public static readonly DateTimeRange Anytime = new DateTimeRange(com.daltedor.utils.Properties.DisplayStrings.DateRange_Anytime, true);

    public static readonly DateTimeRange Last3Months   = new DateTimeRange(com.daltedor.utils.Properties.DisplayStrings.DateRange_Last_3months, 0, -3);
    public static readonly DateTimeRange Last30Days    = new DateTimeRange(com.daltedor.utils.Properties.DisplayStrings.DateRange_Last_30days, -30, 0);
    public static readonly DateTimeRange Last7Days     = new DateTimeRange(com.daltedor.utils.Properties.DisplayStrings.DateRange_Last_7days, -7, 0);
    public static readonly DateTimeRange Yesterday     = new DateTimeRange(com.daltedor.utils.Properties.DisplayStrings.DateRange_Yesterday, -1, 0);
    public static readonly DateTimeRange Today         = new DateTimeRange(com.daltedor.utils.Properties.DisplayStrings.DateRange_Today, 0, 0);
    public static readonly DateTimeRange Tomorrow      = new DateTimeRange(com.daltedor.utils.Properties.DisplayStrings.DateRange_Tomorrow,  1 , 0);
    public static readonly DateTimeRange Next7Days     = new DateTimeRange(com.daltedor.utils.Properties.DisplayStrings.DateRange_Next_7days, 7 , 0);
    public static readonly DateTimeRange Next30Days    = new DateTimeRange(com.daltedor.utils.Properties.DisplayStrings.DateRange_Next_30days, 30 , 0);
    public static readonly DateTimeRange Next3Months   = new DateTimeRange(com.daltedor.utils.Properties.DisplayStrings.DateRange_Next_3months, 0, 3);
    public static readonly DateTimeRange NextYearOrMore   = new DateTimeRange(com.daltedor.utils.Properties.DisplayStrings.DateRange_Next_YearOrMore, 0, 12);

    private readonly int _daysFromToday;
    
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="name">name of the item in the enum</param>
    /// <param name="days">number of days to advance or extract from today's date</param>
    /// <param name="months">number of months to advance or extract from today's date</param>
    private DateTimeRange(string name, int days, int months) : base(name) 
    {
        var today = TodayDate;
        var modifiedDate = today.AddDays(days);
        modifiedDate = modifiedDate.AddMonths(months);
        _daysFromToday = modifiedDate.Subtract(today).Days;
    }

    
    private DateTimeRange(string name, bool noStart) : base(name)
    {
        _daysFromToday = int.MinValue;
    }

    /// <summary>
    /// Standardized Today's Date
    /// 
    /// Current date does not include the time at all so tomorrows date is today's date + 1
    /// </summary>
    private static DateTime TodayDate
    {
        get
        {
            var current = DateTime.Now;
            return new DateTime(current.Year, current.Month, current.Day);
        }
    }
     

    /// <summary>
    /// Getter for return days from today's date
    /// </summary>
    public int getDaysFromToday()
    {
      return _daysFromToday;
    }

    /// <summary>
    /// Find the range for a given date
    /// </summary>
    public static DateTimeRange fromDate(object o)
    {
         if (o is DateTime)
         {
            double days = ((DateTime)o).Subtract(TodayDate).TotalDays;
            for (var i = DateTimeRange.AllItemsCount - 1; i >= 0; i--)
                if (DateTimeRange.FromOrdinal(i).getDaysFromToday() <= days) return DateTimeRange.FromOrdinal(i);
        }

        return Anytime;
    }

    /// <summary>
    /// returns the date relative to today's date based on the passed in ranges
    /// </summary>
    /// <param name="days">days to add</param>
    /// <param name="months">months to add</param>
    public static object getDateFromToday(int days, int months)
    {
        return  TodayDate.AddDays(days).AddMonths(months);
    }

    ///<summary>
    /// Getter for all ranges
    /// </summary>
    public static object[] getAllRanges()
    {
        return BaseHarmonyEnum<DateTimeRange>.getAllItems();
    }

    ///<summary>
    /// Returns a list of ranges for those <= today's date. (For some reason the enum items order cannot
    /// be trusted, though it seems to be ok at this point, so the return array is in the exact order provided.)
    /// </summary>
    public static object[] getRangesUntilToday()
    {
        return new DateTimeRange[] { Anytime, Last3Months, Last30Days, Last7Days, Yesterday, Today };
    }

    public int CompareTo(object obj)
    {
        if (obj is DateTimeRange)
            return this.ToOrdinal().CompareTo((obj as DateTimeRange).ToOrdinal());
        else
            return 1;
    }
 }


}
