/*
 * Models a key combination as a key code plus ctrl, alt and shift flags. Its Java-style equality
 * lets instances be found in the shortcut list and in mnemonic arrays.
 */
using System;
using System.Runtime.CompilerServices;

using RealHashtable = java.util.Hashtable;
using RealVector = java.util.Vector;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public partial class ShortcutsMap
	{
	public partial class Shortcut : java.lang.Object
	{
		private bool _shift;
		
		private bool _alt;
		
		private bool _ctrl;
		
		private int _keyCode;
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Shortcut(int keyCode, bool ctrl, bool alt, bool shift)
		{
			bool _ctrl1 = ctrl;
			bool _alt1 = alt;
			bool _shift1 = shift;
			{
				_keyCode = keyCode;
			    _ctrl = _ctrl1;
				_alt = _alt1;
				_shift = _shift1;
			}
		}
		
		
		/// <summary>
		/// The shorter constructors chain into each other and set each omitted modifier to false,
		/// so new Shortcut(k) equals new Shortcut(k, false, false, false).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Shortcut(int keyCode) : this(keyCode, false)
		{
		}

		public Shortcut(int keyCode, bool ctrl) : this(keyCode, ctrl, false)
		{
		}

		public Shortcut(int keyCode, bool ctrl, bool alt) : this(keyCode, ctrl, alt, false)
		{
		}
		
		/// <summary>
		/// Two shortcuts are equal only when the key code and all three modifiers match; any object
		/// that is not a Shortcut, null included, gives false.
		/// </summary>
		public  override bool equals(object obj)
		{
			
			if (!(obj is Shortcut))
			{
				return false;
			}
			
			Shortcut shortcut = (Shortcut) obj;
			
            if (_keyCode == shortcut._keyCode && _ctrl == shortcut._ctrl && _alt == shortcut._alt && _shift == shortcut._shift) return true;
            return false;
		}
		
		/// <summary>
		/// Hashes the same four fields that equals compares, so equal shortcuts share a hash code;
		/// change both together.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  override int hashCode()
		{
			return com.daltedor.common.JTextUtil.getHashCode(new object[]{java.lang.Integer.valueOf(_keyCode), java.lang.Boolean.valueOf(_ctrl), java.lang.Boolean.valueOf(_alt), java.lang.Boolean.valueOf(_shift)});
		}
	}
	
	}
}
