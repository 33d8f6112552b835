/*
 * Decides whether a key press counts as a shortcut. contains checks four things in order: a fixed
 * list, the mnemonics set by setMnemonics, the workbench key bindings, and a last rule for plain
 * editing keys. Before the binding lookup, translateKey turns key codes into SWT key constants
 * through KeyTable.
 */
using System;
using System.Runtime.CompilerServices;

using RealString = System.String;
using RealHashtable = java.util.Hashtable;
using RealVector = java.util.Vector;
using SWT = org.eclipse.swt.SWT;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public partial class ShortcutsMap
	{
		/// <summary>
		/// Fixed combinations that are always reported. The lookup uses List.contains and so
		/// Shortcut.equals, which means the modifiers must match exactly.
		/// </summary>
		private static java.util.List _shortcuts = com.daltedor.common.collections.JColl.collect((object[])new Shortcut[]{new Shortcut(67, true), new Shortcut(88, true), new Shortcut(86, true), new Shortcut(65, true), new Shortcut(70, true), new Shortcut(13, false, true), new Shortcut(37, false, true), new Shortcut(39, false, true), new Shortcut(38), new Shortcut(40), new Shortcut(13), new Shortcut(46), new Shortcut(8), new Shortcut(116), new Shortcut(27), new Shortcut(36, true), new Shortcut(35, true), new Shortcut(34, true), new Shortcut(33, true), new Shortcut(40, false, true), new Shortcut(121, true), new Shortcut(32, true), new Shortcut(107, true), new Shortcut(38, true), new Shortcut(40, true)});


		private static Shortcut[] _currentMnemonic;


		/// <summary>
		/// Replaces the whole mnemonic array rather than adding to it; a call with no arguments
		/// leaves an empty array.
		/// </summary>
		public static void setMnemonics(params Shortcut[] mnemonics)
		{
			com.daltedor.sharepoint.sidebar.toolkit.ShortcutsMap._currentMnemonic = mnemonics;
		}


		public static bool contains(int virtualKeyCode, bool ctrl, bool alt, bool shift)
		{
			bool _ctrl = ctrl;
			bool _alt = alt;
			bool _shift = shift;
			Shortcut compared = new Shortcut(virtualKeyCode, _ctrl, _alt, _shift);

			if (_shortcuts.contains(compared) || com.daltedor.common.collections.JColl.indexOf((object[])_currentMnemonic, compared) != -1)
			{
				return true;
			}


			// Builds the SWT modifier mask for the binding lookup; for example, ctrl plus shift
			// gives SWT.CTRL | SWT.SHIFT.
			int modifiers = 0;

			if (_ctrl)
			{
				modifiers |= SWT.CTRL;
			}

			if (_alt)
			{
				modifiers |= SWT.ALT;
			}

			if (_shift)
			{
				modifiers |= SWT.SHIFT;
			}

			// The workbench lookup runs on every call that passes the list and mnemonic checks. A
			// perfect match means this single keystroke on its own is a complete bound sequence.
			org.eclipse.jface.bindings.keys.KeyStroke keyStroke = org.eclipse.jface.bindings.keys.KeyStroke.getInstance(modifiers, com.daltedor.sharepoint.sidebar.toolkit.ShortcutsMap.translateKey(virtualKeyCode));

			org.eclipse.jface.bindings.keys.KeySequence keySequence;
			keySequence = org.eclipse.jface.bindings.keys.KeySequence.getInstance(keyStroke);

			org.eclipse.ui.IWorkbench wb = org.eclipse.ui.PlatformUI.getWorkbench();

			org.eclipse.ui.keys.IBindingService bindingService = (org.eclipse.ui.keys.IBindingService)wb.getService(typeof(org.eclipse.ui.keys.IBindingService));
			org.eclipse.jface.bindings.Binding p = bindingService.getPerfectMatch(keySequence);

			if (p != null)
			{
				return true;
			}


			// ctrl == alt holds when both are pressed or neither is. So contains(65, false, false,
			// false) ends here and returns true, while a ctrl-only press or any code in
			// nonEditorKeyTable falls through to false.
			if (_ctrl == _alt && com.daltedor.sharepoint.sidebar.toolkit.ShortcutsMap.isEditorKey(virtualKeyCode))
			{
				return true; //这些键如果不是用于编辑，就是会把键盘事件恰好传给按钮、下拉框之类，导致不正常的触发操作
			}



			return false;
		}


		/// <summary>
		/// Pairs of key code and SWT constant. translateKey returns the first match, so 13 always
		/// maps to SWT.CR and its SWT.LF and SWT.KEYPAD_CR entries are never returned.
		/// </summary>
		private static int[][] KeyTable = new int[][]{new int[]{18, SWT.ALT}, new int[]{16, SWT.SHIFT}, new int[]{17, SWT.CONTROL}, new int[]{38, SWT.ARROW_UP}, new int[]{40, SWT.ARROW_DOWN}, new int[]{37, SWT.ARROW_LEFT}, new int[]{39, SWT.ARROW_RIGHT}, new int[]{33, SWT.PAGE_UP}, new int[]{34, SWT.PAGE_DOWN}, new int[]{36, SWT.HOME}, new int[]{35, SWT.END}, new int[]{45, SWT.INSERT}, new int[]{8, SWT.BS}, new int[]{13, SWT.CR}, new int[]{46, SWT.DEL}, new int[]{27, SWT.ESC}, new int[]{13, SWT.LF}, new int[]{9, SWT.TAB}, new int[]{112, SWT.F1}, new int[]{113, SWT.F2}, new int[]{114, SWT.F3}, new int[]{115, SWT.F4}, new int[]{116, SWT.F5}, new int[]{117, SWT.F6}, new int[]{118, SWT.F7}, new int[]{119, SWT.F8}, new int[]{120, SWT.F9}, new int[]{121, SWT.F10}, new int[]{122, SWT.F11}, new int[]{123, SWT.F12}, new int[]{124, SWT.F13}, new int[]{125, SWT.F14}, new int[]{126, SWT.F15}, new int[]{106, SWT.KEYPAD_MULTIPLY}, new int[]{107, SWT.KEYPAD_ADD}, new int[]{13, SWT.KEYPAD_CR}, new int[]{109, SWT.KEYPAD_SUBTRACT}, new int[]{110, SWT.KEYPAD_DECIMAL}, new int[]{111, SWT.KEYPAD_DIVIDE}, new int[]{96, SWT.KEYPAD_0}, new int[]{97, SWT.KEYPAD_1}, new int[]{98, SWT.KEYPAD_2}, new int[]{99, SWT.KEYPAD_3}, new int[]{100, SWT.KEYPAD_4}, new int[]{101, SWT.KEYPAD_5}, new int[]{102, SWT.KEYPAD_6}, new int[]{103, SWT.KEYPAD_7}, new int[]{104, SWT.KEYPAD_8}, new int[]{105, SWT.KEYPAD_9}, new int[]{20, SWT.CAPS_LOCK}, new int[]{144, SWT.NUM_LOCK}, new int[]{145, SWT.SCROLL_LOCK}, new int[]{19, SWT.PAUSE}, new int[]{3, SWT.BREAK}, new int[]{44, SWT.PRINT_SCREEN}};

		/// <summary>
		/// Codes that isEditorKey rejects; they are the same codes KeyTable maps to SWT.F1 through
		/// SWT.F15.
		/// </summary>
		private static int[] nonEditorKeyTable = new int[]{112, 113, 114, 115, 116, 117, 118, 119, 120, 121, 122, 123, 124, 125, 126};
		

		/// <summary>
		/// Linear scan; a code not in KeyTable passes through unchanged, so 65 returns 65.
		/// </summary>
		private static int translateKey(int key)
		{
			int i = 0;

			for (; i < KeyTable.Length; i++)
			{
				if (KeyTable[i][0] == key) return KeyTable[i][1];
			}

			return key;
		}

		private static bool isEditorKey(int virtualKeyCode)
		{
			int i = 0;

			for (; i < nonEditorKeyTable.Length; i++)
			{
				if (nonEditorKeyTable[i] == virtualKeyCode) return false;
			}

			return true;
		}


		/// <summary>
		/// Only alt and the code 115 are checked; ctrl and shift do not affect the result.
		/// </summary>
		private static bool isWindowsShortcuts(int virtualKeyCode, bool ctrl, bool alt, bool shift)
		{
			bool _alt = alt;


			if (_alt && virtualKeyCode == 115)
			{
				return true;
			}


			return false;
		}
	}
}
