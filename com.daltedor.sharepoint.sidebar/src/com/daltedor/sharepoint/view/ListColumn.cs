/*
 * Holds one column of a list view: its name, the server field names it maps to, display text,
 * visibility, width, style, version and an optional linked ProvisionedVisibleColumn. Most setters
 * write the value locally and then pass it to the linked provisioned column when one is set, so
 * the two stay in step. Width is governed by a fixed width that ListVisibleColumns looks up by
 * name, where -1 means no fixed width. upgradeColumn copies definition data from this column onto
 * another one, and two columns are equal when both name and server type match.
 */
using System;
using System.Runtime.Serialization;

namespace com.daltedor.sharepoint.view
{
using IKVM.Attributes;

using JColl = com.daltedor.common.collections.JColl;

using JTextUtil = com.daltedor.common.JTextUtil;

using JType = com.daltedor.sharepoint.sidebar.dialogs.VisibleColumnsMessages;

using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;

using ProvisionedVisibleColumn = com.daltedor.sharepoint.sidebar.visiblecolumns.ProvisionedVisibleColumn;

using Utils = com.daltedor.utils.Utils;

using Image = org.eclipse.swt.graphics.Image;
using System.Runtime.CompilerServices;
[Serializable]
[Implements(new string[] { "java.io.Serializable" })]
public sealed class ListColumn : java.lang.Object, java.io.Serializable.__Interface, ISerializable
{
    public const int BaseVersion = 0; 
    private const long serialVersionUID = 0L;
[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
	private static java.util.logging.Logger Log;
	[Modifiers(Modifiers.Private | Modifiers.Final)]
    private String _name;
    // Server field names this column maps to; may be null, which getServerNames(true) turns into
    // an empty array.
    private String[] _serverName;
    private String _displayName;
    private String _description;
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private String _serverType;
    private bool _visible;
    private int _version;
    private int _width;
    private int _style;
    private bool _custom;
    private bool _isOptional;
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private bool _constWidth;
    private bool _dialogHidden;
    // The NonSerialized fields (provisioned link, image, read-only flag, insert-before name) are
    // lost when the object is deserialized and must be set again.
    [NonSerialized]
    private ProvisionedVisibleColumn _provColumn;
    [NonSerialized]
    private Image _img;
    [NonSerialized]
    private bool _readOnly;
    [NonSerialized]
    private String _insertBeforeColumn;
    private static ikvm.@internal.CallerID callerID;

[MethodImpl(MethodImplOptions.NoInlining)]
    static ListColumn() {    
        Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<ListColumn>.Value.getName(), getCallerID());
    }
     
