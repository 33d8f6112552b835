/*
 * Describes one table column: its name, display name, optional content library, field definition
 * and list column, built by one of three constructors. Constructed from a list column, it derives
 * a field definition through ListColumnMapper only when a library is given. Constructed from a
 * field definition, it maps back to a generated list column, and constructed from a bare name it
 * has neither. Width is looked up through a chain of sources, and setWidth writes back to one of
 * the same sources. Equality and hashing both use the name plus the library URL.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using java.lang;
using java.util.logging;
using org.eclipse.swt.graphics;
using JString = java.lang.String;
namespace com.daltedor.sharepoint.view
{
	public class TableVisibleColumn
	:
		java.lang.Object
	{
		private static Logger Log;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _name;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _displayName;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ContentLibrary _library;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private FieldDefinition _fieldDefinition;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ListColumn _userColumn;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _viewId;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool _generatedUserColumn;

		private int _width;

		public override bool equals(object that)
		{
			if(!(that is TableVisibleColumn))
			{
				return false;
			}
			TableVisibleColumn a = (TableVisibleColumn)that;
			// With two libraries present they match by URL, so separate objects for the same
			// library compare equal; otherwise the two library references must be identical, which
			// includes both being null.
			if(_library != null && a.getLibrary() != null)
			{
				if(JString.Equals(_name, a.getName()) && JString.Equals(((ContentNode)_library).getUrl(), ((ContentNode)a.getLibrary()).getUrl()))
				return true;
				return false;
			}
			if(JString.Equals(_name, a.getName()) && _library == a.getLibrary())
			return true;
			return false;
		}

		public virtual FieldDefinition getFieldDefinition()
		{
			return _fieldDefinition;
		}

		public virtual bool isFilterable()
		{
			// "Path" is always filterable. Any other column needs a field definition that is
			// either filterable itself or multi-line with server names on its list column.
			if(!JString.Equals("Path", _name)) if(_fieldDefinition == null || !_fieldDefinition.isFilterable() && !isMultiLineFilterable(false))
			return false;
			return true;
		}

		private int sortDirection;

		public virtual int getSortDirection()
		{
			return sortDirection;
		}

		public virtual void setSortDirection(int direction)
		{
			sortDirection = direction;
		}

		public virtual string getName(bool useUserColumnIfPossible)
		{
			return useUserColumnIfPossible && _userColumn != null ? _userColumn.getName() : _name;
		}

		public virtual int getStyle()
		{
			return _userColumn == null ? 0 : _userColumn.getStyle();
		}

		public virtual Image getImg()
		{
			return _userColumn == null ? null : _userColumn.getImg();
		}

		public virtual string getDisplayName()
		{
			return _displayName;
		}

		public virtual int getWidth()
		{
			// A result other than -1 is a fixed width for this name, and it overrides every stored
			// or set width.
			int a = ListVisibleColumns.getConstWidth(_name);
			if(- 1 != a)
			{
				return a;
			}
			if(JTextUtil.notEmpty(_viewId))
			{
				a = getColumnPersistenceData(_viewId).getWidth(_name);
			}
			// Widths of zero or less count as unset and fall through to the next source. For
			// example, view data 0 and library data 120 give 120. If every source is unset, the
			// value last passed to setWidth (initially 0) is returned.
			if(a <= 0 && _library != null)
			{
				a = getColumnPersistenceData(((ContentNode)_library).getId()).getWidth(_name);
			}
			if(a <= 0 && _userColumn != null)
			{
				a = _userColumn.getWidth();
			}
			return a <= 0 ? _width : a;
		}

		public virtual ListColumn getUserColumn()
		{
			return _userColumn;
		}

		public virtual string getName()
		{
			return _name;
		}

		public virtual string getFieldName()
		{
			return _fieldDefinition == null ? "" : _fieldDefinition.getName();
		}

		public virtual bool isOptional()
		{
			if(_userColumn != null && _userColumn.isOptional())
			return true;
			return false;
		}

		public virtual void setWidth(int value, bool fromUser)
		{
			// Fixed-width columns ignore the request entirely, so _width is not updated either.
			int b = ListVisibleColumns.getConstWidth(_name);
			if(- 1 != b)
			{
				return;
			}
			_width = value;
			// _width is always updated first. A non-user change with a library is persisted under
			// the library id. A user change, or one without a library, goes to the view id's data
			// if there is a view id, and otherwise to the list column.
			if(_library != null && !fromUser)
			{
				getColumnPersistenceData(((ContentNode)_library).getId()).setWidth(_name, value);
			}
			else
			if(JTextUtil.notEmpty(_viewId))
			{
				getColumnPersistenceData(_viewId).setWidth(_name, value);
			}
			else
			if(_userColumn != null)
			{
				_userColumn.setWidth(value);
			}
		}

		public virtual bool isDateTimeColumn()
		{
			if(!(getFieldDefinition() is DateTimeFieldDefinition) && !JString.Equals("Created", getName()) && !JString.Equals("Modified", getName()))
			return false;
			return true;
		}

		public virtual bool isPastDateTimeColumn()
		{
			// For names other than Created and Modified, the field definition is cast to
			// DateTimeFieldDefinition, so it must be one in that case.
			if(!JString.Equals("Created", getName()) && !JString.Equals("Modified", getName()) && !((DateTimeFieldDefinition)getFieldDefinition()).isWellKnownPastEvent())
			return false;
			return true;
		}

		public TableVisibleColumn(ListColumn userColumn, ContentLibrary library)
		{
			sortDirection = 0;
			_name = userColumn.getName();
			_displayName = userColumn.getDisplayName();
			_library = library;
			// Without a library there is no field definition, so such a column is filterable only
			// when named "Path".
			_fieldDefinition = library == null ? null : new ListColumnMapper(library).transform(userColumn);
			_userColumn = userColumn;
			_viewId = null;
			_generatedUserColumn = false;
		}

		public TableVisibleColumn(FieldDefinition definition, ContentLibrary library, string viewId)
		:
		this(definition, library, viewId, false)
		{
		}

		public TableVisibleColumn(FieldDefinition definition, ContentLibrary library, string viewId, bool useColumn)
		{
			int a = useColumn ? 1 : 0;
			sortDirection = 0;
			// The mapper's reversed predefined name is preferred, with the definition's own name
			// as the default.
			_name = JTextUtil.valOrDefault(ListColumnMapper.getReversedPredefinedField(definition), definition.getName());
			_library = library;
			_fieldDefinition = definition;
			ListColumnMapper.ClassInit();
			_userColumn = new ListColumnMapper(_library).map(_fieldDefinition);
			// useColumn takes the display name from the mapped list column, but only when the
			// mapping produced one.
			_displayName = a != 0 && _userColumn != null ? _userColumn.getDisplayName() : definition.getDisplayName();
			_viewId = viewId;
			// Marks the list column as generated, so getVisible ignores its visibility flag.
			_generatedUserColumn = true;
		}

		public TableVisibleColumn(string name)
		{
			sortDirection = 0;
			_name = name;
			_displayName = VisibleColumnsMessages.getVisibleColumnDisplayName(name);
			_library = null;
			_fieldDefinition = null;
			_userColumn = null;
			_viewId = null;
			_generatedUserColumn = false;
		}

		public virtual bool getVisible()
		{
			// Only a list column supplied by the caller decides visibility; generated or absent
			// columns are always visible.
			if(_userColumn != null && !_generatedUserColumn)
			{
				return _userColumn.getVisible();
			}
			return true;
		}

		public virtual bool isCompatibleWith(ISiteConfiguration conf)
		{
			// A missing configuration or missing list column counts as compatible.
			if(conf != null && _userColumn != null && !ResourceProvider.instance(conf).isCompatibleWith(_userColumn.getServerType()))
			return false;
			return true;
		}

		public virtual bool isMultiLineFilterable(bool allowFilterable)
		{
			if(_fieldDefinition != null && _fieldDefinition.getFieldType() == FieldTypeEnum.MulitLineString)
			{
				if(allowFilterable && _fieldDefinition.isFilterable() || _userColumn != null && JColl.hasElements(_userColumn.getServerNames(false)))
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fetched from the global configuration provider on each call and keyed by either a view
		/// id or a library id, which share one lookup.
		/// </summary>
		private UIConfiguration.ViewsColumnPersistenceData getColumnPersistenceData(string id)
		{
			return ExtensionsHelper.getConfigurationProvider().getUIConfiguration().getViewsColumnPersistenceData(id);
		}

		public virtual ContentLibrary getLibrary()
		{
			return _library;
		}

		static TableVisibleColumn()
		{
			Log = Logger.getLogger(ClassLiteral<TableVisibleColumn>.Value.getName());
		}

		public override string toString()
		{
			return _displayName;
		}

		public override int hashCode()
		{
			// Uses the same name and library URL as equals, so columns that compare equal by URL
			// hash alike.
			return JTextUtil.getHashCode(_name, _library == null ? null : ((ContentNode)_library).getUrl());
		}
	}
}
