/*
 * Defines two closed sets of named values on top of BaseHarmonyEnum: choice display formats and
 * field types. Each value is a static readonly instance made through a private constructor. Each
 * class's parse hands the name to the base class's FromString, so lookup behaviour, including what
 * happens with an unknown name, lives there. FieldTypeEnum also maps a type and a sort direction
 * to a display string.
 */
using System;
using com.daltedor.utils;


namespace com.daltedor.contentlibrary.metadata
{
	/// <summary>
	/// Choice field display format enumeration
	/// </summary>
	[Serializable]
	public class ChoiceFormat : BaseHarmonyEnum<ChoiceFormat>
    {
        /// <summary>
        /// Delegates to FromString; this class adds no validation of its own, so null or unmatched
        /// names are handled however the base does.
        /// </summary>
        public static ChoiceFormat parse(string name)
        {
            return FromString(name);
        }

        /// <summary>
        /// Private, so the four fields below are the only values this class itself can create.
        /// </summary>
        private ChoiceFormat(string name) : base(name) { }

		public static readonly ChoiceFormat Dropdown = new ChoiceFormat("Dropdown");
		public static readonly ChoiceFormat RadioButtons = new ChoiceFormat("RadioButtons");
		public static readonly ChoiceFormat Checkbox = new ChoiceFormat("Checkbox");
		public static readonly ChoiceFormat Text = new ChoiceFormat("Text");		
	}

	/// <summary>
	/// Field type enumeration
	/// </summary>
	[ Serializable]
	public sealed class FieldTypeEnum : BaseHarmonyEnum<FieldTypeEnum>
	{

		private FieldTypeEnum(string name) : base(name) {}

		public static FieldTypeEnum parse(string name)
		{
			return FromString(name);
		}

		/// <summary>
		/// Picks the label for sorting this type: Number and DateAndTime get their own ascending
		/// and descending strings, and every other type shares the generic pair. For example,
		/// Currency with ascending true returns FieldType_SortAscending_Generic.
		/// </summary>
		public string getSortString(bool ascending)
		{
			if (this == Number)
				return ascending ? Properties.DisplayStrings.FieldType_SortAscending_Number : Properties.DisplayStrings.FieldType_SortDescending_Number;
			if (this ==  DateAndTime)
				return ascending ? Properties.DisplayStrings.FieldType_SortAscending_DateTime : Properties.DisplayStrings.FieldType_SortDescending_DateTime;

			return ascending ? Properties.DisplayStrings.FieldType_SortAscending_Generic :Properties.DisplayStrings.FieldType_SortDescending_Generic;
		}

		public static readonly FieldTypeEnum SingleString  = new FieldTypeEnum("SingleString");
		public static readonly FieldTypeEnum MulitLineString  = new FieldTypeEnum("MulitLineString");
		public static readonly FieldTypeEnum Choice  = new FieldTypeEnum("Choice");
		public static readonly FieldTypeEnum MultipleChoice  = new FieldTypeEnum("MultipleChoice");
		public static readonly FieldTypeEnum Number  = new FieldTypeEnum("Number");
		public static readonly FieldTypeEnum Currency  = new FieldTypeEnum("Currency");
		public static readonly FieldTypeEnum DateAndTime  = new FieldTypeEnum("DateAndTime");
		public static readonly FieldTypeEnum Lookup  = new FieldTypeEnum("Lookup");
		public static readonly FieldTypeEnum YesNo  = new FieldTypeEnum("YesNo");
		public static readonly FieldTypeEnum PersonOrGroup  = new FieldTypeEnum("PersonOrGroup");
		public static readonly FieldTypeEnum HyperlinkOrPicture  = new FieldTypeEnum("HyperlinkOrPicture");
		public static readonly FieldTypeEnum Calculated  = new FieldTypeEnum("Calculated");
		public static readonly FieldTypeEnum File  = new FieldTypeEnum("File");
		public static readonly FieldTypeEnum WorkflowStatus  = new FieldTypeEnum("WorkflowStatus");
		public static readonly FieldTypeEnum Custom  = new FieldTypeEnum("Custom");
		public static readonly FieldTypeEnum ModerationStatus  = new FieldTypeEnum("ModerationStatus");
		public static readonly FieldTypeEnum AllDayEvent  = new FieldTypeEnum("AllDayEvent");
		public static readonly FieldTypeEnum Recurrence  = new FieldTypeEnum("Recurrence");
		public static readonly FieldTypeEnum CrossProjectLink  = new FieldTypeEnum("CrossProjectLink");
		public static readonly FieldTypeEnum Rating  = new FieldTypeEnum("Rating");
		public static readonly FieldTypeEnum TaxonomyFieldType  = new FieldTypeEnum("TaxonomyFieldType");
		public static readonly FieldTypeEnum Computed  = new FieldTypeEnum("Computed");
		/// <summary>
		/// UnKnown is an ordinary member; nothing in this class returns it for unrecognised input.
		/// </summary>
		public static readonly FieldTypeEnum UnKnown = new FieldTypeEnum("UnKnown");
		public static readonly FieldTypeEnum RatingsNumber = new FieldTypeEnum("RatingsNumber");
		public static readonly FieldTypeEnum Attachments = new FieldTypeEnum("Attachments");

		}
}
