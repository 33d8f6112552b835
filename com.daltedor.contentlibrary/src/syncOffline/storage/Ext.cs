/*
 * Helpers for offline storage: a node's account index as text, its SQLQueries type string,
 * item-by-item StringCollection conversion, and quote escaping for SQL literals.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SqlClient;
using com.daltedor.contentlibrary;

namespace com.daltedor.contentlibrary.syncOffline.storage
{
	public static class Ext
	{

		internal static string getAccountId(this ContentNode node)
		{
			return ((sharepoint.SPUserInfo)node.getSite().getConnectionInfo().getUserInfo()).getUserIndex().ToString();
		}

		internal static string getListItemType(ContentNode node)
		{
			// Tests run in this order and the first match wins; a node of none of these types
			// yields null.
			return node is Document ? SQLQueries.DocumentType : node is ContentLibrary ? SQLQueries.ContentLibraryType : node is DocumentSet ? SQLQueries.DocumentSetType : node is Folder ? SQLQueries.FolderType : node is ContentSite ? SQLQueries.ContentSiteType : null;
		}

		internal static List<string> ConvertAll(this StringCollection that, Converter<string, string> convert)
		{
			List<string> retList = new List<string>(that.Count);
			foreach (string item in that) retList.Add(convert(item));
			return retList;
		}

		internal static string encode(string val)
		{
			return val;
		}
        internal static string escapeApostrophesForSQL(this String me)
        {
            // Doubling each apostrophe lets the text sit inside a '...' SQL literal: it's becomes
            // it''s.
            return me.Replace("'", "''");
        }

	}
}
