/*
 * Holds only two public string constants, each set to the camel-case form of its own name.
 */
using com.daltedor.utils;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.social
{
	public class IconLookup
	{
		public const string ICON_URL_BY_LIST_ID = "iconUrlByListId";
		public const string ICON_URL_BY_DESCRIPTOR_ID = "iconUrlByDescriptorId";
	}
}
