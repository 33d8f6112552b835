/*
 * Turns a row of a SharePoint list schema table into one of the library's field type values. The
 * row's type text is worked out first. A name-specific override applies, and Calculated fields use
 * their result type. That text is then switched to an enum, and unrecognised types become UnKnown.
 * The string constants also serve elsewhere as SharePoint type and column names; the reader uses
 * the rating names to find its rating column.
 */
using System;
using System.Data;
using com.daltedor.sharepoint.services;
using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
	/// <summary>
	/// A static FieldInfo factory that recieves the row and data from the schema
	/// </summary>
	static class FieldInfoTypesFactory
	{
		internal const string CALCULATED = "Calculated";
		internal const string SINGLE_STRING_TYPE = "Text";
		internal const string MULTI_LINE_TYPE = "Note";
		internal const string CHOICE_TYPE = "Choice";
		internal const string MULTI_CHOICE = "MultiChoice";
		internal const string BOOLEAN = "Boolean";
		internal const string DATE_TIME_TYPE = "DateTime";
		internal const string LOOKUP_MULTI_TYPE = "LookupMulti";
		internal const string LOOKUP_TYPE = "Lookup";
		internal const string INTEGER = "Integer";
		internal const string NUMBER = "Number";
		internal const string CURRENCY = "Currency";
		internal const string USER = "User";
		internal const string MULTI_USER = "UserMulti";
		internal const string URL = "URL";
		internal const string FILE="File";
		internal const string WORKFLOWSTATUS = "WorkflowStatus";
		internal const string MODERATIONSTATUS = "ModStat";
		internal const string ALLDAYEVENT = "AllDayEvent";
		internal const string RECURRENCE = "Recurrence";
		internal const string CROSSPROJECTLINK = "CrossProjectLink";
		internal const string RATING = "AverageRating";
		internal const string RATING_BETA = "Rating_x0020__x0028_0_x002d_5_x0029_"; 
		internal const string RATING_BETA_CALENDAR = "Rating_x0020__x0028_0_x002d_5_x0"; 
		internal const string RATINGS_NUMBER = "RatingCount";
		internal const string TAXONOMYFIELDMULTI = "TaxonomyFieldTypeMulti";
		internal const string TAXONOMYFIELD = "TaxonomyFieldType";
		internal const string COMPUTED = "Computed";
		internal const string COUNTER = "Counter";
		internal const string GUID = "Guid";
		internal const string ATTACHMENTS ="Attachments";

		/// <summary>
		/// Several SharePoint types share one enum value. Text, Guid and Counter all become
		/// SingleString, and Lookup/LookupMulti, User/UserMulti and the two taxonomy types are
		/// merged too. An empty type text, from a null column, falls to UnKnown.
		/// </summary>
		private static FieldTypeEnum GetFieldInfoImpl(string fieldType, SharePointListSchemaTable tbl, DataRow row)
		{
			switch (fieldType)
			{
				case SINGLE_STRING_TYPE:
				case GUID:
				case COUNTER:
					return FieldTypeEnum.SingleString;
				case ATTACHMENTS:
					return FieldTypeEnum.Attachments;
				case MULTI_LINE_TYPE:
					return FieldTypeEnum.MulitLineString;
				case CHOICE_TYPE:
					return FieldTypeEnum.Choice;
				case MULTI_CHOICE:
					return FieldTypeEnum.MultipleChoice;
				case BOOLEAN:
					return FieldTypeEnum.YesNo;
				case DATE_TIME_TYPE:
					return FieldTypeEnum.DateAndTime;
				case INTEGER:
				case NUMBER:
					return FieldTypeEnum.Number;
				case LOOKUP_TYPE:
				case LOOKUP_MULTI_TYPE:
					return FieldTypeEnum.Lookup;
				case CURRENCY:
					return FieldTypeEnum.Currency;
				case USER:
				case MULTI_USER:
					return FieldTypeEnum.PersonOrGroup;
				case URL:
					return FieldTypeEnum.HyperlinkOrPicture;
				case FILE:
					return FieldTypeEnum.File;
				case WORKFLOWSTATUS:
					return FieldTypeEnum.WorkflowStatus;
				case MODERATIONSTATUS:
					return FieldTypeEnum.ModerationStatus;
				case ALLDAYEVENT:
					return FieldTypeEnum.AllDayEvent;
				case CROSSPROJECTLINK:
					return FieldTypeEnum.CrossProjectLink;
				case RECURRENCE:
					return FieldTypeEnum.Recurrence;
				case RATING:
				case RATING_BETA:
				case RATING_BETA_CALENDAR:
					return FieldTypeEnum.Rating;
				case RATINGS_NUMBER:
					return FieldTypeEnum.RatingsNumber;
				case TAXONOMYFIELDMULTI:
				case TAXONOMYFIELD:
					return FieldTypeEnum.TaxonomyFieldType;
				case COMPUTED:
					// A Computed field that the schema marks as the content type row is shown as a
					// Choice; every other Computed field stays Computed.
					if(SPFieldInfoFactory.IsContentTypeRow(tbl, row))
						return FieldTypeEnum.Choice;
					return FieldTypeEnum.Computed;
				default:
					return FieldTypeEnum.UnKnown;
			}
		}

		private static string GetFieldType(SharePointListSchemaTable tbl, DataRow row)
		{
			string name = SPFieldDefinition.GetStringValue(row, tbl.NameColumn);
			if (name == "_ComplianceTagUserId") // HACK as in V2
				return USER;

			// A Calculated field is typed by its result type, so a calculated field with result
			// "Number" maps to Number.
			string fieldType = GetStringValue(row, tbl.TypeColumn);
			if ( fieldType == CALCULATED )
				fieldType = GetStringValue( row, tbl.ResultTypeColumn );

			return fieldType;
		}

		internal static FieldTypeEnum GetFieldTypeEnum(SharePointListSchemaTable tbl, DataRow row)
		{
			return GetFieldInfoImpl(GetFieldType(tbl,row), tbl, row);
		}

		internal static bool IsIntegerField(SharePointListSchemaTable tbl, DataRow row)
		{
			// Compares against the resolved type, so a Calculated field whose result type is
			// Integer also counts.
			return INTEGER == GetFieldType(tbl, row);
		}

		internal static bool IsCalculated(SharePointListSchemaTable tbl, DataRow row)
		{
			// Looks only at the raw type column, without resolving the result type.
			return GetStringValue( row, tbl.TypeColumn ) == CALCULATED;
		}
		
		private static string GetStringValue(DataRow row, DataColumn col)
		{
			// A null cell reads as an empty string, never null.
			if (row.IsNull(col))
				return string.Empty;
			return (string)row[col];
		}

	}
}
