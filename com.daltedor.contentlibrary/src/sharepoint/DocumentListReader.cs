/*
 * Wraps a SharePoint list result set so that each row can be read as a document or folder. The
 * constructor looks up every column position once, and the typed properties read the current row
 * through those positions. A position of -1 means the column is absent, and each accessor then
 * returns a default. The caller moves between rows with read(); properties and GetMetadata always
 * describe the row last read. Repeated string values go through GetKey, so equal strings across
 * rows share one instance held in _uniqueKeys.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using com.daltedor.utils;
using System.IO;

namespace com.daltedor.contentlibrary.sharepoint
{
	/// <summary>
	/// Wrapper class for the resultset introduced by the Document list method set in sharepoint
	/// </summary>
	public class DocumentListReader : IDocumentReader
	{
		// public interface
		public const string EmptyFieldsNode = "<ViewFields></ViewFields>";
		/// <summary>
		/// Caches each column position once, so the per-row accessors never look up names. The code
		/// treats -1 from GetOrdinal as a missing column. Rating tries three column names in turn
		/// and keeps the first one found. A null sitePrefix becomes empty, which turns off prefix
		/// stripping in RelativeUrl.
		/// </summary>
		public DocumentListReader( IDataReader reader, string sitePrefix)
		{
			_uniqueKeys = new Hashtable(StringComparer.Ordinal);
			_reader = reader;
			_contentTypeOrdinal = reader.GetOrdinal("ContentType");
			_contentTypeIdOrdinal = reader.GetOrdinal("ContentTypeId");
			_fsObjectTypeOrdinal = reader.GetOrdinal("FSObjType");
			_docIconOrdinal = reader.GetOrdinal( "DocIcon");
			_titleOrdinal = reader.GetOrdinal( "Title");
			_linkTitleOrdinal = reader.GetOrdinal( "LinkTitle");
			_linkFilenameOrdinal = reader.GetOrdinal("LinkFilename");
			_fileLeafRefOrdinal = reader.GetOrdinal( "FileLeafRef");
			_fileRefOrdinal = reader.GetOrdinal( "FileRef");

			_idOrdinal = reader.GetOrdinal("ID");
			_uniqueIdOrdinal = reader.GetOrdinal("UniqueId");

			_checkedOutTo = reader.GetOrdinal("CheckoutUser");
			_uiVersionString = reader.GetOrdinal( "_UIVersionString");
			_hiddenVersionString = reader.GetOrdinal( "owshiddenversion");
			_fileSizeDisplayOrdinal = reader.GetOrdinal( "FileSizeDisplay");
			_modifiedOrdinal = reader.GetOrdinal( "Modified");
			_createdByOrdinal = reader.GetOrdinal( "Author");
			_ModifiedByOrdinal = reader.GetOrdinal( "Editor");
			_checkinCommentOrdinal = reader.GetOrdinal( "_CheckinComment");
			_createdOrdinal = reader.GetOrdinal("Created");
			//SKU PED exception
			_createdX0020DateOrdinal = reader.GetOrdinal("Created_x0020_Date");
			_isCheckedoutToLocalOrdinal = reader.GetOrdinal("IsCheckedoutToLocal");
			_moderationStatusOrdinal = reader.GetOrdinal("_ModerationStatus");
			_moderationCommentsOrdinal = reader.GetOrdinal("_ModerationComments");
			_ratingOrdinal = reader.GetOrdinal("AverageRating");
			if (-1 == _ratingOrdinal)
				_ratingOrdinal = reader.GetOrdinal(Metadata.FieldInfoTypesFactory.RATING_BETA);
			if (-1 == _ratingOrdinal)
				_ratingOrdinal = reader.GetOrdinal(Metadata.FieldInfoTypesFactory.RATING_BETA_CALENDAR);

			_sitePrefix = sitePrefix ?? string.Empty;
			_metaInfoOrdinal = reader.GetOrdinal("MetaInfo");
		}

		public bool read()
		{
			return _reader.Read();
		}

		#region Reader methods
		public bool IsCheckedoutToLocal
		{
			get
			{
				// Takes the part after the combined-value marker and compares it with "0" by
				// ordinal order. A value of "1" gives true and "0" gives false; string.Compare
				// ranks null below any string, so a null result gives false.
				return string.Compare(GetSPCombinedValue(getString(_isCheckedoutToLocalOrdinal)), "0", StringComparison.Ordinal) > 0;
			}
		}

		public bool IsDirectory
		{
			get
			{								
				// Checks are tried in order and the first present column decides. An FSObjType
				// such as "12;#1" ends with "#1" and marks a folder. Otherwise a content type id
				// starting with "0x0120" counts, and last a content type name of "Folder".
				if (_fsObjectTypeOrdinal >= 0 && !_reader.IsDBNull(_fsObjectTypeOrdinal))
					return _reader.GetString(_fsObjectTypeOrdinal).EndsWith( "#1");
				if (_contentTypeIdOrdinal >= 0 && !_reader.IsDBNull(_contentTypeIdOrdinal))
					return _reader.GetString(_contentTypeIdOrdinal).StartsWith("0x0120");

				return _contentTypeOrdinal >= 0 && "Folder" == _reader.GetString( _contentTypeOrdinal );
			}
		}

		/// <summary>
		/// Keeps one string instance per distinct value, compared ordinally. The table is never
		/// cleared, so it grows with every distinct value this reader sees.
		/// </summary>
		private string GetKey( string key )
		{
			object tmp = _uniqueKeys[key];
			if ( tmp != null )
				return (string)tmp;

			_uniqueKeys[key] = key;
			return key;
		}

		/// <summary>
		/// Builds a name-to-value table from two sources. First it parses the MetaInfo text, one
		/// entry per line, in the form "name:type|value". Then every column of the row is copied
		/// in, and a column overwrites a MetaInfo entry of the same name.
		/// </summary>
		public Hashtable GetMetadata()
		{
			Hashtable hash = new Hashtable( _reader.FieldCount, StringComparer.Ordinal);
			string metainfoText = getString( _metaInfoOrdinal);
			if ( null != metainfoText)
			{
				// NOTE: results from userinfo.aspx are prefixed with "<id>;#". strip that here for consistency with
				// results from dspsts.asmx
				string prefix = string.Format("{0}{1}", Id, ";#");
				// For an item with Id 12 the prefix is "12;#". When the ID column is missing, Id
				// is -1 and the prefix becomes "-1;#".
				if ( metainfoText.StartsWith( prefix, StringComparison.Ordinal ) )
					metainfoText = metainfoText.Substring( prefix.Length );

				metainfoText = System.Web.HttpUtility.HtmlDecode(metainfoText);
				StringReader reader = new StringReader(metainfoText);
				string line;
				while ( null != (line = reader.ReadLine()))
				{
					// A line without '|' keeps the whole line as both name and value. A trailing
					// '|' gives an empty value, and the line is then skipped below.
					int splitPos = line.IndexOf('|');
					string fieldName = line;
					string fieldValue = line;
					if (splitPos >= 0)
					{
						fieldName = line.Substring(0, splitPos);
						if (splitPos < line.Length - 1)
							fieldValue = line.Substring(splitPos + 1, line.Length - 1 - splitPos );
						else
							fieldValue = string.Empty;
					}
					// The name ends at the last colon, so "vti_title:SW|Report" yields name
					// "vti_title" and value "Report". A line with no colon, or with the colon
					// first, is dropped.
					int semiColonPos = fieldName.LastIndexOf( ":" );
					if ( semiColonPos <= 0 )
						continue;
					string name = com.daltedor.utils.Utils.EncodeMetadataItem(fieldName.Substring(0, semiColonPos));
					if(string.IsNullOrEmpty(fieldValue) || IgnoredVtiFields.ContainsKey(name))
						//skip hidden unvisible vti fields
						// we will get only user vti in both sharepoint and divine,
						// no need to get internal vti fields 
					{
						continue;
					}

					// Inside MetaInfo the first line for a name wins, and later duplicates are
					// ignored.
					if ( !hash.ContainsKey( name ))
						hash[GetKey(name)] = GetKey( fieldValue );
				}
			}

			for ( int index = 0; index < _reader.FieldCount; index++ )
			{
				object value = _reader.GetValue( index );
				if ( value == null )
					continue;
				// Empty strings are skipped so they never replace a MetaInfo value with nothing.
				// Other strings are interned.
				if (value is string)
				{
					if (string.IsNullOrEmpty((string)value))
						continue;
					value = GetKey( (string)value );
				}
				string name = GetKey( _reader.GetName( index ) );
				if ( name == "MetaInfo" )
					continue;
				hash[name] = value;
			}
			return hash;
		}

		public string DocIcon
		{
			get
			{
				return getString(_docIconOrdinal);
			}
		}

		public int Id
		{
			get
			{
				return getInt(_idOrdinal);
			}
		}

		public string UniqueId
		{
			get
			{
				// Drops everything up to and including the first ";#", so "12;#abc" gives "abc". A
				// value without the marker is returned unchanged.
				string upath = getString(_uniqueIdOrdinal);
				if (upath == null)
					return upath;
				int colonpos = upath.IndexOf(";#");
				if (colonpos != -1)
					upath = upath.Substring(colonpos + 2);

				return upath;
			}
		}

		public string Title
		{
			get
			{
				return getString(_titleOrdinal);
			}
		}

		public string Name
		{
			get
			{
				// Falls back in order: LinkFilename, then FileLeafRef with any "id;#" prefix
				// removed, then LinkTitle, then Title. A source counts as missing when it is null
				// or empty.
				string name = getString(_linkFilenameOrdinal);
				if ( string.IsNullOrEmpty( name ) )
				{
					name = getString( _fileLeafRefOrdinal );
					int colonpos = name != null ? name.IndexOf(";#") : -1;
					if (colonpos != -1)
						name = name.Substring(colonpos + 2);
					if ( string.IsNullOrEmpty( name ) )
					{
						name = getString(_linkTitleOrdinal);
						if ( string.IsNullOrEmpty( name ) )
						{
							name = getString(_titleOrdinal);
						}
					}
				}
				return name;
			}
		}

		public string RelativeUrl
		{
			get
			{
				// FileRef = '<site relative URL>;#<site guid>;#<unique guid>;#<item id>;#<folder page>;#<item name>'
				string result = getString(_fileRefOrdinal);
				// Keeps the part after the first '#'. The site prefix and one more character, the
				// separator, are then removed when the helper reports a match. For example
				// "3;#sites/a/Docs/f.doc" with prefix "sites/a" gives "Docs/f.doc".
				string folderpage = GetSPCombinedValue(result);
				if (CultureUtils.NotEmpty(folderpage) && _sitePrefix.Length > 0 && WebHelpers.urlStartsWith( folderpage, _sitePrefix))
					folderpage = folderpage.Substring( _sitePrefix.Length + 1);
				return folderpage;
			}
		}

		public string ContentType
		{
			get
			{
				return getString(_contentTypeOrdinal);
			}
		}

		public string ContentTypeId
		{
			get
			{
				return getString(_contentTypeIdOrdinal);
			}
		}

		public string Version
		{
			get
			{
				// When _UIVersionString is absent the hidden version number is used as text. If
				// that column is missing too, the result is "-1".
				string retval = getString(_uiVersionString);
				if (retval == null)
				{
					retval = HiddenVersion.ToString();
				}
				return retval;
			}
		}

		public int HiddenVersion
		{
			get
			{
				return getInt(_hiddenVersionString);
			}
		}

		public string CheckedOutUser
		{
			get
			{
				return getString(_checkedOutTo);
			}
		}

		public long FileSize
		{
			get
			{
				// Returns -1 when the display size is missing or empty; otherwise the text is
				// parsed with the invariant-culture helper.
				string fsize = getString(_fileSizeDisplayOrdinal);
				if (string.IsNullOrEmpty(fsize))
				{
					return -1;
				}
				else
				{
					return CultureUtils.InvParseLong( fsize );
				}

			}
		}

		public DateTime Modified
		{
			get
			{
				return getDateTime(_modifiedOrdinal);
			}
		}

		public string CreatedBy
		{
			get
			{
				return getString(_createdByOrdinal);
			}
		}

		public string ModifiedBy
		{
			get
			{
				return getString(_ModifiedByOrdinal);
			}
		}

		public DateTime Created
		{
			get
			{
				DateTime created = getDateTime(_createdOrdinal);
				// Zero ticks is the DateTime.MinValue that getDateTime returns for a missing
				// Created column. The fallback column holds "id;#date". DateTime.Parse reads the
				// date in the current culture and throws on text it cannot parse.
				if (created.Ticks == 0)
				{
					string sitePrefix = getString(_createdX0020DateOrdinal);
					if (sitePrefix != null)
					{
						int sitePrefixPos = sitePrefix.IndexOf(";#");
						if (sitePrefixPos != -1)
						{
							return DateTime.Parse(sitePrefix.Substring(sitePrefixPos + 2));
						}					
					}
				}
				return created;
			}
		}

		public string CheckinComment
		{
			get
			{
				return GetSPCombinedValue(getString(_checkinCommentOrdinal));
			}			
		}

		public double Rating
		{
			get
			{
				return GetDouble(_ratingOrdinal);
			}
		}

		public string ModerationStatus
		{
			get
			{
				return getString(_moderationStatusOrdinal);
			}
		}

		public string ModerationComments
		{
			get
			{
				return getString(_moderationCommentsOrdinal);
			}
		}
		
		#endregion

		/// <summary>
		/// Splits a "prefix#value" pair at the first '#'. "12;#Title" gives "Title", and "5;#"
		/// gives an empty string. A value whose first character is '#', or one with no '#', comes
		/// back unchanged.
		/// </summary>
		public static string GetSPCombinedValue(string value)
		{
			if (CultureUtils.NotEmpty(value))
			{
				int posHash = value.IndexOf("#", StringComparison.Ordinal);
				if (posHash > 0)
				{
					if (posHash + 1 < value.Length)
						return value.Substring(posHash + 1);
					return string.Empty;
				}
			}
			return value;
		}

		public double GetDouble(int ordinal)
		{
			// Returns 0 when the column is absent or null for this row.
			return (ordinal >= 0 && !_reader.IsDBNull(ordinal)) ? _reader.GetDouble(ordinal) : 0;
		}

		/// <summary>
		/// Reads the number before the first ";#". "12;#foo" gives 12, while a non-numeric prefix
		/// or a marker at position 0 gives -1. Conversion exceptions are swallowed.
		/// </summary>
		public static int GetSPCombinedId(string value)
		{
			if (CultureUtils.NotEmpty(value))
			{
				int posHash = value.IndexOf(";#", StringComparison.Ordinal);
				if (posHash > 0)
				{
					try
					{
						return Convert.ToInt32(value.Substring(0, posHash));
					}
					catch (Exception)
					{}
				}
			}
			return -1;
		}

		#region Private methods
		/// <summary>
		/// The typed getters share one rule: a missing column or a DB null gives a sentinel (-1,
		/// null or DateTime.MinValue) rather than an exception. Strings are interned through
		/// GetKey.
		/// </summary>
		private int getInt(int ordinal)
		{
			return ((ordinal >= 0 && !_reader.IsDBNull(ordinal)) ? _reader.GetInt32(ordinal) : -1);
		}
		private long getLong(int ordinal)
		{
			return ((ordinal >= 0 && !_reader.IsDBNull(ordinal)) ? _reader.GetInt64(ordinal) : -1);
		}
		private string getString(int ordinal)
		{
			return ((ordinal >= 0 && !_reader.IsDBNull(ordinal)) ? GetKey(_reader.GetString(ordinal)) : null);
		}

		private DateTime getDateTime(int ordinal)
		{
			return ((ordinal >= 0 && !_reader.IsDBNull(ordinal)) ? _reader.GetDateTime(ordinal) : DateTime.MinValue);
		}	
		
		#endregion

		private IDataReader _reader;
		private int _contentTypeOrdinal;
		private int _contentTypeIdOrdinal;
		private int _fsObjectTypeOrdinal;
		private int _docIconOrdinal;
		private int _titleOrdinal;
		private int _linkTitleOrdinal;
		private int _linkFilenameOrdinal;
		private int _fileLeafRefOrdinal;
		private int _fileRefOrdinal;
		private int _idOrdinal;
		private int _uniqueIdOrdinal;
		private int _fileSizeDisplayOrdinal;
		private int _modifiedOrdinal;
		private int _createdByOrdinal;
		private int _ModifiedByOrdinal;
		private int _checkinCommentOrdinal;
		private int _createdOrdinal;
		private int _createdX0020DateOrdinal;
		private int _checkedOutTo;
		private int _uiVersionString;
		private int _hiddenVersionString;
		private int _isCheckedoutToLocalOrdinal;
		private int _moderationStatusOrdinal;
		private int _moderationCommentsOrdinal;
		private int _ratingOrdinal;
		private int _metaInfoOrdinal;
		private string _sitePrefix;

		private Hashtable _uniqueKeys;

		/// <summary>
		/// Loads from settings the field names that GetMetadata drops. They are matched against
		/// names after EncodeMetadataItem has encoded them.
		/// </summary>
		static DocumentListReader()
		{
			IgnoredVtiFields = new Hashtable(Properties.Settings.Default.HiddenVtiFieldsToBeIgnored.Count);
			foreach (string key in Properties.Settings.Default.HiddenVtiFieldsToBeIgnored)
				IgnoredVtiFields[key] = true;
		}

		private static Hashtable IgnoredVtiFields;
	}
}
