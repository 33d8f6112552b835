/*
 * Implements type-ahead navigation over the rows of a tree-backed documents viewer. Each printable
 * keystroke goes into a small buffer, and the next row whose text starts with the buffered
 * characters is selected. Keys more than a second apart start a new word. The search begins at the
 * last selected row, walks down through the viewer's getItemBelow and wraps to the first row.
 * Subclasses supply the viewer, each row's text and the selection step.
 */
using System;
namespace com.daltedor.sharepoint.sidebar.controls
{
	[global::System.Serializable]
	public class TableExplorerSelectionChagedEvent : global::org.eclipse.jface.viewers.SelectionChangedEvent
	{
		private object _source;
		/// <summary>
		/// The tree selection and navigation content are wrapped into a TableExplorerSelection
		/// before reaching the base event, while source is kept apart so getSource can report it.
		/// </summary>
		public TableExplorerSelectionChagedEvent(global::org.eclipse.jface.viewers.ISelectionProvider provider, global::org.eclipse.jface.viewers.ITreeSelection selection, object source, global::com.daltedor.sharepoint.sidebar.model.NavigationContent navContent) : base(provider, new com.daltedor.sharepoint.sidebar.controls.TableExplorerSelection(selection, navContent))
		{
			_source = source;
		}

		public override object getSource()
		{
			return _source;
		}
		protected TableExplorerSelectionChagedEvent(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

	}
	public abstract class TableItemsNavigator : global::java.lang.Object
	{
		private static global::java.util.logging.Logger Log;
		private const int WordTypingDelay = 1000;
		/// <summary>
		/// Time of the last keystroke in milliseconds; resetting it to zero makes the next key
		/// start a new word.
		/// </summary>
		private long _prevSearch;
		/// <summary>
		/// Up to ten typed characters; _index is the last filled slot and stays -1 until the first
		/// key.
		/// </summary>
		private char[] _chars;
		private int _index;
		internal static bool assertionsDisabled;
		private static global::ikvm.@internal.CallerID callerId;
		protected internal abstract global::com.daltedor.sharepoint.sidebar.controls.DocumentsViewer getViewer();

		protected internal abstract string getItemData(global::org.eclipse.swt.widgets.TreeItem ti);

		public virtual void go2Item(char c)
		{
		    try
		    {
		        if (global::java.lang.Character.isISOControl(c))
		        {
		            clearPreviousSearch();
		            return;
		        }
		        // setIndex runs first so the character lands in the slot chosen for this
		        // keystroke.
		        setIndex(c);
		        _chars[_index] = c;
		        if (getViewer() == null || getViewer().getTree().isDisposed() || getViewer().getTree().getItemCount() == 0)
		        {
		            return;
		        }
		        global::org.eclipse.swt.widgets.TreeItem treeItem = getStartItem4Search();
		        // For a new word or a repeated letter the search starts below the current row, so
		        // pressing "b" again moves to the next "b" row; a growing prefix rechecks the
		        // current row, which may still match.
		        global::org.eclipse.swt.widgets.TreeItem treeItem2 = getNextItemWrap(((_index == 0 || singleCharInput()) ? getViewer().getItemBelow(treeItem, false) : treeItem));
		        if (treeItem2 != null)
		        {
		            select(treeItem2);
		        }
		    }
		    catch (System.Exception ex)
		    {
		        com.daltedor.sharepoint.sidebar.controls.TableItemsNavigator.Log.log(global::java.util.logging.Level.SEVERE, "go2Item(" + c + ") failed", ex);
		    }
		}

		public virtual void clearPreviousSearch()
		{
			this._prevSearch = 0L;
		}

		private void setIndex(char c)
		{
		    global::com.daltedor.sharepoint.sidebar.controls.TableItemsNavigator.Log.finest("c=" + c);
		    long now = global::java.lang.System.currentTimeMillis();
		    // Example: keys at 5000 and 5400 ms give 400 elapsed, so _index grows; a key at 6500
		    // gives 1100 and restarts at 0.
		    long elapsed = now - this._prevSearch;
		    this._prevSearch = now;
		    if (elapsed < 1000L)
		    {
		        this._index++;
		    }
		    else
		    {
		        this._index = 0;
		    }
		    // An eleventh key inside the window wraps to slot 0 and overwrites the first
		    // character.
		    if (this._index >= this._chars.Length)
		    {
		        this._index = 0;
		    }
		    com.daltedor.sharepoint.sidebar.controls.TableItemsNavigator.Log.finest("_index=" + this._index);
		}

