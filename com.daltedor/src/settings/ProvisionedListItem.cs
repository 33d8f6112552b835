/*
 * Settings list item that is valid only when its default value is non-empty, and whose new IDs are
 * random GUID strings.
 */
using System;
using com.daltedor.utils;

namespace com.daltedor.settings
{
	public class ProvisionedListItem : ProvisionedItem
	{
		public ProvisionedListItem (ISettingsProvider settings, String path) : base(settings, path)
		{

		}

		public virtual bool isValid()
		{
			return CultureUtils.NotEmpty(getDefaultValue());
		}

		public static string newID()
		{
			return System.Guid.NewGuid().ToString();
		}
			
	}
}
