/*
 * Wraps one Nebula GridItem as a RepeaterControlItem for RepeaterGrid, forwarding data, text,
 * height, disposal and parent calls to it. Equality and hashing follow the wrapped GridItem, so
 * separate wrappers of the same row are interchangeable as keys.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	using LineNumberTable = global::IKVM.Attributes.LineNumberTableAttribute;
	using MethodImpl = global::System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = global::System.Runtime.CompilerServices.MethodImplOptions;

	internal sealed class RepeaterGridItem : java.lang.Object, RepeaterControlItem
	{

		internal org.eclipse.nebula.widgets.grid.GridItem item;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 98, 137, 104 })]
		public RepeaterGridItem(org.eclipse.nebula.widgets.grid.GridItem item)
		{
			this.item = item;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 139, 66, 99, 125 })]
		public override int hashCode()
		{
			int result = 1;
			// With a null item the result is 31*1+0 = 31; otherwise it is 31 plus the GridItem's
			// hash, matching equals, which compares the same field.
			result = 31 * result + ((item != null) ? java.lang.Object.instancehelper_hashCode(item) : 0);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 162, 101, 99, 100, 99, 111, 99, 104, 105, 105, 131, 116, 99 })]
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
			// Requires the exact same runtime class, so only another RepeaterGridItem can compare
			// equal.
			if (GetType() != obj.GetType())
			{
				return false;
			}
			RepeaterGridItem other = (RepeaterGridItem)obj;
			// Two wrappers around null are equal; otherwise equality is the GridItem's own equals.
			if (item == null)
			{
				return other.item == null;
			}
			return java.lang.Object.instancehelper_equals(item, other.item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(44)]
		public object getData(string key)
		{
			// This and the other delegating members dereference item with no null check, so a
			// wrapper built around null fails here, though equals and hashCode accept it.
			return item.getData(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 98, 112 })]
		public void setData(string key, object value)
		{
			item.setData(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(54)]
		public bool isDisposed()
		{
			return item.isDisposed();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(59)]
		public org.eclipse.swt.widgets.Composite getParent()
		{
			return item.getParent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 126, 66, 111 })]
		public void setText(string value)
		{
			item.setText(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 125, 98, 111 })]
		public void setHeight(int height)
		{
			item.setHeight(height);
		}

		[LineNumberTable(74)]
		public org.eclipse.swt.widgets.Item getItem()
		{
			return item;
		}

	}

}
