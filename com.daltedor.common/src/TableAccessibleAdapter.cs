using System;
using IKVM.Attributes;
using org.eclipse.swt.accessibility;

namespace com.daltedor.common
{

    /// <summary> TableAccessibleAdapter can be used to provide an accessible name to Table. 
    /// User should create a new class which extends from this class to provide accessible name for Table. 
    /// 
    /// </summary>
	public abstract class TableAccessibleAdapter : org.eclipse.swt.accessibility.AccessibleAdapter
	{
		/// <summary> return a Table for this adapter.    </summary>
		abstract protected internal org.eclipse.swt.widgets.Table getTable();

		/// <summary>Get the name which should be showed on the cell in the Table</summary>
		abstract protected internal System.String getText(org.eclipse.swt.widgets.TableItem ti);

        /// <summary>
        /// Resolves an accessibility child ID to a row, falling back to the row under the mouse
        /// cursor when the ID is not a valid row index.
        /// </summary>
        [LineNumberTable(new byte[]
			                               	{
			                               		159, 137, 98,
			                               		104, 132, 131, 142,
			                               		171
			                               	})]
		private org.eclipse.swt.widgets.TableItem getItem(int childID)
		{
			org.eclipse.swt.widgets.Table table = getTable();
			// No table means no row, and getName then uses the alternate text.
			if (table == null)
			{
				return null;
			}
            
			// Child IDs count from zero like the row indexes; negative IDs, such as the one for
			// the control itself, fail this check.
			if (childID >= 0 && childID < table.getItemCount())
			{
				return table.getItem(childID);
			}
            
			// This can still return null, for example when the cursor is not over a row.
			return com.daltedor.common.TableUtils.getItemUnderCursor(table);
		}
        
        /// <summary> Return the String which should be set as the child's name.  The
        /// default implementation returns an empty String. This method may be
        /// overridden to provide different behavior.
        /// 
        /// </summary>
		[LineNumberTable(16)]
		protected internal virtual System.String getAlternateText()
		{
			return "";
		}
		
		[LineNumberTable(8)]
		public TableAccessibleAdapter() : base()
		{
		}
        
        /// <summary> Returns the name that the client should use as the name of the
        /// accessible.  The client (for example, a screen reader) may use this
        /// name as the name that is passed to the user.
        /// 
        /// </summary>
		[LineNumberTable(new byte[]
			                               	{
			                               		159, 133, 66, 104, 110,
			                               		132, 176, 141
			                               	})]
		public override void  getName(org.eclipse.swt.accessibility.AccessibleEvent e)
		{
			// The base call runs first, and its result is then always overwritten below.
			base.getName(e);
			org.eclipse.swt.widgets.TableItem ti = getItem(e.childID);
			if (ti != null)
			{
				// A row was found, so the subclass supplies the row's spoken name.
				e.result = getText(ti);
			}
			else
			{
				// No row was resolved; by default this sets the name to an empty string.
				e.result = getAlternateText();
			}
		}
	}
}
