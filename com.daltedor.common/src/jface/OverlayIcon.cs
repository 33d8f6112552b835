/*
 * Describes an image made of a base image with an overlay drawn in its bottom-left or bottom-right
 * corner, for JFace's CompositeImageDescriptor to render. The size is taken from the base image's
 * bounds at construction and reported by getSize, so the result matches the base. The descriptor
 * calls drawCompositeImage back when an image is created from it, and both image datas are read at
 * that time. The nested enum picks the corner.
 */
using System;
using ikvm.@internal;
using java.lang;
using org.eclipse.jface.resource;
using org.eclipse.swt.graphics;

namespace com.daltedor.common.jface
{
	public class OverlayIcon : CompositeImageDescriptor
	{
		public sealed class OverlayIconLocation : java.lang.Enum
		{
			public static OverlayIcon.OverlayIconLocation left;
			
			public static OverlayIcon.OverlayIconLocation right;
			
			private static OverlayIcon.OverlayIconLocation[] _values;
			
			private OverlayIconLocation(string text, int integer) : base(text, integer)
			{
			}

			public static OverlayIcon.OverlayIconLocation valueOf(string name)
			{
				return (OverlayIcon.OverlayIconLocation)java.lang.Enum.valueOf(ClassLiteral<OverlayIcon.OverlayIconLocation>.Value, name);
			}

			/// <summary>
			/// Returns a fresh copy so callers cannot change the shared _values array.
			/// </summary>
			public static OverlayIcon.OverlayIconLocation[] values()
			{
				OverlayIcon.OverlayIconLocation[] result;
				Array.Copy(_values, 0, result = new OverlayIcon.OverlayIconLocation[_values.Length], 0, _values.Length);
				return result;
			}

			static OverlayIconLocation()
			{
				OverlayIcon.OverlayIconLocation.left = new OverlayIcon.OverlayIconLocation("left", 0);
				OverlayIcon.OverlayIconLocation.right = new OverlayIcon.OverlayIconLocation("right", 1);
				_values = new OverlayIcon.OverlayIconLocation[]
				{
					OverlayIcon.OverlayIconLocation.left,
					OverlayIcon.OverlayIconLocation.right
				};
			}
		}

		private Point _size;
		
		private Image _base;
		
		private ImageDescriptor _overlay;
		
		private OverlayIcon.OverlayIconLocation _location;
		
		public OverlayIcon(Image baseImage, ImageDescriptor overlay, OverlayIcon.OverlayIconLocation location) : this(baseImage, overlay)
		{
			this._location = location;
		}
		
		protected internal override void drawCompositeImage(int width, int height)
		{
			this.drawImage(this._base.getImageData(), 0, 0);
			ImageData imageData = this._overlay.getImageData();
			// Only left selects the bottom-left corner. Both right and the null location set by
			// the two-argument constructor go bottom-right. Example: a 16x16 base with a 7x8
			// overlay puts the overlay at (0,8) for left and at (9,8) otherwise.
			if (this._location == OverlayIcon.OverlayIconLocation.left)
			{
				this.drawImage(imageData, 0, this._size.y - imageData.height);
			}
			else
			{
				this.drawImage(imageData, this._size.x - imageData.width, this._size.y - imageData.height);
			}
		}
		
		public OverlayIcon(Image baseImage, ImageDescriptor overlay)
		{
			this._location = null;
			this._base = baseImage;
			this._overlay = overlay;
			// The size is read once here, so later changes to the base image's bounds are not
			// reflected.
			this._size = new Point(baseImage.getBounds().width, baseImage.getBounds().height);
		}
		
		protected internal override Point getSize()
		{
			return this._size;
		}

		/// <summary>
		/// Equality uses only the base image and the overlay descriptor, so icons that differ only
		/// in location compare equal. hashCode combines the same two fields, which keeps it
		/// consistent with equals.
		/// </summary>
		public override bool equals(object object_)
		{
			if (!(object_ is OverlayIcon))
			{
				return false;
			}
			OverlayIcon overlayIcon = (OverlayIcon)object_;
			return this._base.equals(overlayIcon._base) && this._overlay.Equals(overlayIcon._overlay);
		}
		
		public override int hashCode()
		{
			return this._base.hashCode() ^ this._overlay.GetHashCode();
		}
	}

}
