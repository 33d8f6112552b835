/*
 * Wraps a JFace ImageRegistry so images and descriptors can be registered and fetched by string
 * key. ImageManagerAdapter holds one shared instance, built in its static constructor on a fresh
 * registry. getFieldByName reads a public string field of the concrete subclass by reflection.
 */
using System;

namespace com.daltedor.common
{
	public abstract class ImageManager : java.lang.Object {
		private org.eclipse.jface.resource.ImageRegistry _imageRegistry;

		protected internal ImageManager(org.eclipse.jface.resource.ImageRegistry imageRegistry) {
			_imageRegistry = imageRegistry;
		}

		/// <summary>
		/// Suffix for image keys: ".RTL" when Utils.IsRightToLeft() is true, otherwise empty.
		/// </summary>
		public static string ifNeededAppendRTL() {
			return com.daltedor.utils.Utils.IsRightToLeft() ? ".RTL" : "";
		}

		public virtual org.eclipse.swt.graphics.Image getImageByKey(string imageKey) {
			return _imageRegistry.get(imageKey);
		}

		public virtual org.eclipse.jface.resource.ImageDescriptor getDescriptorByKey(string imageKey) {
			return _imageRegistry.getDescriptor(imageKey);
		}

		public virtual string getFieldByName(string fieldName) {
			try {
				java.lang.reflect.Field field = this.getClass().getField(fieldName);
				// Any failure, such as a missing field or a non-string value, returns an empty
				// string.
				return (string) field.get(this);

			} catch (Exception) {
				return "";
			}
		}

		public virtual void registerImage(string key, org.eclipse.jface.resource.ImageDescriptor imageDescriptor) {
			_imageRegistry.put(key, imageDescriptor);
		}


		public class ImageManagerAdapter : ImageManager {
			private static ImageManager.ImageManagerAdapter _singleton;

			public ImageManagerAdapter(org.eclipse.jface.resource.ImageRegistry imageRegistry) : base(imageRegistry) { }

			public static ImageManager.ImageManagerAdapter instance() {
				return _singleton;
			}

			static ImageManagerAdapter() {
				_singleton = new ImageManager.ImageManagerAdapter(new org.eclipse.jface.resource.ImageRegistry());
			}
		}
	}
}