    // Resizable only when neither the constructor's constWidth flag nor a fixed width from
    // ListVisibleColumns (any value other than -1) pins the width.
    public bool getResizable() {
        if (!_constWidth && ListVisibleColumns.getConstWidth(_name) == -1) {
            return true;
        }
        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int getWidth() {
        int constWidth = ListVisibleColumns.getConstWidth(_name); 
        // A fixed width overrides the stored one; only -1 lets _width through.
        return (constWidth != -1)?constWidth:this._width;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void setWidth(int value) {
        int constWidth = ListVisibleColumns.getConstWidth(_name); 
        // For fixed-width names the call does nothing: neither the local width nor the provisioned
        // column changes.
        if (constWidth != -1) {
            return ;
        }
        this._width = (value);
        // The provisioned column is updated only after the local write; with no link, only the
        // local value changes.
        if (this._provColumn != null) {
            this._provColumn.setWidth(value);
        }
    }

    public bool getVisible() {
        return _visible;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void setVisible(bool value) {
        this._visible = value;
        if (this._provColumn != null) {
            this._provColumn.setVisible(value);
        }
    }

    public ProvisionedVisibleColumn getProvisionedColumn() {
        return this._provColumn;
    }

    public bool isCustom() {
        return this._custom;
    }

    public bool isReadOnly() {
        return this._readOnly;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int getDefaultWidth() {
        int constWidth = ListVisibleColumns.getConstWidth(_name); 
        // With no fixed width, names ending in "Name" default to 120 and all others to 60, e.g.
        // "FileName" gives 120 and "Modified" gives 60; a fixed width takes precedence.
        return (constWidth == -1)?(!(_name.EndsWith("Name"))?(60):(120)):constWidth;
    }

    public String getDisplayName() {
        return this._displayName;
    }

    public Image getImg() {
        return this._img;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool isDialogHidden(String serverType) {
        // Hidden when flagged, or when a non-null serverType differs from this column's; passing
        // null checks only the flag, as upgradeColumn does.
        return this._dialogHidden || (serverType != null && !serverType.Equals(_serverType));
    }

    public String getName() {
        return this._name;
    }

    public String getDescription() {
        return this._description;
    }

    public String getServerType() {
        return this._serverType;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void setOptional(bool isOptional) {
        this._isOptional = isOptional;
        if (this._provColumn != null) {
            this._provColumn.setOptional(isOptional);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public String[] getServerNames(bool useinForLoop) {
        // With useinForLoop true, a null list becomes an empty array so callers can iterate; with
        // false, the raw field is returned and may be null.
        if (useinForLoop && (this._serverName == null)) {
            return new String[0];
        }
        return this._serverName;
    }

    public int getStyle() {
        return this._style;
    }

    public int getVersion() {
        return this._version;
    }

    public String getInsertBeforeColumn() {
        return this._insertBeforeColumn;
    }

    public void setProvisionedColumn(ProvisionedVisibleColumn provColumn) {
        this._provColumn = provColumn;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ListColumn(ProvisionedVisibleColumn provColumn) : this(provColumn.getColumnName(), provColumn.getServerNames(), provColumn.getDisplayName(), provColumn.getDescription(), provColumn.getVisible(), provColumn.isCustom(), provColumn.getServerType(), provColumn.isWidthReadOnly(), provColumn.getDialogHidden()) {
        this._width = provColumn.getWidth();
        this._readOnly = provColumn.isReadOnly();
        this._isOptional = provColumn.isOptional();
        this._version = provColumn.getVersion();
        setProvisionedColumn(provColumn);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ListColumn(String name, String[] serverNames, String displayName, String description, bool visible, bool custom, String serverType, bool constWidth, bool dialogHidden) {
        
        
        this._name = name;
        this._serverName = serverNames;
        this._displayName = displayName;
        this._description = description;
        this._visible = visible;
        // Style starts at 0x4000 and version at 0 for every column built by this constructor.
        this._style = (0x4000);
        this._custom = custom;
        this._serverType = serverType;
        this._constWidth = constWidth;
        this._dialogHidden = dialogHidden;
        this._version = (0);
        // Only non-custom columns of the "SharePoint" server type take their display name and
        // description from the message lookup; custom columns and other server types keep the
        // values passed in.
        if (!custom && ("SharePoint").Equals(_serverType)) {
            this.updateDisplayFields(name);
        }
    }

    /// <summary>
    /// A built-in column of the SharePoint server type, named and described from the column messages.
    /// </summary>
    public ListColumn(String name, bool visible) : this(name, null, name, "", visible, false, "SharePoint", ListVisibleColumns.getConstWidth(name) != ListVisibleColumns.VariableWidth, false) {
    }

    /// <summary>
    /// A column of the SharePoint server type mapped to the given server fields (a mail header or a custom column).
    /// </summary>
    public ListColumn(String name, String[] serverNames, String displayName, String description, bool visible, bool custom) : this(name, serverNames, displayName, description, visible, custom, "SharePoint", ListVisibleColumns.getConstWidth(name) != ListVisibleColumns.VariableWidth, false) {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void updateDisplayFields(String name) {
        // Each lookup replaces the current value only when a message exists, so a missing key
        // leaves the passed-in text in place.
        String colName = JType.getVisibleColumnDisplayName(_name);
        if (colName != null) {
            this._displayName = colName;
        }
        // The description key is the column name plus "ColumnDescription", e.g. "Modified" becomes
        // "ModifiedColumnDescription".
        String colDescription = JType.getString(name + "ColumnDescription");
        if (colDescription != null) {
            this._description = colDescription;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void setDisplayName(String displayName) {
        this._displayName = displayName;
        if (this._provColumn != null) {
            this._provColumn.setDisplayName(_displayName);
        }
    }

[MethodImpl(MethodImplOptions.NoInlining)]
    public void setDescription(String description) {
        this._description = description;
        if (this._provColumn != null) {
            this._provColumn.setDescription(_description);
        }
    }

    public void setImg(Image img) {
        this._img = img;
    }

[MethodImpl(MethodImplOptions.NoInlining)]
    public void setServerNames(String[] value) {
        this._serverName = value;
        if (this._provColumn != null) {
            this._provColumn.setServerNames(value);
        }
    }

    public bool isOptional() {
        return this._isOptional;
    }

    // Unlike the setters above, this one does not pass the value to the provisioned column.
    public void setDialogHidden(bool dialogHidden) {
        this._dialogHidden = dialogHidden;
    }

[MethodImpl(MethodImplOptions.NoInlining)]
    public void setVersion(int value) {
        this._version = value;
        if (this._provColumn != null) {
            this._provColumn.setVersion(value); 
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private String getColumnDescription(String name) {
        // Uses the same message key as updateDisplayFields.
        return JType.getString(name + "ColumnDescription");
    }

    public void setInsertBeforeColumn(String colName) {
        this._insertBeforeColumn = colName;
    }

    public void setStyle(int value) {
        this._style = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void setCustom(bool value) {
        this._custom = value;
        if (this._provColumn != null) {
            this._provColumn.setCustom(value);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool equals(Object obj) {
        if (!(obj is ListColumn)) {
            return false;
        }
        ListColumn col = (ListColumn)obj;

        // Names must match exactly, while the server types are compared through
        // JTextUtil.nullEquals.
        return this._name.Equals(col._name) && JTextUtil.nullEquals(this._serverType, col.getServerType());
    }

[MethodImpl(MethodImplOptions.NoInlining)]
    public override int hashCode() {
        // Hashes only the name, which agrees with equals because equal columns always share a
        // name.
        return java.lang.String.instancehelper_hashCode(this._name);
    }

    public override String toString() {
        return this._name;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	 public void upgradeColumn(ListColumn provColumn)
        {
            if (JTextUtil.notEquals(provColumn.getDisplayName(), this.getDisplayName()))
            {
                provColumn.setDisplayName(this.getDisplayName());
            }
            if (JTextUtil.notEquals(provColumn.getDescription(), this.getDescription()))
            {
                provColumn.setDescription(this.getDescription());
            }
            provColumn.setImg(this.getImg());
            // Server names are copied only when this column has at least one and the arrays
            // differ; an empty or null list here never clears the target's names.
            if (JColl.hasElements(this.getServerNames(true)) && !java.util.Arrays.equals(this.getServerNames(true), provColumn.getServerNames(true)))
            {
                provColumn.setServerNames(this.getServerNames(false));
            }
            if (this.isOptional() != provColumn.isOptional())
            {
                provColumn.setOptional(this.isOptional());
            }
            // The dialog-hidden flag is only ever set on the target, never cleared.
            if (this.isDialogHidden(null))
            {
                provColumn.setDialogHidden(true);
            }
            // Visibility is touched only when this column's version is higher, e.g. 3 here and 2
            // on the target. In that case a column that is visible here but hidden on the target
            // becomes visible, unless the target's provisioned column reports its visibility as
            // provisioned. The target's version is then raised to 3, so later calls with the same
            // version skip this block.
            if (provColumn.getVersion() < this.getVersion())
            {
                if (this.getVisible() && !provColumn.getVisible() && ((provColumn.getProvisionedColumn() == null) || !provColumn.getProvisionedColumn().isVisibleProvisioned()))
                {
                    provColumn.setVisible(true);
                }
                provColumn.setVersion(this.getVersion());
            }
        }

    internal static ikvm.@internal.CallerID getCallerID() {
        // Created lazily on first use; the static constructor relies on it to obtain the logger.
        if (callerID == null) {
            callerID = new ListColumnCallerID();
        }
        return callerID;
    }

    [HideFromJava]
    public static implicit operator java.io.Serializable(ListColumn column) {
        return java.io.Serializable.Cast(column);
    }

    [System.Security.SecurityCritical]
    [HideFromJava]
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
        // Both serialization paths hand the work to the runtime's Java serialization, so only the
        // non-NonSerialized fields travel.
        ikvm.@internal.Serialization.writeObject(this, info);
    }

    [HideFromJava]
    protected ListColumn(SerializationInfo info, StreamingContext context) {
        ikvm.@internal.Serialization.readObject(this, info);
    }

    private sealed class ListColumnCallerID : ikvm.@internal.CallerID {
        internal ListColumnCallerID() {
        }
    }
}
}
