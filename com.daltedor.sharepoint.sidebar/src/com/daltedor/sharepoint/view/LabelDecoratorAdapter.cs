/*
 * Adds an overlay image to a label's base icon when a subclass supplies one for the element.
 * decorateImage runs the work through SafeRunner with an OverlayRunnable, which writes its image
 * into a one-element array shared with the caller. Overlay images come from a LocalResourceManager
 * that is created in the constructor and released in dispose.
 */
using System;
using java.lang;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;
using org.eclipse.swt.graphics;
using org.eclipse.ui;
using com.daltedor.common.jface;
using org.eclipse.core.runtime;
using org.eclipse.jface.util;

namespace com.daltedor.sharepoint.view
{
	public class LabelDecoratorAdapter : LabelProvider, ILabelDecorator
	{
		/// <summary>
		/// Makes sure the class is initialized.
		/// </summary>
		internal static void ClassInit()
		{
		}

		public LabelDecoratorAdapter()
			: base()
		{
			// The manager is bound to the workbench display's JFace resources, so constructing
			// this needs a running workbench.
			_resourceManager = new LocalResourceManager(JFaceResources.getResources(PlatformUI.getWorkbench().getDisplay()));
			return;
		}

		/// <summary>
		/// A null return means no overlay; subclasses override this to choose one for each element.
		/// </summary>
		virtual protected internal ImageDescriptor getOverlayImage(object element)
		{
			return null;
		}

		public virtual Image decorateImage(Image baseImage, object element)
		{
			// The array lets the runnable hand its image back. It starts as baseImage, so a null
			// descriptor or a failure before the assignment returns the input unchanged.
			Image[] result = new Image[] { baseImage };
			SafeRunner.run(new OverlayRunnable(this, element, baseImage, result));
			return result[0];
		}

		public virtual string decorateText(string text, object element)
		{
			return text;
		}

		public override void dispose()
		{
			// Disposing the manager frees the overlay images it created, so images this decorator
			// returned must not be used afterwards.
			_resourceManager.dispose();
			base.dispose();
			return;
		}

		internal LocalResourceManager _resourceManager;




		private class OverlayRunnable : SafeRunnable
		{
			public OverlayRunnable(LabelDecoratorAdapter lda, object obj, Image i, Image[] iarr)
			{
				_adapter = lda;
				_element = obj;
				_baseImage = i;
				_result = iarr;
			}

			/// <exception cref="System.Exception"></exception>
			public override void run()
			{
				ImageDescriptor descr = _adapter.getOverlayImage(_element);
				if (descr != null)
				{
					OverlayIcon overlayIcon = new OverlayIcon(_baseImage, descr);
					// The image is created through the adapter's manager, so the adapter owns it
					// and releases it in dispose.
					_result[0] = _adapter._resourceManager.createImage((ImageDescriptor)overlayIcon);
				}
			}

			internal LabelDecoratorAdapter _adapter;

			private object _element;

			private Image _baseImage;

			private Image[] _result;
		}
	}
}
