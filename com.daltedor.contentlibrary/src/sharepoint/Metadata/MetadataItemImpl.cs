using System;
using System.Collections;
using com.daltedor.contentlibrary.metadata;
using System.Collections.Generic;
using com.daltedor.utils;
using System.Globalization;
using com.daltedor.sharepoint.services;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    /// <summary>
    /// Holds one item's metadata in two ordinal-sorted tables: _metadata for the values last loaded
    /// or submitted, and _newMetadata for staged edits. setValue and setItemName stage values, and
    /// getValue reads staged values before original ones. submit sends only values whose text form
    /// changed, renames the item, and then merges the staged values into _metadata. revert throws
    /// the staged values away. An explicit null is stored as NullObjectMarker so it differs from
    /// "not staged".
    /// </summary>
    class MetadataItemImpl : BaseVFMetadataItem<SPLibrary>
    {
		internal MetadataItemImpl(ContentNode node, SPLibrary library, Hashtable metaData, string owner, string contentTypeId, string contentTypeName)
			: base(library, node)
		{
			// Copies the supplied table into an ordinal-sorted list, so later changes to metaData
			// do not show up here. _itemNameKey stays empty until setItemName is called.
			_metadata = new SortedList(metaData, StringComparer.Ordinal);
			_owner = owner;
			_contentTypeId = contentTypeId;
			_contentTypeName = contentTypeName;
			// NOTE Calculating rather than saving at item name change event handler, because the handler may be called multiple times.
			_itemNameKey = string.Empty;
		}

		internal ICollection MetadataKeys
		{
			get
			{
				return _metadata.Keys;
			}
		}

		internal string PreviousExtension { get; private set; }

        public override bool submit()
        {
			// Returns false without any server call when nothing is staged. When the library
			// requires checkout and the item has no owner, it throws before sending anything.
			if ( !isDirty() )
				return false;
            if (RequiresCheckOut())
                throw new RequiresCheckoutException();
			Hashtable updates = new Hashtable(_newMetadata.Count);
			foreach ( string key in _newMetadata.Keys )
			{
				if (key == _itemNameKey)
					continue; // HACK Simply not updating name here. This field should be renamed in a different way.
				// setValue never stores null, so newVal is never null. Both sides are compared in
				// their text form; for example a staged int 5 and an original "5" both format as
				// "5" and produce no update.
				string newVal = formatSimpleValue( _newMetadata[key] );
				if ( !newVal.Equals( formatSimpleValue( _metadata[key] ) ) )
					updates[key] = newVal;
			}
			// When the update fails, false is returned and the staged values are kept, so the
			// caller can retry or revert.
			if (updates.Count > 0 && !_library.updateDocMetadata(_contentNode, updates))
				return false;

			string oldName = SPFileNameValue.getName( (string)getOriginalValue(_itemNameKey) );
			try
			{
				applyItemNameChange(oldName);
			}
			catch
			{
				// When the rename fails, the staged values are discarded before rethrowing, so the
				// item is no longer dirty.
				_newMetadata = null;
				throw;
			}

			bool retVal = applyValues();
			if (string.IsNullOrEmpty( getContentNode().getId()))
				_newItemID = (string)updates["ID"];
			return retVal;
        }

		/// <summary>
		/// Copies every staged value into _metadata, markers included, and clears the staging
		/// table. Returns true only if at least one key was copied.
		/// </summary>
		protected bool applyValues()
		{
			if ( _newMetadata == null )
				return false;
			bool requiresRefresh = false;
			foreach ( string key in _newMetadata.Keys )
			{
				_metadata[key] = _newMetadata[key];
				requiresRefresh = true;
			}

			_newMetadata = null;
			return requiresRefresh;
		}

		public void addMetadata(IDocumentReader reader)
		{
			foreach ( DictionaryEntry kvp in reader.GetMetadata() )
			{
				string name = (string)kvp.Key;
				// The ID comparison ignores case. Every other name overwrites the existing value.
				if ( CultureUtils.EqualsIgnoreCase( "ID", name ) )
					continue;	// ALREADY INCLUDED IN PARENT NODE!!
				_metadata[name] = kvp.Value;
			}
			// An existing owner is kept, and only an empty one is filled with the reader's
			// checked-out user. Content type id and name are filled only while they are still
			// null.
			_owner = CultureUtils.NotEmpty(_owner) ? _owner : reader.CheckedOutUser;
			_contentTypeId = _contentTypeId ?? (string) _metadata[ContentTypeIdKey ];
			_contentTypeName = _contentTypeName ?? (string) _metadata[ ContentTypeKey ];
		}

        public override void revert()
        {
            if ( null == _newMetadata )
                return;
			foreach (string key in _newMetadata.Keys)
			{
				// Restores the original content type when a content type change had been staged.
				// This undoes the side effect setValue applied at staging time.
				checkContentTypeChanges(key, _metadata[key]);
			}
			_newMetadata = null;
        }

        public override void uploadUnsubmittedValuesFrom(MetadataItem srcItem)
        {
			// PreviousExtension is always carried over. Staged values are copied only for fields
			// whose original value is the same in both items, so an edit to a field that differs
			// in this item's original value is dropped.
			MetadataItemImpl old = (MetadataItemImpl)srcItem;
			PreviousExtension = old.PreviousExtension;
			if (!old.isDirty())
				return;

			if (old._newMetadata != null)
			{
				String[] arr = new String[old._newMetadata.Keys.Count];
				old._newMetadata.Keys.CopyTo(arr, 0);
				foreach ( string name in arr )
				{
					if (object.Equals(old.getOriginalValue( name ), getOriginalValue( name )))
						setValue( name, old._newMetadata[name] );
				}
				if (old._newMetadata.Contains( old._itemNameKey ))
					_itemNameKey = old._itemNameKey;
			}
        }

        public override bool isDirty(string name)
        {
            return _newMetadata != null && _newMetadata.Contains(name);
        }

        public override bool isDirty()
        {
            return _newMetadata != null && _newMetadata.Count != 0;
        }

        public override bool invalidForCheckin()
        {
            return isDirty() || hasEmptyRequiredFields();
        }

        public override bool hasEmptyRequiredFields()
        {
            foreach (Field field in getFields())
            {
                FieldDefinition fieldDef = field.getDefinition();
                // Only fields that are required, visible and editable count; hidden or read-only
                // required fields may stay empty.
                if ( fieldDef.isRequired() && !fieldDef.isHidden() && !fieldDef.isReadOnly() && !field.getValue().hasValue())
                    return true;
            }

            return false;
        }

		private void checkContentTypeChanges(string name, object value)
		{
			if (name == ContentTypeKey)
				setContentType(value.ToString());		
		}


		internal virtual bool RequiresCheckOut()
		{
			return _contentNode is Document
				&& (string.IsNullOrEmpty(_owner) && _library.isTrue("library.schema.RequireCheckout"));
		}

		private void initNewMetadata()
		{
			if ( _newMetadata == null )
				_newMetadata = new SortedList(StringComparer.Ordinal, 4);
		}

        /// <summary>
        /// A content type change takes effect at once through setContentType, before the value is
        /// staged. A null value is stored as the marker.
        /// </summary>
        public override void setValue(string name, object value)
        {
			checkContentTypeChanges(name, value);
			initNewMetadata();
			_newMetadata[name] = value ?? NullObjectMarker;
        }

        internal object getOriginalValue(string name)
        {
            // A null name yields the marker, which getValue then turns into null.
            return name != null ? _metadata[name] : NullObjectMarker;
        }

        public override object getValue(string name)
        {
			object value = null;
			if ( _newMetadata != null )
				value = _newMetadata[name];
			if ( value == null )
				value = getOriginalValue(name);
            // A staged marker hides any original value and reads as null.
            return value == NullObjectMarker ? null : value;            
        }

		internal string formatSimpleValue( object val )
		{
			if ( val == null )
				return null;
			// Dates are sent in ISO 8601 and other non-strings in invariant culture. The null
			// marker becomes an empty string.
			if ( val is DateTime )
				return com.daltedor.utils.Utils.formatDateTimeInISO8601( val );
			if (val is string)
				return (string)val;
			return val == NullObjectMarker
				? string.Empty
				: Convert.ToString( val, CultureInfo.InvariantCulture ); ;
		}

		private string ValidateNewName( string newName )
		{
			// Documents get a legal name from the parent folder. The sibling check runs only when
			// the name differs from the current one ignoring case, so a case-only rename never
			// collides with itself.
			if ( _contentNode is Folder && !_library.ValidateFolderName( newName ) )
				throw _library.createFolderNameException(newName);
			if ( _contentNode is Document )
				newName = ((Folder)_contentNode.getParent()).createLegalName( newName );
			if ( !SPUtils.OrdinalNoCaseEquals( _contentNode.getName(), newName ) )
			{
				Folder parent = (Folder)_contentNode.getParent();
				if ( parent.getContentNode( newName ) != null )
					throw new ContentLibraryException( string.Format(Properties.ErrorMessages.ItemAlreadyExists, newName));
			}

			return newName;
		}

		public override void setItemName( string itemNameKey, string newName, bool validate )
		{
			if ( validate )
				newName = ValidateNewName( newName );

			// Remembering the key makes submit skip this field in the metadata update and rename
			// the item instead.
			setValue( itemNameKey, newName );
			_itemNameKey = itemNameKey;
		}

		internal string getNewItemID()
		{
			return _newItemID;
		}

		internal string getItemNameOverride()
		{
            return SPFileNameValue.getName((string)getValue(_itemNameKey));
		}

		internal string getItemPath( string origPath )
		{
			// Replaces the last path segment with the name value. "Docs/a.txt" with name "b.txt"
			// gives "Docs/b.txt". A path without '/' or a null name returns origPath unchanged.
			string name = (string)getOriginalValue( _itemNameKey );
			if ( name == null )
				return origPath;
			int lastSlash = origPath.LastIndexOf('/');
			return lastSlash == -1 ? origPath : origPath.Substring(0, lastSlash + 1) + name;
		}

		private void applyItemNameChange( string oldName )
		{
			string newName = getItemNameOverride();
			// Renames only when a new name exists and differs by ordinal comparison. If the
			// extensions differ ignoring case, the old extension is kept in PreviousExtension.
			if ( newName != null && newName != oldName)
			{
				Folder parent = (Folder) _contentNode.getParent();
				SPUtils.RenameItem(parent, oldName, newName);
				if (!CultureUtils.EqualsIgnoreCase(com.daltedor.utils.Utils.GetExtension(oldName), com.daltedor.utils.Utils.GetExtension(newName)))
					PreviousExtension = com.daltedor.utils.Utils.GetExtension(oldName);
			}
		}

		public UserInfo getCreatedByInfo(string createdBy)
		{
			return SPUtils.getUserInfo(_library, "Author", createdBy);
		}

		public UserInfo getModifiedByInfo(string modifiedBy)
		{
			return SPUtils.getUserInfo(_library, "Editor", modifiedBy);
		}

		protected string _newItemID;
		protected string _itemNameKey;
		protected readonly IDictionary _metadata;
		protected IDictionary _newMetadata;
		protected string _owner;

		private static readonly object NullObjectMarker = new object();
    }
}
