/*
 * Maps one column entry of a settings store, rooted at a given path, to typed properties. The
 * constructor derives one key per property from that path, and every getter and setter then goes
 * through the inherited helpers, converting between stored text and int, bool or string array and
 * supplying a default when a key is missing. A local read-only flag, set by setReadOnly, is
 * combined with the inherited read-only state and forces the column to report as visible. Some
 * getters fall back to another value or write a default back.
 */
namespace com.daltedor.sharepoint.sidebar.visiblecolumns;

using System;
using System.Runtime;

using com.daltedor.common;
using com.daltedor.settings;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using Runtime = global::IKVM.Runtime;


public class ProvisionedVisibleColumn : ProvisionedListItem
{
    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _version;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _name;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _serverNames;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _serverType;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _displayName;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _description;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _visible;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _width;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _style;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _custom;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _optional;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _constWidth;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _dialogHidden;

    [Modifiers(Modifiers.Final | Modifiers.Private)]
    private String _overrideVisible;

    /// <summary>
    /// Set only by setReadOnly and never cleared here; once true, isReadOnly, getVisible and
    /// isVisibleProvisioned all treat the column as read-only, whatever the inherited state says.
    /// </summary>
    private bool _overrideReadOnly;

    public virtual String getColumnName()
    {
        return getValue(_name);
    }

    public virtual void setServerType(String value)
    {
        setValue(_serverType, value);
    }

    public override bool isReadOnly()
    {
        if(_overrideReadOnly)
            return true;
        return base.isReadOnly();
    }

    public ProvisionedVisibleColumn(ISettingsProvider settings, String path) : base(settings, path)
    {
        // Each key is the item path plus a backslash and a property name, so a path Cols\Title
        // gives Cols\Title\Width; the keys stay fixed for the object's lifetime.
        _version = $"{path}\\Version";
        _name = $"{path}\\Name";
        _serverNames = $"{path}\\ServerNames";
        _serverType = $"{path}\\ServerType";
        _displayName = $"{path}\\DisplayName";
        _description = $"{path}\\Description";
        _visible = $"{path}\\Visible";
        _width = $"{path}\\Width";
        _style = $"{path}\\Style";
        _custom = $"{path}\\Custom";
        _optional = $"{path}\\Optionql";
        _constWidth = $"{path}\\ConstWidth";
        _dialogHidden = $"{path}\\DialogHidden";
        _overrideVisible = $"{path}\\OverrideVisible";
    }

    public virtual int getVersion()
    {
        return getIntValue(_version, 0);
    }

    public virtual void setVersion(int version)
    {
        setValue(_version, global::java.lang.Integer.toString(version));
    }

    public virtual String getDescription()
    {
        return JTextUtil.valOrDefault(getValue(_description), "");
    }

    public virtual void setDescription(String value)
    {
        // Null or empty input is ignored, so this setter can never clear a stored value;
        // setDisplayName and setColumnName behave the same way.
        if(JTextUtil.notEmpty(value))
        {
            setValue(_description, value);
        }
    }

    public virtual String getDisplayName()
    {
        String val = getValue(_displayName);
        // With no stored display name, falls back to the column name, which may itself be null.
        if(null == val)
        {
            return getColumnName();
        }
        return val;
    }

    public virtual void setDisplayName(String value)
    {
        if(JTextUtil.notEmpty(value))
        {
            setValue(_displayName, value);
        }
    }

    public virtual bool getResizable()
    {
        // Resizability is stored inverted under ConstWidth: a missing key means resizable, and
        // setResizable(false) writes "true".
        bool result = !getBooleanValue(_constWidth, false);
        return result;
    }

    public virtual void setResizable(bool value)
    {
        setValue(_constWidth, global::java.lang.Boolean.toString(!value));
    }

    public virtual void setColumnName(String value)
    {
        if (JTextUtil.notEmpty(value))
        {
            setValue(_name, value);
        }
    }

    public virtual String getServerType()
    {
        String serverType = getValue(_serverType);
        // A read with no stored type has a side effect: it persists the default "SharePoint"
        // before returning it.
        if(null == serverType)
        {
            setServerType("SharePoint");
            serverType = "SharePoint";
        }
        return serverType;
    }

    public virtual String[] getServerNames()
    {
        String serverNames = getValue(_serverNames);
        if(null == serverNames)
        {
            return null;
        }
        // Java split treats ";" as a pattern and drops trailing empty entries, so "a;b;" yields
        // ["a","b"]; a name containing ";" does not survive a round trip through setServerNames.
        return global::java.lang.String.instancehelper_split(serverNames, ";");
    }

    public virtual void setServerNames(String[] value)
    {
        if(null != value)
        {
            String text = JTextUtil.join(";", value);
            setValue(_serverNames, text);
        }
    }

    public virtual int getStyle()
    {
        return getIntValue(_style, 16384);
    }

    public virtual void setStyle(int value)
    {
        setValue(_style, global::java.lang.Integer.toString(value));
    }

    public virtual bool isVisibleProvisioned()
    {
        // Read-only columns always count as provisioned; otherwise only a non-null provisioned
        // Visible value does.
        return isReadOnly() || getProvisionedValue(_visible) is not null;
    }

    public virtual bool getVisible()
    {
        // A read-only column is always reported visible, whatever is stored; a missing value also
        // means visible.
        return isReadOnly() || getBooleanValue(_visible, true);
    }

    public virtual void setVisible(bool value)
    {
        setValue(_visible, global::java.lang.Boolean.toString(value));
    }

    public virtual bool getDialogHidden()
    {
        return getBooleanValue(_dialogHidden, false);
    }

    public virtual void setDialogHidden(bool value)
    {
        setValue(_dialogHidden, global::java.lang.Boolean.toString(value));
    }

    public virtual int getWidth()
    {
        // Stored widths above 999 are capped on read, so 1200 yields 999; a missing width reads as
        // 0, and negative values pass through unchanged.
        return global::java.lang.Math.min(getIntValue(_width, 0), 999);
    }

    public virtual void setWidth(int value)
    {
        setValue(_width, global::java.lang.Integer.toString(value));
    }

    public virtual bool isWidthReadOnly()
    {
        // Checks only the Width key through the inherited per-key check; the local read-only flag
        // is not consulted here.
        return isReadOnly(_width);
    }

    public virtual bool isCustom()
    {
        // Custom and Optional both read as true when their key is missing.
        return getBooleanValue(_custom, true);
    }

    public virtual void setCustom(bool value)
    {
        setValue(_custom, global::java.lang.Boolean.toString(value));
    }

    public virtual bool isOptional()
    {
        return getBooleanValue(_optional, true);
    }

    public virtual void setOptional(bool value)
    {
        int @int = (value ? 1 : 0);
        setValue(_optional, global::java.lang.Boolean.toString(@int != 0));
    }

    public virtual String getOverrideVisible()
    {
        // Returns the raw stored text, null when unset; setOverrideVisible can only write "true"
        // and offers no way to clear it.
        return getValue(_overrideVisible);
    }

    public virtual void setOverrideVisible()
    {
        setValue(_overrideVisible, "true");
    }

    public override bool isValid()
    {
        // A column without a non-empty name is invalid, whatever its other values are.
        return JTextUtil.notEmpty(getColumnName());
    }

    public override void setReadOnly()
    {
        _overrideReadOnly = true;
    }
}
