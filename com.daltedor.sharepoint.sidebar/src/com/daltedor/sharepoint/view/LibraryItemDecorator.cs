/*
 * Decorates library items with an overlay placed on the right of the base icon. getOverlayImage
 * returns a descriptor only for LibraryItem elements and gets it from that item's
 * ResourceProvider. decorateImage repeats the base pattern but uses MajorOverlayRunnable, which
 * builds the image through the inherited resource manager, so the base class still disposes it.
 */
using org.eclipse.core.runtime;
using org.eclipse.jface.resource;
using org.eclipse.jface.util;
using org.eclipse.jface.viewers;
using org.eclipse.swt.graphics;
using com.daltedor.common.jface;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.view
{
	public class LibraryItemDecorator : LabelDecoratorAdapter
	{
		protected internal override ImageDescriptor getOverlayImage(object element)
		{
			if (!(element is LibraryItem))
			{
				return null;
			}
			LibraryItem lib = (LibraryItem)element;
			// A null descriptor from the provider leaves the base image undecorated.
			return ResourceProvider.instance(lib).getOneDriveOverlayImage(lib);
		}

        public override Image decorateImage(Image baseImage, object element)
		{
			Image[] result = new Image[] { baseImage };
			// This replaces the base runnable so the overlay position can change. The array and
			// SafeRunner still return the base image on a null descriptor or a failure.
			SafeRunner.run(new MajorOverlayRunnable(this, element, baseImage, result));
			return result[0];
		}

         private class MajorOverlayRunnable : SafeRunnable
		{
			public MajorOverlayRunnable(LibraryItemDecorator lid, object obj, Image i, Image[] iarr)
			{
				_decorator = lid;
				_element = obj;
				_baseImage = i;
				_result = iarr;
			}

			/// <exception cref="System.Exception"></exception>
			public override void run()
			{
				ImageDescriptor descr = _decorator.getOverlayImage(_element);
				if (descr != null)
				{
					// Unlike the base runnable, this passes the right-side location to
					// OverlayIcon.
					OverlayIcon overlayIcon = new OverlayIcon(_baseImage, descr, OverlayIcon.OverlayIconLocation.right);
					_result[0] = _decorator._resourceManager.createImage((ImageDescriptor)overlayIcon);
				}
			}

			internal LibraryItemDecorator _decorator;

			private object _element;

			private Image _baseImage;

			private Image[] _result;
		}
	}
}
