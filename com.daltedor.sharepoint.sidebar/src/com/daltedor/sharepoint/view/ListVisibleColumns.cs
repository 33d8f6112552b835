/*
 * Builds the set of list columns a sidebar view can show, wrapping a provisioned column list that
 * stores them. The constructor gathers built-in columns, hidden bookkeeping columns and any
 * columns from the sidebar plugin chain. It drops those whose server type has no connection
 * factory, then upgrades a matching stored column or adds the new one. Name lookups go through
 * getColumn, which matches within one server type, first on name or display name and then on
 * alternate server names. Fixed pixel widths for icon and rating columns sit in a static map
 * computed once from the UI scale.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.view
{
	using Shell = org.eclipse.swt.widgets.Shell;
	using Display = org.eclipse.swt.widgets.Display;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using ProvisionedVisibleColumnList = com.daltedor.sharepoint.sidebar.visiblecolumns.ProvisionedVisibleColumnList;
	using FieldMap = com.daltedor.contentlibrary.metadata.FieldMap;
	using FieldDefinition = com.daltedor.contentlibrary.metadata.FieldDefinition;
	using ContentSiteConnection = com.daltedor.contentlibrary.ContentSiteConnection;
	using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;

	public class ListVisibleColumns : Object
	{
		public const string NAME_COLUMN = "Name";
		public const string TITLE_COLUMN = "Title";
		public const string TYPEICON_COLUMN = "Type";
		public const string FILESIZE_COLUMN = "FileSize";
		public const string MODIFIED_COLUMN = "Modified";
		public const string CREATEDBY_COLUMN = "CreatedBy";
		public const string MODIFIEDBY_COLUMN = "ModifiedBy";
		public const string CHECKEDOUTTO_COLUMN = "CheckedOutTo";
		public const string CHECKINCOMMENTS_COLUMN = "CheckInComments";
		public const string CREATED_COLUMN = "Created";
		public const string VERSION_COLUMN = "Version";
		public const string CONTENTTYPE_COLUMN = "ContentType";
		public const string PATH_COLUMN = "Path";
		public const string SITENAME_COLUMN = "hrmSiteName"; 
		public const string APPICON_COLUMN = "hrmAppIcon";
		public const string APPROVAL_STATUS = "ModerationStatus";
		public const string APPROVAL_COMMENTS = "ModerationComments";
		public const string RATING = "Rating";
		public const string KEYWORDS = "Keywords";
		public const string COMMENTS_COLUMN = "Comments";
		public const string ATTACHMENTS_COLUMN = "Attachments";
		public const string FAVORITE_URL_COLUMN = "--Favorite-Url--";
		public const string FAVORITE_INDEX_COLUMN = "--Favorite-Index--";
		public const string LAST_SYNC_COLUMN = "--LastSync--";
		public static readonly string TypeFieldName = FieldMap.Map(8);
		public static readonly string NameFieldName = FieldMap.Map(14);
		public const string SPAlternateNameFieldName = "FileLeafRef";
		public const string SPAlternateNameFieldName2 = "LinkFilenameNoMenu";
		public const string SPAlternateNameFieldName3 = "NameOrTitle";
		public static readonly string TitleFieldName = FieldMap.Map(0);
		public const string LinkTitleFieldName = "LinkTitle";
		public const string SPAlternateTitleFieldName = "LinkTitleNoMenu";
		public static readonly string SizeFieldName = FieldMap.Map(1);
		public static readonly string ModifiedFieldName = FieldMap.Map(5);
		public static readonly string ModifiedByFieldName = FieldMap.Map(6);
		public static readonly string CreatedFieldName = FieldMap.Map(2);
		public static readonly string CreatedByFieldName = FieldMap.Map(3);
		public static readonly string VersionFieldName = FieldMap.Map(4);
		public const string SharedDateFieldName = "SharedDate";
		public const string SharedByFieldName = "SharedBy";
		public static readonly string CheckedOutToFieldName = FieldMap.Map(7);
		public static readonly string ChekinCommentFieldName = FieldMap.Map(9);
		public static readonly string ContentTypeFieldName = FieldMap.Map(10);
		public static readonly string ApporvalStatusFieldName = FieldMap.Map(12);
		public static readonly string ApproverCommentFieldName = FieldMap.Map(11);
		public static readonly string RatingFieldName = FieldMap.Map(13);
		public static readonly string KeywordsFieldName = FieldMap.Map(15);
		public static readonly string AttachmentsFieldName = FieldMap.Map(18);

		/// <summary>
		/// Field a column filter cannot be saved into a view query for.
		/// </summary>
		public const string TextFieldName = "Text";
		public const string KeywordsSearchFieldName = "owstaxIdTaxKeyword";
		public const string ComplianceLabelFieldName = "_ComplianceTag";
		public const string IsRecordFieldName = "_IsRecord";

		/// <summary>
		/// Built-in columns created on construction, in this order; each starts shown only if it
		/// also appears in defaultShownColumns.
		/// </summary>
		private static readonly string[] defaultColumns = new string[]{TYPEICON_COLUMN, TITLE_COLUMN, NAME_COLUMN, PATH_COLUMN, FILESIZE_COLUMN, MODIFIED_COLUMN, CREATEDBY_COLUMN, MODIFIEDBY_COLUMN, CHECKEDOUTTO_COLUMN, CHECKINCOMMENTS_COLUMN, CREATED_COLUMN, VERSION_COLUMN, CONTENTTYPE_COLUMN, APPROVAL_STATUS, APPROVAL_COMMENTS, RATING, KEYWORDS, APPICON_COLUMN, SITENAME_COLUMN}; 
		/// <summary>
		/// Pairs of column name and the column to insert it before; both the app icon and site name
		/// columns are placed before Path.
		/// </summary>
		private readonly string[][] defaultColumnPositions = new string[][]{new string[]{APPICON_COLUMN, PATH_COLUMN}, new string[]{SITENAME_COLUMN, PATH_COLUMN}}; 
		internal string[] defaultShownColumns = new string[]{NAME_COLUMN, TYPEICON_COLUMN, LAST_SYNC_COLUMN, MODIFIEDBY_COLUMN, MODIFIED_COLUMN, PATH_COLUMN, SITENAME_COLUMN, APPICON_COLUMN}; 

		/// <summary>
		/// Bookkeeping columns created with dialogHidden true, which also forces them shown.
		/// </summary>
		private static readonly string[] defaultHiddenColumns = new string[]{FAVORITE_URL_COLUMN, LAST_SYNC_COLUMN}; 

		private const string HighRes = "_HR";

		private readonly com.daltedor.sharepoint.sidebar.visiblecolumns.ProvisionedVisibleColumnList _visibleColumns;

		public const int ServerNamesVersion = 1;
		public const int VisibilityVersion = 2;

		/// <summary>
		/// Maps a column name to an Integer pixel width; filled once in the static constructor and
		/// read only through getConstWidth.
		/// </summary>
		private static readonly HashMap ConstWidths;
		public const int VariableWidth = -1;
		/// <summary>
		/// Returns the fixed width for the type icon, attachments, app icon and rating columns, and
		/// VariableWidth (-1) for any name not in the map.
		/// </summary>
		public static int getConstWidth(string colName)
		{
			return !ConstWidths.containsKey(colName) ? VariableWidth : ((Integer)ConstWidths.get(colName)).intValue();
		}

		/// <summary>
		/// The wrapped list works with the provisioned form of a column, so removal and index
		/// changes pass getProvisionedColumn() while adding passes the column itself.
		/// </summary>
		public virtual void removeListColumn(ListColumn column)
		{
			_visibleColumns.removeListColumn(column.getProvisionedColumn());
		}

		public virtual void addNewListColumn(ListColumn column)
		{
			_visibleColumns.addNewListColumn(column);
		}

		public virtual void setItemIndex(ListColumn column, int index)
		{
			_visibleColumns.setItemIndex(column.getProvisionedColumn(), index);
		}

		public virtual ListColumn[] getColumns()
		{
			return _visibleColumns.getColumns();

		}

		public virtual bool showIcons()
		{
			return _visibleColumns.showIcons();
		}

		/// <summary>
		/// Merges generated columns into the wrapped list. A column already stored under the same
		/// server type is upgraded from the stored one, otherwise it is appended. Because matching
		/// goes through getColumn, a stored column whose display name or server name equals the new
		/// column's name also counts as a match.
		/// </summary>
		public ListVisibleColumns(ProvisionedVisibleColumnList visibleColumns, bool upgrading)
		{
			_visibleColumns = visibleColumns;
			Collection newColumns = getExtendedColumns();
			Iterator it = newColumns.iterator();
			while (it.hasNext())
			{
				ListColumn column = (ListColumn)it.next();
				ListColumn uc = getColumn(column.getName(), column.getServerType());
				if (uc != null)
				{
					column.upgradeColumn(uc);
				}
				else
				{
					addNewListColumn(column);
				}
			}
		}

		/// <summary>
		/// Returns the first column of the given server type that matches name, or null; a null or
		/// empty name resolves to the Type icon column.
		/// </summary>
		public virtual ListColumn getColumn(string name, string serverTypeName)
		{
			if (JTextUtil.IsNullOrEmpty(name))
			{
				return getColumn(TYPEICON_COLUMN, serverTypeName); // Get type column
			}

			// first look for exact match (display name, column name) for each server type
			ListColumn[] columns = getColumns();
			// First pass compares case-insensitively with the internal name and the display name,
			// so such a match wins over a server-name match in a column earlier in the list.
			for (int i = 0; i < columns.Length; i++)
			{
				ListColumn column = columns[i];
				if (!String.instancehelper_equals(serverTypeName, column.getServerType()))
				{
					continue;
				}
				if (java.lang.String.instancehelper_equalsIgnoreCase(name, column.getName()) || java.lang.String.instancehelper_equalsIgnoreCase(name, column.getDisplayName()))
				{
					return column;
				}
			}

			// second - look in server names array, for each server type
			for (int i = 0; i < columns.Length; i++)
			{
				ListColumn column = columns[i];
				if (!String.instancehelper_equals(serverTypeName, column.getServerType()))
				{
					continue;
				}

				// Alternate names set on the column; for example the Keywords column answers to
				// owstaxIdTaxKeyword, set in createColumn.
				string[] serverNames = column.getServerNames(true);
				for (int j = 0; j < serverNames.Length; j++)
				{
					string serverName = serverNames[j];
					if (java.lang.String.instancehelper_equalsIgnoreCase(name, serverName))
					{
						return column;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Tries the field's name first and falls back to its display name only when the name found
		/// nothing and the two differ ignoring case, so an identical lookup is not repeated.
		/// </summary>
		public virtual ListColumn getColumn(FieldDefinition key, string serverTypeName)
		{
			ListColumn col = getColumn(key.getName(), serverTypeName);
			return col == null && !java.lang.String.instancehelper_equalsIgnoreCase(key.getName(), key.getDisplayName()) ? getColumn(key.getDisplayName(), serverTypeName) : col;
		}

		/// <summary>
		/// The result holds built-in columns, then hidden bookkeeping columns, then plugin columns;
		/// the constructor merges them in that order.
		/// </summary>
		private java.util.Collection getExtendedColumns()
		{
			ArrayList newColumns = new ArrayList();
			string[] staticColumnsNames = defaultColumns;      // Default column
			for (int i = 0; i < staticColumnsNames.Length; ++i)
			{
				((java.util.List)newColumns).add(createColumn(staticColumnsNames[i], false));
			}

			string[] nonViewColumnsNames = defaultHiddenColumns;
			for (int i = 0; i < nonViewColumnsNames.Length; ++i)
			{
				((java.util.List)newColumns).add(createColumn(nonViewColumnsNames[i], true));
			}

			// Plugin columns are appended only when the chain returns a non-empty array.
			ListColumn[] pluginColumns = ExtensionsHelper.getSidebarPluginsChain().extendedVisibleColumns();
			if (JColl.hasElements((object[])pluginColumns))
			{
				((java.util.List)newColumns).addAll(java.util.Arrays.asList((object[])pluginColumns));
			}

			// Columns whose server type has no registered connection factory are removed here and
			// are not merged into the list.
			JColl.filter(newColumns, new SupportedColumnFilter(this));
			return newColumns;
		}

		internal class SupportedColumnFilter : Object, Predicate
		{
			internal ListVisibleColumns owner;

			/// <summary>
			/// Keeps a column only when ContentSiteConnection has a factory for its server type.
			/// </summary>
			public virtual bool evaluate(ListColumn item)
			{
				if (ContentSiteConnection.getFactory(item.getServerType()) != null)
					return true;
				else
					return false;
			}

			internal SupportedColumnFilter(ListVisibleColumns lvc)
			{
				owner = lvc;
			}

			/// <summary>
			/// Untyped entry point used by JColl.filter; it casts to ListColumn, so an element of
			/// another type fails the cast.
			/// </summary>
			public virtual bool evaluate(object obj)
			{
				return evaluate((ListColumn)obj);
			}
		}

		/// <summary>
		/// dialogHidden columns are always shown; others are shown only when listed in
		/// defaultShownColumns. For example, Keywords is not in that list and starts not shown, but
		/// the Keywords branch below makes it visible and optional.
		/// </summary>
		private ListColumn createColumn(string columnName, bool dialogHidden)
		{
			bool shown = dialogHidden || JColl.contains((object[])defaultShownColumns, columnName);
			ListColumn listColumn = new ListColumn(columnName, shown);
			listColumn.setDialogHidden(dialogHidden);
			if (java.lang.String.instancehelper_equals(TYPEICON_COLUMN, columnName))
			{
				listColumn.setImg(FabricImages.__ne736357998d45b9c263dffd5.getImage());
			}
			if (java.lang.String.instancehelper_equals(APPICON_COLUMN, columnName))
			{
				listColumn.setImg(FabricImages.__n37dd58a23d4a50c63f141670.getImage());
			}
			if (java.lang.String.instancehelper_equals(KEYWORDS, columnName))
			{
				listColumn.setServerNames(new string[]{KeywordsSearchFieldName});
				listColumn.setVisible(true);
				listColumn.setOptional(true);
				// The value 2 equals VisibilityVersion.
				listColumn.setVersion(2);
			}
			// A column gets an insert-before target when its name matches the first entry of a
			// pair; if several pairs matched, the last one would win.
			string[][] positions = defaultColumnPositions;
			for (int i = 0; i < positions.Length; i++)
			{
				string[] pos = positions[i];
				if (java.lang.String.instancehelper_equals(pos[0], columnName))
				{
					listColumn.setInsertBeforeColumn(pos[1]);
				}
			}
			return listColumn;
		}

		static ListVisibleColumns()
		{
			// A 16-pixel image size scaled by JUIUtil.scaleRaw plus 10 pixels; if scaleRaw
			// returned its argument unchanged, icon columns would be 26 wide and rating 80.
			int extendedHeight = JUIUtil.scaleRaw(16) + 10;
			ConstWidths = new HashMap();
			ConstWidths.put(TYPEICON_COLUMN, Integer.valueOf(extendedHeight));
			ConstWidths.put(ATTACHMENTS_COLUMN, Integer.valueOf(extendedHeight));
			ConstWidths.put(APPICON_COLUMN, Integer.valueOf(extendedHeight));
			ConstWidths.put(RATING, Integer.valueOf(JUIUtil.scaleRaw(80)));
		}

		/// <summary>
		/// Builds a new wrapper around the same provisioned list instead of copying it, and reruns
		/// the constructor merge against that shared list.
		/// </summary>
		public override object clone()
		{
			return new ListVisibleColumns(_visibleColumns, false);
		}
	}
}
