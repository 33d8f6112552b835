using System;

namespace com.daltedor.contentlibrary.sharepoint.calendar
{
	/// <summary>
	/// Time zone ids: a fixed UTC id and the local machine's standard zone name.
	/// </summary>
	class TimeZonesConverter
	{
		public const string UniversalId = "Etc/Universal";

		public static string DefaultId
		{
			get
			{
				return System.TimeZone.CurrentTimeZone.StandardName;
			}
		}

		/// <summary>
		/// Moves a wall-clock time from one zone to another. Besides system zone ids, UniversalId
		/// names UTC and DefaultId the local zone.
		/// </summary>
		public static DateTime convertTimeZones(DateTime dt, string fromId, string toId)
		{
			return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(dt, DateTimeKind.Unspecified), findZone(fromId), findZone(toId));
		}

		private static TimeZoneInfo findZone(string id)
		{
			if (id == UniversalId)
				return TimeZoneInfo.Utc;
			if (id == DefaultId)
				return TimeZoneInfo.Local;
			return TimeZoneInfo.FindSystemTimeZoneById(id);
		}
	}
}
