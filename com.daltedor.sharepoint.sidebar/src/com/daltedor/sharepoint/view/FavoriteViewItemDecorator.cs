/*
 * Adds an overlay icon to the image of a favorites view item. decorateImage runs an
 * OverlayImageRunnable through SafeRunner. The runnable calls getOverlayImage and, when a
 * descriptor comes back, composites it onto the base image at the right and creates the result
 * through the decorator's resource manager. The result travels back through a one-element array
 * shared with the runnable, so the base image is returned whenever no overlay applies or the
 * runnable throws.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.common.jface;
using com.daltedor.contentlibrary;
using com.daltedor.license;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.utils;
using org.eclipse.core.runtime;
using org.eclipse.jface.resource;
using org.eclipse.jface.util;
using org.eclipse.swt.graphics;
namespace com.daltedor.sharepoint.view
{
	public class FavoriteViewItemDecorator : LabelDecoratorAdapter
	{
		[SpecialName]
		public static void ClassInit()
		{
		}
		/// <summary>
		/// Only FavoriteViewItem elements get an overlay; any other element, including null, yields
		/// null. For a favorite item, the descriptor comes from the ResourceProvider instance
		/// chosen by that item's favorite.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 
			138, 
			66, 
			105, 
			99, 
			104
		})]
		protected internal override ImageDescriptor getOverlayImage(object element)
		{
			checked
			{
				ImageDescriptor result;
				if (!(element is FavoriteViewItem))
				{
					result = null;
				}
				else
				{
					FavoriteViewItem favoriteViewItem = (FavoriteViewItem)element;
					result = ResourceProvider.instance(favoriteViewItem.getFavorite()).getOneDriveOverlayImage(favoriteViewItem);
				}
				return result;
			}
		}
		[LineNumberTable(12)]
		public FavoriteViewItemDecorator()
		{
		}
		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			108,
			239,
			72
		})]
		public override Image decorateImage(Image baseImage, object element)
		{
			// The array lets the runnable replace the image. It starts as baseImage, so an
			// exception caught by SafeRunner leaves the undecorated image as the result.
			Image[] result = new Image[]
			{
				baseImage
			};
			checked
			{
				SafeRunner.run(new OverlayImageRunnable(this, element, baseImage, result));
				return result[0];
			}
		}
		[HideFromJava]
		static FavoriteViewItemDecorator()
		{
			LabelDecoratorAdapter.ClassInit();
		}
		internal class OverlayImageRunnable : SafeRunnable
		{
			private readonly FavoriteViewItemDecorator _decorator;
			private readonly object _element;
			private readonly Image _baseImage;
			private readonly Image[] _result;
			internal OverlayImageRunnable(FavoriteViewItemDecorator decorator, object element, Image baseImage, Image[] result)
			{
				this._decorator = decorator;
				this._element = element;
				this._baseImage = baseImage;
				this._result = result;
			}
			public override void run()
			{
				ImageDescriptor overlayImage = this._decorator.getOverlayImage(this._element);
				if (overlayImage != null)
				{
					OverlayIcon overlayIcon = new OverlayIcon(this._baseImage, overlayImage, OverlayIcon.OverlayIconLocation.right);
					this._result[0] = this._decorator._resourceManager.createImage(overlayIcon);
				}
			}
		}
	}
}
