using System;
using com.daltedor.obvaro.data;
using com.daltedor.utils;

namespace com.daltedor.obvaro.bridge.outlook
{
	public static class EWSProperties
	{
		public static readonly Guid HarmonyPropertiesSetId = new Guid("D97A00B7-F7D7-459E-91CB-359078B0D5E7");
		/// <summary>
		/// Format "B" writes the GUID in braces, so this URL always embeds HarmonyPropertiesSetId
		/// and the two values cannot drift apart.
		/// </summary>
		public static readonly string HarmonyPropertiesSet = string.Format("http://schemas.microsoft.com/mapi/string/{0}/harmon.ie/", HarmonyPropertiesSetId.ToString("B"));
		public static readonly string ObvaroyPrefix = "Obvaro";
		public static readonly string ObvaroInternal = "Internal/";
		/// <summary>
		/// Evaluates to "Internal/Channel". Static initializers run in textual order, so
		/// ObvaroInternal must stay declared above the fields that use it.
		/// </summary>
		public static readonly string ChannelId = ObvaroInternal + "Channel";
		public static readonly string ChannelName = PropertyUtils.getPropertyValueName(ChannelId);
		public static readonly string AttachmentLinks = ObvaroInternal + "AttachmentLinks";

		public static MailProperty CreateProperty(string name, string value)
		{
			MailProperty prop = new MailProperty();
			// Every name gets the "Obvaro/" prefix, e.g. CreateProperty("Foo", "x") gives the
			// name "Obvaro/Foo" in the property set above.
			prop.Name = string.Format("{0}/{1}", ObvaroyPrefix, name);
			prop.Value = value;
			prop.Type = "String";
			prop.PropertiesSetId = HarmonyPropertiesSetId;
			return prop;
		}
	}
}
