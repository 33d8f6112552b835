/*
 * Defines property key names for search nodes. Each key starts with "searchnode.", which keeps the
 * keys apart from other property names.
 */
using System;

namespace com.daltedor.contentlibrary.search
{
	public class SearchNodeProperties
	{
		public const String Prefix = "searchnode.";
		public const String NoNavigableParent = Prefix + "NoNavigableParent";
		public const String SiteCollectionUrl = Prefix + "SiteCollectionUrl";
		public const String NoContainingParent = Prefix + "NoContainingParent";
		public const String IsContainer = Prefix + "IsContainer";
	}
}
