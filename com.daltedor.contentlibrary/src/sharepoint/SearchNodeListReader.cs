/*
 * Reads rows of search results from an IDataReader and exposes the current row's columns as typed
 * properties. The constructor looks up every column ordinal once by name, so each property read is
 * a direct index into the current row. Callers advance with read() and read the properties after
 * each true result. An absent or null column gives a default instead of an error: null for text,
 * -1 for numbers, false for flags and the default DateTime for dates.
 */
using System;
using System.Data;

using com.daltedor.utils;
using com.daltedor.contentlibrary.sharepoint.Search;
using com.daltedor.sharepoint.services;
using com.daltedor.contentlibrary;
using com.daltedor.utils.log;
using com.daltedor.settings;
using com.daltedor.contentlibrary.Properties;
using System.Text;
using com.daltedor.sharepoint;


namespace com.daltedor.contentlibrary.sharepoint
{
    internal class SearchNodeListReader
    {
        private int _docIconOrdinal;
        private int _authorOrdinal;
        private int _linkFilenameOrdinal;
        private int _fileLeafRefOrdinal;
        private int _encodedAbsUrlOrdinal;
        private int _modifiedOrdinal;
        private int _descriptionOrdinal;
        private int _hitHighlightedSummaryOrdinal;
        private int _rankOrdinal;
        private int _fileSizeDisplayOrdinal;
        private int _isDocumentOrdinal;
        private int _isItemOrdinal;
        private int _isFolderOrdinal;
        private int _contentClassOrdinal;
        private int _idOrdinal;

        public IDataReader _reader;

        public string DocIcon { get { return getString(_docIconOrdinal); } }
        public string Author { get { return getString(_authorOrdinal); } }
        public string LinkFilename { get { return getString(_linkFilenameOrdinal); } }
        public string FileLeafRef { get { return getString(_fileLeafRefOrdinal); } }
        public string EncodedAbsUrl { get { return getString(_encodedAbsUrlOrdinal); } }

        public DateTime Modified { get { return getDateTime(_modifiedOrdinal); } }
        public string Description { get { return getString(_descriptionOrdinal); } }
        public string HitHighlightedSummary { get { return getString(_hitHighlightedSummaryOrdinal); } }

        public double Rank { get { return getDouble(_rankOrdinal); } }
        /// <summary>
        /// The Size column is read as text and parsed with the invariant culture rather than read
        /// as a number.
        /// </summary>
        public long FileSizeDisplay { get { long l; CultureUtils.InvTryParse(getString(_fileSizeDisplayOrdinal), out l); return l; } }

        public bool IsDocument { get { return getBool(_isDocumentOrdinal); } }
        public bool IsItem { get { return getBool(_isItemOrdinal); } }
        public bool IsFolder { get { return getBool(_isFolderOrdinal); } }

        public string ContentClass { get { return getString(_contentClassOrdinal); } }

        /// <summary>
        /// Returns -1 when the ID column is absent or null for this row.
        /// </summary>
        public int Id { get { return getInt(_idOrdinal); } }
        
        public SearchNodeListReader(IDataReader reader)
        {
            // The reader is kept as given, and the ordinals below are valid only for this reader's
            // column layout.
            _reader = reader;

            _docIconOrdinal=_reader.GetOrdinal("DocIcon");
            _authorOrdinal=_reader.GetOrdinal("Author");
            _idOrdinal=_reader.GetOrdinal("ID");
            _linkFilenameOrdinal=_reader.GetOrdinal("LinkFilename");
            _fileLeafRefOrdinal=_reader.GetOrdinal("FileLeafRef");
            _encodedAbsUrlOrdinal=_reader.GetOrdinal("EncodedAbsUrl");
            _modifiedOrdinal=_reader.GetOrdinal("Modified");
            _descriptionOrdinal=_reader.GetOrdinal("Description");
            _hitHighlightedSummaryOrdinal=_reader.GetOrdinal("HitHighlightedSummary");
            _rankOrdinal=_reader.GetOrdinal("Rank");
            // The Size column backs the FileSizeDisplay property.
            _fileSizeDisplayOrdinal = _reader.GetOrdinal("Size");
            _isDocumentOrdinal = _reader.GetOrdinal("isDocument");
            _isItemOrdinal=reader.GetOrdinal("isItem");
            _isFolderOrdinal=reader.GetOrdinal("isFolder");
            _contentClassOrdinal = reader.GetOrdinal("contentClass");
            
        }
        /// <summary>
        /// Advances to the next row and returns false when none remain; it must be called once
        /// before the properties are first read.
        /// </summary>
        public bool read() { return _reader.Read(); }

        private int getInt(int ordinal)
        {
            // A negative ordinal or a null value both map to -1, so -1 cannot be told apart from a
            // real value of -1.
            return (ordinal < 0 || _reader.IsDBNull(ordinal)) ? -1 : _reader.GetInt32(ordinal);
        }

        private bool getBool(int ordinal)
        {
            // An absent or null flag counts as false.
            if (ordinal < 0 || _reader.IsDBNull(ordinal))
                return false;

            // Accepts "true"/"false" in any case, then integers, where nonzero is true: "True"
            // gives true, "0" gives false, "5" gives true. Anything else, such as "yes", throws
            // FormatException.
            string str = _reader.GetString(ordinal);
            bool b;
            if (bool.TryParse(str, out b))
                return b;

            int n;
            if (CultureUtils.InvTryParse(str, out n))
                return (n!=0);

            throw new FormatException();
        }

        private long getLong(int ordinal)
        {
            // Same convention as getInt: absent or null gives -1.
            return (ordinal < 0 || _reader.IsDBNull(ordinal)) ? -1 : _reader.GetInt64(ordinal);
        }

        private double getDouble(int ordinal)
        {
            // Rank reads -1 when the column is absent or null.
            return (ordinal < 0 || _reader.IsDBNull(ordinal)) ? -1 : _reader.GetDouble(ordinal);
        }

        private string getString(int ordinal) {
            return (ordinal < 0 || _reader.IsDBNull(ordinal)) ? null : _reader.GetString(ordinal);
        }
        private DateTime getDateTime(int ordinal){
            // An absent or null date gives DateTime's default, midnight on 1 January of year 1.
            return (ordinal < 0 || _reader.IsDBNull(ordinal)) ? new DateTime() : _reader.GetDateTime(ordinal);
        }
    }
}
