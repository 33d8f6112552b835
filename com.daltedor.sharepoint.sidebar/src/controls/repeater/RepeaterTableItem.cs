/*
 * Wraps an SWT TableItem so that repeater code can handle it through the RepeaterControlItem
 * interface. Data, disposal, parent and text calls pass straight through to the wrapped item.
 * Equality and hash code follow the wrapped item, so two wrappers around the same item compare
 * equal.
 */
using System;
using System.Runtime.CompilerServices;
using org.eclipse.swt.widgets;
using IKVM.Attributes;
namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	internal sealed class RepeaterTableItem : java.lang.Object, RepeaterControlItem
	{
		[Modifiers(Modifiers.Final)]
		internal TableItem item;

		[LineNumberTable(new byte[]
		{
			159, 133, 130, 137, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RepeaterTableItem(TableItem item)
		{
			this.item = item;
		}

		[LineNumberTable(new byte[]
		{
			159, 139, 98, 99, 125
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			int result = 1;
			// With a null item the result is 31 * 1 + 0 = 31. Otherwise it is 31 plus the item's
			// own hash.
			result = 31 * result + ((this.item != null) ? this.item.hashCode() : 0);
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 66, 101, 99, 100, 99, 111, 99, 104, 105, 105, 131, 116, 
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// The runtime types must match exactly, so only another RepeaterTableItem can be
			// equal.
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			RepeaterTableItem repeaterTableItem = (RepeaterTableItem)obj;
			// Two wrappers that both hold null items count as equal.
			if (this.item == null)
			{
				if (repeaterTableItem.item == null)
				{
					return true;
				}
				return false;
			}
			else
			{
				if (!this.item.equals(repeaterTableItem.item))
				{
					return false;
				}
				return true;
			}
		}

		[LineNumberTable(45)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object getData(string key)
		{
			return this.item.getData(key);
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 130, 112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setData(string key, object value)
		{
			this.item.setData(key, value);
		}

		[LineNumberTable(55)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isDisposed()
		{
			return this.item.isDisposed();
		}

		[LineNumberTable(60)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Composite getParent()
		{
			return this.item.getParent();
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 98, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setText(string value)
		{
			this.item.setText(value);
		}

		[LineNumberTable(71)]
		public void setHeight(int height)
		{
		}

		[LineNumberTable(75)]
		public Item getItem()
		{
			// Returns the raw TableItem, which gives callers direct access to the SWT item.
			return this.item;
		}
	}
}
