/*
 * Resolves the display name of a SharePoint list field from a schema row, reporting every internal
 * name of the rating field as a single Rating label.
 */
using System.Data;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
	static class FieldInfoHelper
	{
		#region internal names and display name
		const string RATING_DISPLAY_NAME = "Rating";
		const string RATING_NAME = "AverageRating";
		const string RATING_NAME_BETA = "Rating_x0020__x0028_0_x002d_5_x0029_";
		const string RATING_NAME_BETA_CALENDAR = "Rating_x0020__x0028_0_x002d_5_x0"; //calendar adds "_x0029"
		#endregion

		/// <summary>
		/// A null cell becomes an empty string; any other value is cast to string.
		/// </summary>
		private static string GetStringValue(DataRow row, DataColumn col)
		{
			if (row.IsNull(col))
				return string.Empty;
			else
				return (string)row[col];
		}

		public static string GetDisplayName(SharePointListSchemaTable tbl, DataRow row)
		{
			string internalName = GetStringValue(row, tbl.NameColumn);
			switch (internalName)
			{
				// These cases cover the rating field's internal names, including the truncated
				// calendar form, so each one shows as Rating.
				case RATING_NAME:
				case RATING_NAME_BETA:
				case RATING_NAME_BETA_CALENDAR:
					return RATING_DISPLAY_NAME;
				default:
					return GetStringValue(row, tbl.DisplayNameColumn);
			}
		}
	}
}
