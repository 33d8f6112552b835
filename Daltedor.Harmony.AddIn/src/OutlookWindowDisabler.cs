/*
 * Disables the direct child windows of one parent and later re-enables only those that were
 * enabled before. The constructor records each child's enabled state, Exclude removes one child
 * from that record, Disable turns off every recorded child, and ReEnable turns back on those
 * recorded as enabled.
 */
using System;
using System.Collections.Generic;
using Daltedor.Native;


namespace Daltedor.Harmony.AddIn
{
    internal class OutlookWindowDisabler
    {
        private readonly Dictionary<IntPtr, bool> _children;

        public OutlookWindowDisabler( IntPtr parent )
        {
            _children = new Dictionary<IntPtr, bool>();
            Win32.EnumChildWindows( parent, ( childWnd, lparam ) =>
            {
                    // EnumChildWindows visits all descendants, so this check keeps only the
                    // immediate children.
                    if ( Win32.GetParent( childWnd ) == parent )
                    {
                        _children[childWnd] = Win32.IsWindowEnabled( childWnd );
                    }
                    return true;
                }, IntPtr.Zero );
        }

        public void Disable()
        {
            foreach ( var child in _children.Keys )
            {
                Win32.EnableWindow( child, false );
            }
        }

        public void Exclude( IntPtr childHandle )
        {
            // Walks up from the handle to the first recorded window, which may be the handle
            // itself, and forgets it. If Exclude is called after Disable, that window stays
            // disabled.
            for ( ; childHandle != IntPtr.Zero; childHandle = Win32.GetParent( childHandle ) )
            {
                if ( _children.ContainsKey( childHandle ) )
                {
                    _children.Remove( childHandle );
                    break;
                }
            }
        }

        public void ReEnable()
        {
            foreach ( var child in _children )
            {
                if ( child.Value )
                {
                    Win32.EnableWindow( child.Key, true );
                }
            }
        }
    }
}