		private global::org.eclipse.swt.widgets.TreeItem getStartItem4Search()
		{
			global::org.eclipse.swt.widgets.TreeItem[] selection = this.getViewer().getTree().getSelection();
			int count = selection.Length;
			if (count == 0)
			{
				return this.getViewer().getTree().getItem(0);
			}
			// With several rows selected, the search starts from the last one.
			return selection[count - 1];
		}

		/// <summary>
		/// True when every buffered character equals the first one ignoring case, as in "bbb".
		/// </summary>
		private bool singleCharInput()
		{
			if (this._index < 0)
			{
				return false;
			}
			char c = this._chars[0];
			for (int i = 0; i <= this._index; i++)
			{
				if (!global::com.daltedor.common.JTextUtil.equalCaseInsensitive(this._chars[i], c))
				{
					return false;
				}
			}
			return true;
		}

		private global::org.eclipse.swt.widgets.TreeItem getNextItemWrap(global::org.eclipse.swt.widgets.TreeItem startItem)
		{
			// getText(1) reads the second column of the start row, for logging only.
			global::com.daltedor.sharepoint.sidebar.controls.TableItemsNavigator.Log.fine("getNextItemWrap " + ((startItem != null) ? startItem.getText(1) : "null"));
			global::org.eclipse.swt.widgets.TreeItem treeItem = startItem;
			// A null start falls through to a search from the first row.
			if (treeItem != null)
			{
				treeItem = this.getNextItem(startItem);
			}
			// When nothing matches at or below the start, the search wraps once to the top; null
			// means no row matches.
			if (treeItem == null)
			{
				treeItem = this.getNextItem(this.getViewer().getTree().getItem(0));
			}
			return treeItem;
		}

		internal abstract void select(global::org.eclipse.swt.widgets.TreeItem ti);

		private bool validateTableItem(global::org.eclipse.swt.widgets.TreeItem itm)
		{
			string itemData = getItemData(itm);
			if (itemData == null)
			{
				return false;
			}
			// In repeated-letter mode only the first non-special character of the row is compared
			// with the latest key.
			if (singleCharInput() && itemData.Length > 0 && com.daltedor.common.JTextUtil.equalCaseInsensitive(itemData[getFirstNonSpecialIndex(itemData)], _chars[_index]))
			{
				return true;
			}
			// A prefix longer than the text after leading special marks cannot match; for "_ab",
			// three typed keys give _index 2, which is not below 2.
			if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(itemData) || _index >= itemData.Length - getFirstNonSpecialIndex(itemData))
			{
				return false;
			}
			int i = 0;
			int j = getFirstNonSpecialIndex(itemData);
			while (i < _index + 1)
			{
				if (!global::com.daltedor.common.JTextUtil.equalCaseInsensitive(this._chars[i], itemData[j]))
				{
					return false;
				}
				i++;
				j++;
			}
			return true;
		}

		/// <summary>
		/// Skips leading characters that JTextUtil counts as special marks; returns 0 when none is
		/// found.
		/// </summary>
		private int getFirstNonSpecialIndex(string txt)
		{
			for (int i = 0; i < txt.Length; i++)
			{
				if (!com.daltedor.common.JTextUtil.isSpecialMark(txt[i]))
				{
					return i;
				}
			}
			return 0;
		}

		private global::org.eclipse.swt.widgets.TreeItem getNextItem(global::org.eclipse.swt.widgets.TreeItem startItem)
		{
			if (!global::com.daltedor.sharepoint.sidebar.controls.TableItemsNavigator.assertionsDisabled && startItem == null)
			{
				throw new global::java.lang.AssertionError();
			}
			// The start row itself is checked first, then each row below it until getItemBelow
			// returns null.
			for (global::org.eclipse.swt.widgets.TreeItem treeItem = startItem; treeItem != null; treeItem = this.getViewer().getItemBelow(treeItem, false))
			{
				if (this.validateTableItem(treeItem))
				{
					return treeItem;
				}
			}
			return null;
		}

		static TableItemsNavigator()
		{
			global::java.lang.Class navigatorClass = typeof(TableItemsNavigator);
			assertionsDisabled = !navigatorClass.desiredAssertionStatus();
			global::java.lang.Class explorerClass = typeof(SidebarSharepointExplorer);
			Log = global::java.util.logging.Logger.getLogger(explorerClass.getName(), getCallerId());
		}

		public TableItemsNavigator()
		{
			this._chars = new char[10];
			this._index = -1;
		}

		internal static global::ikvm.@internal.CallerID getCallerId()
		{
            // Created on first use and then shared by every caller.
            if (callerId == null) callerId = new CallerIdImpl();
            return callerId; 
		}

        private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
	    {
	    }
	}
}
