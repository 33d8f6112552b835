/*
 * Lets SWT widgets live inside a native window that other code owns. The constructor creates a
 * hidden shell, registers it in a static map under its own handle, and then points the widget
 * handle at the external window. dispose unregisters the shell and restores the original handle
 * before SWT tears it down. Several Widget calls swallow their exceptions, and focusDefault
 * forwards to a handler set beforehand.
 */
using System;

using ikvm.@internal;
using ikvm.runtime;

using java.io;
using java.lang;
using java.lang.reflect;
using java.util;

using org.eclipse.core.runtime;
using org.eclipse.core.runtime.jobs;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.preference;
using org.eclipse.jface.resource;
using org.eclipse.swt;
using org.eclipse.swt.@internal;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.forms.events;
using org.eclipse.ui.forms.widgets;

using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.utils.ui;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar
{
	  public class EmbeddedShell : Shell
  {
    private static HashMap _embeddedShells;
    private LONG _originalHandle;
    private FocusHandler _defaultFocus;

    static EmbeddedShell()
    {
      _embeddedShells = new HashMap();
    }

    public EmbeddedShell(Display display, LONG handle) : base(display, 8 | JUIUtil.getSWTOrientation())
    {
			setVisible(false);
      // Captured before the overwrite below, because dispose restores it and the registry uses it
      // as the key.
      _originalHandle = new ExtLONG(this.handle);
      _embeddedShells.put(_originalHandle, this);
      this.handle = handle.value;

      int flag = 16384;
      try
      {
        // Sets a bit in Widget's private state field by reflection; if this fails, the exception
        // is swallowed and the state stays as it was.
        Field localField = ClassLiteral<Widget>.Value.getDeclaredField("state");
        localField.setAccessible(true);
        int num = ((Integer)localField.get(this)).intValue();
        num |= flag;
        localField.set(this, java.lang.Integer.valueOf(num));
      }
      catch (System.Exception)
      {
      }
    }

    public virtual void setFocusHandler(FocusHandler defaultFocus)
    {
      _defaultFocus = defaultFocus;
    }

    protected internal override void checkSubclass()
    {
    }

    public override void setEnabled(bool enabled)
    {
    }

		/// <summary>
		/// Activates the external window through Win32 before SWT runs its own activation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
    public override void setActive()
    {
      OS.SetActiveWindow(base.handle);
      base.setActive();
    }

		[MethodImpl(MethodImplOptions.NoInlining)]
    public override void setData(string key, object value)
    {
      try
      {
        base.setData(key, value);
      }
      catch (System.Exception)
      {
      }
    }

		[MethodImpl(MethodImplOptions.NoInlining)]
    public override void setCursor(Cursor cursor)
    {
      try
      {
        base.setCursor(cursor);
      }
      catch (System.Exception)
      {
      }
    }

		/// <summary>
		/// Returns null both when the key is missing and when the base lookup throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
    public override object getData(string key)
    {
      try
      {
        return base.getData(key);
      }
      catch (System.Exception)
      {
      }
      return null;
    }

		[MethodImpl(MethodImplOptions.NoInlining)]
    public override void dispose()
    {
      // Restoring the original handle first makes the base dispose act on the shell's own window,
      // not the external one.
      _embeddedShells.remove(_originalHandle);
      base.handle = _originalHandle.value;
      _defaultFocus = null;
      _originalHandle = null;

      base.dispose();
    }

		/// <summary>
		/// Looks up by the shell's original handle; the handle passed to the constructor is never
		/// used as a key. Returns null for an unknown handle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
    public static EmbeddedShell getRegisteredEmbeddedShell(LONG handle)
    {
      return ((EmbeddedShell)_embeddedShells.get(handle));
    }

		[MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void focusDefault()
    {
      if (_defaultFocus != null)
      {
        _defaultFocus.setFocus();
      }
    }
  }
}
