using Date = java.util.Date;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	public abstract partial class GenericView
	{
		/// <summary>
		/// The time of the newest activity seen per source key, saved with the view's state, and
		/// the newest of all those times.
		/// </summary>
		public class SourcesTimeStamps : java.lang.Object
		{
			private readonly java.util.HashMap _timestamps = new java.util.HashMap();

			private bool _loaded;

			private Date _maxDate;

			public SourcesTimeStamps()
			{
			}

			/// <summary>A snapshot of the given time stamps.</summary>
			public SourcesTimeStamps(SourcesTimeStamps other)
			{
				_timestamps.putAll(other._timestamps);
				_loaded = other._loaded;
				_maxDate = other._maxDate;
			}

			public virtual java.util.Set keySet()
			{
				return _timestamps.keySet();
			}

			public virtual Date get(string sourceKey)
			{
				return (Date)_timestamps.get(sourceKey);
			}

			public virtual void put(string sourceKey, Date date)
			{
				_timestamps.put(sourceKey, date);
				updateMaxDate(date);
			}

			/// <summary>Keeps the later of the held newest time and the given one.</summary>
			public virtual void updateMaxDate(Date date)
			{
				if (date != null && (_maxDate == null || date.after(_maxDate)))
				{
					_maxDate = date;
				}
			}

			public virtual Date getMaxDate()
			{
				return _maxDate;
			}

			public virtual bool isLoaded()
			{
				return _loaded;
			}

			public virtual void markAsLoaded()
			{
				_loaded = true;
			}
		}
	}
}
