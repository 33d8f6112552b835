/*
 * Turns each kind of column property UI item into one line of display text. One shared instance is
 * built in the static constructor and returned by GetFormatter. Most types use the property
 * value's ToString, and give null when there is no value. Choices are joined with "; ", multi-line
 * text is flattened, workflow status maps a stored index to its choice text, and links and ratings
 * have their own handling.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.properties;
using ikvm.lang;
using java.lang;
using System;

namespace com.daltedor.sharepoint.view
{

	public class ColumnValueFormatter : java.lang.Object, ValueFormatter
	{
		public const string DELIMITER = "; ";

		internal static ColumnValueFormatter _formatter;

		public static ValueFormatter GetFormatter()
		{
			return _formatter;
		}

		public ColumnValueFormatter()
		{
		}

		/// <summary>
		/// Separates values with "; " and trims outer whitespace. ["A", "B"] gives "A; B", ["A",
		/// ""] gives "A;" because the trailing space is trimmed, and an empty array gives "".
		/// </summary>
		private static string join(string[] values)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < values.Length; i++)
			{
				if (i != 0)
				{
					stringBuilder.append(DELIMITER);
				}
				stringBuilder.append(values[i]);
			}
			return java.lang.String.instancehelper_trim(stringBuilder.toString());
		}

		/// <summary>
		/// Shared fallback for plain types, returning null rather than an empty string when the
		/// item holds no value.
		/// </summary>
		private string getDisplayName(BasePropertyUIItem uiItem)
		{
			object propertyValue = uiItem.getPropertyValue();
			return (propertyValue != null) ? propertyValue.ToString() : null;
		}

		static ColumnValueFormatter()
		{
			_formatter = new ColumnValueFormatter();
		}

		public virtual string getChoiceDisplayName(ChoicePropertyUIItem uiItem)
		{
			string[] wrapperValue = uiItem.getWrapperValue((ChoiceValue)uiItem.getFieldValue());
			return join(wrapperValue);
		}

		public virtual string getCurrencyDisplayName(NumberPropertyUIItem uiItem)
		{
			return getDisplayName(uiItem);
		}

		public virtual string getDateAndTimeDisplayName(DateTimePropertyUIItem uiItem)
		{
			return getDisplayName(uiItem);
		}

		public virtual string getFileDisplayName(FilePropertyUIItem uiItem)
		{
			return getDisplayName(uiItem);
		}

		public virtual string getLookupDisplayName(DropDownPropertyUIItem uiItem)
		{
			return getDisplayName(uiItem);
		}

		public virtual string getAttachmentsDisplayName(AttachmentsUIItem uiItem)
		{
			return getDisplayName(uiItem);
		}

		public virtual string getMultiLineDisplayName(MultiLinePropertyUIItem uiItem)
		{
			string text = getDisplayName(uiItem);
			if (uiItem.getField().getDefinition() is MultiLineFieldDefinition)
			{
				MultiLineFieldDefinition multiLineFieldDefinition = (MultiLineFieldDefinition)uiItem.getField().getDefinition();
				// Only rich-text definitions go through HTML-to-text conversion, and plain
				// multi-line values keep their text as is.
				if (multiLineFieldDefinition.isRichText())
				{
					text = JTextUtil.htmlToText(text);
				}
			}
			if (text == null)
			{
				return null;
			}
			// Matches of JTextUtil.ReplaceAll become newlines first, so the next step turns them
			// and any original newlines into spaces, keeping the result on one line.
			text = text.Replace(JTextUtil.ReplaceAll, "\n");
			return text.Replace("\n", " ");
		}

		public virtual string getNumberDisplayName(NumberPropertyUIItem uiItem)
		{
			return getDisplayName(uiItem);
		}

		public virtual string getPersonOrGroupDisplayName(PersonOrGroupPropertyUIItem uiItem)
		{
			// Person fields use the item's own string form instead of the raw property value.
			return uiItem.getStringValue();
		}

		public virtual string getModerationStatusDisplayName(ModerationStatusUIItem uiItem)
		{
			return getDisplayName(uiItem);
		}

		public virtual string getSingleLineDisplayName(StringPropertyUIItem uiItem)
		{
			return getDisplayName(uiItem);
		}

		public virtual string getURLDisplayName(HyperlinkOrPictureUIItem uiItem)
		{
			URLValue uRLValue = (URLValue)uiItem.getFieldValue();
			return JTextUtil.valOrDefault(uRLValue.getDescription(), uRLValue.getUrl());
		}

		public virtual string getWorkflowStatusDisplayName(WorkflowStatusUIItem uiItem)
		{
			string[] array = (string[])((ChoiceValue)uiItem.getFieldValue()).getValue();
			// A missing array or a blank first entry means no status, returned as "" rather than
			// null.
			if (JColl.isNullOrEmpty(array) || array[0].Equals(""))
			{
				return "";
			}
			ChoiceFieldDefinition choiceFieldDefinition = (ChoiceFieldDefinition)uiItem.getField().getDefinition();
			string[] array2 = (string[])choiceFieldDefinition.getChoices(true);
			// The first stored entry is a trimmed numeric index into the definition's choices, so
			// a stored " 2" selects the third choice.
			return array2[Integer.parseInt(array[0].Trim())];
		}

		public virtual string getRatingDisplayName(RatingUIItem uiItem)
		{
			object propertyValue = uiItem.getPropertyValue();
			// A missing rating yields "" instead of the null the shared fallback would give.
			return (propertyValue == null) ? "" : JTextUtil.trimRight(propertyValue.ToString(), ".0");
		}

		public virtual string getManagedMetadataDisplayName(ManagedMetadataUIItem uiItem)
		{
			return uiItem.getStringValue();
		}

		public virtual string getManagedKeywordsDisplayName(ManagedKeywordsUIItem uiItem)
		{
			return uiItem.getStringValue();
		}
	}
}
