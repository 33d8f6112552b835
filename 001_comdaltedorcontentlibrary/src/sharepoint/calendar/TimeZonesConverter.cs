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
	}
}
