/*
 * Wraps one provisioned setting that holds a support-email message as its default value. `upgrade`
 * stores a non-empty message, `getMessage` reads it back with a caller fallback, and `isDisabled`
 * reads a separate boolean flag, passing false as its fallback.
 */
using com.daltedor.common;
using com.daltedor.settings;

namespace com.daltedor.sharepoint.sidebar
{
	using System;
	
	public class MainPageSupportEmail:com.daltedor.settings.ProvisionedItem
	{
		private const System.String ITEM_NAME = "MainPageSupportEmail";
		private const System.String DisableSupportEmail = "DisableSupportEmail";
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 139, 130, 111})]
		public MainPageSupportEmail(com.daltedor.settings.ISettingsProvider settings):base(settings, "MainPageSupportEmail")
		{
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 138, 162, 105, 106})]
		public virtual void  upgrade(System.String message)
		{
			if (!JTextUtil.IsNullOrEmpty(message))
			{
				setDefaultValue(message);
			}
		}
		
		[IKVM.Attributes.LineNumberTable(25)]
		public virtual bool isDisabled()
		{
			return getBooleanValue(DisableSupportEmail, false);
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 135, 130, 104})]
		public virtual System.String getMessage(System.String defaultMessage)
		{
			System.String message = getDefaultValue();
			// A stored empty string is returned as is; only a null default makes the caller's
			// fallback win.
			return (message != null)?message:defaultMessage;
		}
	}
}
