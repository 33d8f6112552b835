/*
 * Converts lookup field values between stored objects and display strings, with separate branches
 * for date-time and number lookups. convertValuesInternally turns values into strings for display,
 * and getWrapperValueSetter turns edited strings back into values for setting. Both choose their
 * branch from the lookup definition's values type. The class keeps no state, so the lookup dialog
 * and drop-down items share these static helpers.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.properties
{
	
	
	public abstract class LookupChoicePropertyUIItem : java.lang.Object
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 130, 98, 107, 105, 110, 101, 107, 158, 236, 60, 234, 70, 131, 113, 109, 133, 159, 17, 98, 236, 59, 234, 72, 163, 102, 59, 173, 133, 105, 101, 178})]
		public static System.String[] convertValuesInternally(object[] vals, com.daltedor.contentlibrary.metadata.LookupFieldDefinition desc)
		{
			// A null array gives an empty array rather than null, and it skips the default-value
			// fallback further down.
			if (vals == null)
				return new System.String[0];
			
			System.String[] result = new System.String[vals.Length];
			if (desc.getValuesType() == com.daltedor.contentlibrary.metadata.FieldTypeEnum.DateAndTime)
			{
				for (int i = 0; i < vals.Length; i++)
				{
					// Strings pass through unchanged. Other objects are formatted as a date or a
					// date-and-time, depending on the values definition's isDateOnly.
					if (!(vals[i] is System.String))
					{
						result[i] = DateTimeConverter.formatDate(vals[i], ((com.daltedor.contentlibrary.metadata.DateTimeFieldDefinition) desc.getValuesDefinition()).isDateOnly());
					}
					else
					{
						result[i] = java.lang.Object.instancehelper_toString(vals[i]);
					}
				}
				return result;
			}
			else if (desc.getValuesType() == com.daltedor.contentlibrary.metadata.FieldTypeEnum.Number)
			{
				// For Number lookups the values definition must be a NumberFieldDefinition, or
				// this cast throws.
				com.daltedor.contentlibrary.metadata.NumberFieldDefinition ndef = (com.daltedor.contentlibrary.metadata.NumberFieldDefinition) desc.getValuesDefinition();
				for (int i = 0; i < vals.Length; i++)
				{
					try
					{
						// Formats with the definition's decimal places and percentage flag. If
						// conversion throws, the value's own toString text is kept instead.
						result[i] = com.daltedor.utils.Utils.format(com.daltedor.utils.Utils.getdouble(vals[i]), ndef.getDecimalPlaces(), ndef.getShowPercentage());
					}
					catch (System.Exception)
					{
						result[i] = java.lang.Object.instancehelper_toString(vals[i]);
					}
				}
				return result;
			}
			
			for (int i = 0; i < vals.Length; i++)
			{
				// In this general branch, null entries become empty strings.
				result[i] = (vals[i] == null) ? "" : java.lang.Object.instancehelper_toString(vals[i]);
			}
			// Only a zero-length input reaches this point. The definition's default value, when
			// there is one, then becomes the single entry.
			if (result.Length == 0)
			{
				System.Object dv = desc.getDefaultValue();
				if (dv != null)
				{
					return new System.String[]{java.lang.Object.instancehelper_toString(dv)};
				}
			}
			return result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(14)]
		public LookupChoicePropertyUIItem()
		{
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 138, 130, 105, 113, 133, 159, 16, 98, 231, 59, 234, 72, 163, 113, 109, 133, 159, 17, 98, 231, 59, 234, 72, 163})]
		public static object[] getWrapperValueSetter(System.String[] vals, com.daltedor.contentlibrary.metadata.LookupFieldDefinition desc)
		{
			// The output has the same length as the input. vals must not be null, because its
			// Length is read right away.
			object[] wrapped = new object[vals.Length];
			if (desc.getValuesType() == com.daltedor.contentlibrary.metadata.FieldTypeEnum.DateAndTime)
			{
				for (int i = 0; i < vals.Length; i++)
				{
					try
					{
						// Each string is parsed as a date with the same date-only setting used for
						// display. Text that fails to parse is kept as the original string.
						wrapped[i] = DateTimeConverter.parseDate(vals[i], ((com.daltedor.contentlibrary.metadata.DateTimeFieldDefinition) desc.getValuesDefinition()).isDateOnly());
					}
					catch (System.Exception)
					{
						wrapped[i] = vals[i];
					}
				}
				return wrapped;
			}
			else if (desc.getValuesType() == com.daltedor.contentlibrary.metadata.FieldTypeEnum.Number)
			{
				com.daltedor.contentlibrary.metadata.NumberFieldDefinition ndef = (com.daltedor.contentlibrary.metadata.NumberFieldDefinition) desc.getValuesDefinition();
				for (int i = 0; i < vals.Length; i++)
				{
					try
					{
						// The text is parsed as a double and then formatted back, so each entry
						// holds the output of Utils.format, not a number. Unparsable text is kept
						// as it is.
						wrapped[i] = com.daltedor.utils.Utils.format(java.lang.Double.parseDouble(vals[i]), ndef.getDecimalPlaces(), ndef.getShowPercentage());
					}
					catch (System.Exception)
					{
						wrapped[i] = vals[i];
					}
				}
				return wrapped;
			}
			else
			{
				// For all other types the same input array is returned, not a new one.
				return vals;
			}
		}
	}
}
