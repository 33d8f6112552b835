/*
 * Stands for a separator row in the sidebar. It is not a container and cannot be opened. Its name
 * is empty, its URLs, id, type and image are all null, and its hash is 0.
 */
using com.daltedor.common;
using org.eclipse.swt.graphics;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.view
{
	public class SeparatorViewItem : BaseViewItem
	{
		[LineNumberTable(16)]
		public SeparatorViewItem()
		{
		}

		[LineNumberTable(20)]
		public override bool isContainer()
		{
			return false;
		}

		[LineNumberTable(25)]
		public override string getName()
		{
			return "";
		}

		[LineNumberTable(30)]
		public override string getAccessUrl()
		{
			return (string)null;
		}

		[LineNumberTable(35)]
		public override string getFullUrl()
		{
			return (string)null;
		}

		[LineNumberTable(40)]
		public override bool canOpen()
		{
			return false;
		}

		[LineNumberTable(45)]
		protected internal override int protectedHashCode()
		{
			return 0;
		}

		[LineNumberTable(54)]
		public override ViewItemType getType()
		{
			// Unlike the other items, this returns null rather than a ViewItemType value.
			return null;
		}

		[LineNumberTable(59)]
		public override string getId()
		{
			return (string)null;
		}

		[LineNumberTable(64)]
		public override Image getImage(ImgType type)
		{
			return (global::org.eclipse.swt.graphics.Image)null;
		}

		/// <summary>
		/// Draws nothing here; it is virtual, so a subclass can supply the drawing.
		/// </summary>
		[LineNumberTable(69)]
		public virtual void drawSeparator(GC gc)
		{
		}
	}
}
