/*
 * Caches SWT images under string keys and builds each one lazily through a provider object that
 * opens an input stream and decodes it. On a miss, the keyed getImage calls createImage. That
 * method may recolor a monochrome icon, paint a context-menu image over a solid background, and
 * upscale the result. getImage then stores both the enabled image and a derived disabled image.
 * The public icon, file-type and resource methods compute a scale factor, a key and a provider,
 * then delegate. All state lives in two maps on the single instance, and access to them is
 * serialized by the synchronized keyed getImage.
 */
using System.Runtime.CompilerServices;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using java.io;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.widgets;
using Class = java.lang.Class;
using Color = org.eclipse.swt.graphics.Color;
using Exception = System.Exception;
using Image = org.eclipse.swt.graphics.Image;
using ImageData = org.eclipse.swt.graphics.ImageData;
using PaletteData = org.eclipse.swt.graphics.PaletteData;
using Rectangle = org.eclipse.swt.graphics.Rectangle;
using RGB = org.eclipse.swt.graphics.RGB;
using String = System.String;

namespace com.daltedor.common
{
    public class ImgCache : Object
    {
        /// <summary>
        /// Named after the class's Java name and shared with the nested stream providers for their
        /// failure messages.
        /// </summary>
        private static readonly Logger Log = Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(ImgCache).TypeHandle).getName());

        /// <summary>
        /// Created eagerly, and the constructor is private, so every caller shares this one
        /// instance and its maps.
        /// </summary>
        private static ImgCache _instance = new ImgCache();
        /// <summary>
        /// Enabled images by key. A null value is stored when creation failed, so later calls with
        /// that key return null without trying again.
        /// </summary>
        private HashMap _hash;
        /// <summary>
        /// Disabled variants, stored under the same keys as the enabled map.
        /// </summary>
        private HashMap _disabledHash;

        public static ImgCache getInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Locks the instance, so two threads asking for the same key cannot both create and store
        /// images. The enabled flag picks the map to read, but a miss always fills both maps at
        /// once.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual Image getImage(String key, double scaleFactor, bool isMonochrome, ImgType type, bool isEnabled, ImageCacheProvider imageProvider)
        {
            if (isEnabled && _hash.containsKey(key))
            {
                return (Image) _hash.get(key);
            }
            if (!isEnabled && _disabledHash.containsKey(key))
            {
                return (Image) _disabledHash.get(key);
            }
            Image image = createImage(scaleFactor, isMonochrome, type, imageProvider);
            _hash.put(key, image);
            // A null source gives a null disabled image. In normal mode SWT's IMAGE_DISABLE style
            // is used. In high contrast or dark mode the image is recolored to the CSS color
            // "FabricIcons-<type>-disabled-color", falling back to the widget normal-shadow system
            // color.
            Image image2 = null == image ? null : !(JUIUtil.isHighContrast() || JUIUtil.IsDarkMode()) ? new Image(Display.getDefault(), image, SWT.IMAGE_DISABLE) : changeImageColor(image, JUIUtil.getCSSColor("FabricIcons-" + type.name() + "-disabled-color", JUIUtil.getSystemColor(SWT.COLOR_WIDGET_NORMAL_SHADOW)).getRGB());
            _disabledHash.put(key, image2);
            return !isEnabled ? image2 : image;
        }

        /// <summary>
        /// Builds a 1-bit image of the same size whose palette has black at index 0 and the new
        /// color at index 1. Each visible source pixel is set to 1, and the alpha and mask data are
        /// copied so the shape's outline is kept. The source is not disposed here; callers handle
        /// that.
        /// </summary>
        public static Image changeImageColor(Image srcImage, RGB newForeground)
        {
            ImageData imageData = srcImage.getImageData();
            Rectangle bounds = srcImage.getBounds();
            RGB[] data = new[] { JUIUtil.getSystemColor(SWT.COLOR_BLACK).getRGB(), newForeground };
            ImageData monoData = new ImageData(bounds.width, bounds.height, 1, new PaletteData(data))
            {
                alpha = -1,
                alphaData = imageData.alphaData,
                maskData = imageData.maskData,
                maskPad = imageData.maskPad
            };
            // With a transparent source pixel, index 0 becomes transparent, so pixels left at 0
            // disappear instead of showing black.
            if (imageData.transparentPixel != -1)
            {
                monoData.transparentPixel = 0;
            }
            int[] row = new int[bounds.width];
            int[] maskRow = null;
            ImageData mask = null;
            if (imageData.maskData != null)
            {
                mask = imageData.getTransparencyMask();
            }
            if (mask != null)
            {
                maskRow = new int[bounds.width];
            }
            for (int i = 0; i < bounds.height; i++)
            {
                imageData.getPixels(0, i, bounds.width, row, 0);
                if (mask != null)
                {
                    mask.getPixels(0, i, bounds.width, maskRow, 0);
                }
                for (int j = 0; j < bounds.width; j++)
                {
                    int pixel = row[j];
                    // A pixel is foreground only if it is not the source's transparent value and,
                    // when a mask exists, its mask entry is nonzero. Every other pixel stays 0.
                    if (imageData.transparentPixel == -1 || pixel != imageData.transparentPixel)
                    {
                        if (mask == null || maskRow[j] != 0)
                        {
                            monoData.setPixel(j, i, 1);
                        }
                    }
                }
            }
            return new Image(Display.getDefault(), monoData);
        }

        /// <summary>
        /// Icons are requested as monochrome, so they may be recolored. If the scaled size is 24
        /// and the provider's image size is 16, the factor is 1.5 and createImage upscales the
        /// icon.
        /// </summary>
        public virtual Image getIconImage(String name, int size, ImgType type, bool isEnabled)
        {
            int scaledSize = JUIUtil.scale(size);
            int imageSize = IconProvider.getImageSize(scaledSize, name);
            // The key holds the requested size, not the scaled one. The enabled flag is left out
            // because enabled and disabled images live in separate maps.
            String key = JTextUtil.format("--icon--{0}--size-{1}--ctx-{2}--", new object[] { name, Integer.valueOf(size), type });
            return getImage(key, scaledSize/(double) imageSize, true, type, isEnabled,
                new IconStreamProvider(name, imageSize, name));
        }

        public virtual Image getFileTypeImage(String type, int size, ImgType imgtype, bool isEnabled)
        {
            int scaledSize = JUIUtil.scale(size);
            int imageSize = FileTypeProvider.getImageSize(scaledSize);
            // This key uses the scaled size, whereas the icon and internal-icon keys use the
            // requested size.
            String key = JTextUtil.format("--file-type--{0}--size-{1}--ctx-{2}--", new object[] { type, Integer.valueOf(scaledSize), imgtype });
            return getImage(key, scaledSize/(double) imageSize, false, imgtype, isEnabled,
                new FileTypeStreamProvider(type, imageSize, type));
        }

        public virtual Image getInternalIconImage(String name, int size, ImgType type, bool isEnabled)
        {
            int scaledSize = JUIUtil.scale(size);
            int imageSize = InternalIconProvider.getImageSize(scaledSize, name);
            String key = JTextUtil.format("--internal-icon--{0}--size-{1}--ctx-{2}--", new object[] { name, Integer.valueOf(size), type });
            return getImage(key, scaledSize/(double) imageSize, false, type, isEnabled,
                new InternalIconStreamProvider(name, imageSize, name));
        }

        private String Format(Class clazz)
        {
            return clazz == null ? "" : clazz.toString();
        }

        private String Format(String resourceName)
        {
            return JTextUtil.nullToEmpty(resourceName);
        }

        /// <summary>
        /// Builds the key for resource images as the class text, then "-$$$-", then the resource
        /// name, with null parts becoming empty.
        /// </summary>
        private String FormatKey(Class clazz, String resourceName)
        {
            return Format(clazz) + "-$$$-" + Format(resourceName);
        }

        /// <summary>
        /// Runs in a fixed order: decode, optional recolor, optional context-menu background,
        /// optional upscale. Each step that replaces the image disposes the one it replaced.
        /// </summary>
        private Image createImage(double scaleFactor, bool isMonochrome, ImgType type, ImageCacheProvider imageProvider)
        {
            Display defaultToolkit = Display.getDefault();
            Image image = imageProvider.createImage();
            if (image != null && isMonochrome)
            {
                RGB rgb = null;
                // A nonzero setting is a packed 0xRRGGBB value, so 0x336699 gives RGB(51, 102,
                // 153). Zero means no configured color.
                int color = SidebarConfiguration.FabricIconsColor.getInt();
                if (color != 0)
                {
                    rgb = new RGB((color & 16711680) >> 16, (color & 65280) >> 8, color & 255);
                }
                // The CSS color is consulted only without a configured color, and only when the
                // light-mode setting, high contrast or dark mode applies. Otherwise the icon keeps
                // its own colors.
                if (null == rgb && (SidebarConfiguration.FabricIconsInLightMode.isTrue() || defaultToolkit.getHighContrast() || JUIUtil.IsDarkMode()))
                {
                    Color cssColor = JUIUtil.getCSSColor("FabricIcons-" + type.name() + "-color", null);
                    if (cssColor != null)
                    {
                        rgb = cssColor.getRGB();
                    }
                }
                if (rgb != null)
                {
                    var image2 = image;
                    image = changeImageColor(image, rgb);
                    image2.dispose();
                }
            }
            // Context-menu images get a 32-bit canvas filled with one color before the original is
            // drawn on top, so transparent areas take that color. In normal mode the color is the
            // menu system color, shifted left by 8 to fit the red mask; otherwise it is 0.
            if (type == ImgType.CtxMenu && image != null)
            {
                ImageData imageData = new ImageData(image.getBounds().width, image.getBounds().height, 32, new PaletteData(65280,  16711680, -16777216))
                {
                    transparentPixel = !JUIUtil.isHighContrast() && !JUIUtil.IsDarkMode() ? OS.GetSysColor(OS.COLOR_MENU) << 8 : 0
                };
                // The unsigned shift right by 8 recovers the unshifted system-color value, so the
                // fill matches the pixel value marked as transparent.
                Color color = Color.win32_new(defaultToolkit, (int) ((uint) imageData.transparentPixel >> 8));
                Image image3 = new Image(defaultToolkit, imageData);
                GC gc = new GC(image3);
                gc.setBackground(color);
                gc.setForeground(color);
                gc.fillRectangle(image3.getBounds());
                gc.drawImage(image, 0, 0);
                gc.dispose();
                image.dispose();
                image = image3;
            }
            // Upscales only above 1.25, so factors of 1.25 or less keep the native size. At 1.5, a
            // 16x16 image becomes 24x24, with products truncated by the int cast.
            if (image != null && scaleFactor > 1.25)
            {
                Image image4 = image;
                image = JUIUtil.createScaledImage(image, (int) (image.getBounds().width*scaleFactor),
                    (int) (scaleFactor*image.getBounds().height));
                image4.dispose();
            }
            return image;
        }

        /// <summary>
        /// High-res resources count as double size, so the DPI factor is halved: at a DPI factor of
        /// 2.0 this gives 1.0 and no scaling. Resource images are always General, never monochrome,
        /// and requested as enabled.
        /// </summary>
        public virtual Image getImage(Class clazz, String resourceName, bool isHighRes)
        {
            double scaleFactor = !isHighRes ? JUIUtil.getDPIScaleFactor() : JUIUtil.getDPIScaleFactor()/2.0;
            return getImage(FormatKey(clazz, resourceName), scaleFactor, false, ImgType.General, true,
                new ResourceStreamProvider(resourceName, clazz, resourceName));
        }

        private ImgCache()
        {
            _hash = new HashMap();
            _disabledHash = new HashMap();
        }

        /// <summary>
        /// Loads a named icon at the size chosen by getIconImage. The base-class name serves only
        /// in log messages.
        /// </summary>
        internal class IconStreamProvider : StreamProvider
        {
            private readonly int _size;
            private readonly String _name;

            internal IconStreamProvider(String resourceName, int size, String name) : base(resourceName)
            {
                _size = size;
                _name = name;
            }

            protected internal override InputStream createStream()
            {
                return IconProvider.getIconJavaStream(_size, _name);
            }
        }

        /// <summary>
        /// Same as IconStreamProvider, but reads from InternalIconProvider.
        /// </summary>
        internal class InternalIconStreamProvider : StreamProvider
        {
            private readonly int _size;
            private readonly String _name;

            internal InternalIconStreamProvider(String resourceName, int size, String name) : base(resourceName)
            {
                _size = size;
                _name = name;
            }

            protected internal override InputStream createStream()
            {
                return InternalIconProvider.getIconJavaStream(_size, _name);
            }
        }

        /// <summary>
        /// Streams the image for a file extension at the size chosen by getFileTypeImage.
        /// </summary>
        internal class FileTypeStreamProvider : StreamProvider
        {
            private readonly int _size;
            private readonly String _type;

            internal FileTypeStreamProvider(String resourceName, int size, String type) : base(resourceName)
            {
                _size = size;
                _type = type;
            }

            protected internal override InputStream createStream()
            {
                return FileTypeProvider.getFileExtensionJavaStream(_size, _type);
            }
        }

        /// <summary>
        /// Reads a resource relative to the given class. A null class would fail in createStream,
        /// where StreamProvider's handler does not apply.
        /// </summary>
        internal class ResourceStreamProvider : StreamProvider
        {
            private readonly Class _resourceClass;
            private readonly String _resourceName;

            internal ResourceStreamProvider(String name, Class resourceClass, String resourceName) : base(name)
            {
                _resourceClass = resourceClass;
                _resourceName = resourceName;
            }

            protected internal override InputStream createStream()
            {
                return _resourceClass.getResourceAsStream(_resourceName);
            }
        }

        /// <summary>
        /// Returns a new image or null. ImgCache either caches the result or disposes it when
        /// replacing it during processing.
        /// </summary>
        public interface ImageCacheProvider
        {
            Image createImage();
        }

        /// <summary>
        /// createImage calls the subclass's createStream, decodes the stream on the current display
        /// and always closes the stream afterwards.
        /// </summary>
        internal abstract class StreamProvider : Object, ImageCacheProvider
        {
            private String _resourceName;

            protected internal abstract InputStream createStream();

            public StreamProvider(String resourceName)
            {
                _resourceName = resourceName;
            }

            public virtual Image createImage()
            {
                InputStream inStream = createStream();
                // A missing stream is only logged at FINE and yields null. That null is then
                // cached for the key.
                if (inStream == null)
                {
                    ImgCache.Log.log(Level.FINE, "Cannot find stream resource " + _resourceName);
                    return null;
                }
                try
                {
                    return new Image(Display.getCurrent(), inStream);
                }
                catch (Exception e)
                {
                    // A decode failure is logged at SEVERE and also yields null instead of
                    // throwing to getImage.
                    ImgCache.Log.log(Level.SEVERE, "Cannot create image from stream " + _resourceName, e);
                    return null;
                }
                finally
                {
                    try
                    {
                        // Runs after either return path. A close failure is only logged, so the
                        // decoded image is still returned.
                        inStream.close();
                    }
                    catch (IOException e2)
                    {
                        ImgCache.Log.log(Level.WARNING, "Cannot close stream resource " + _resourceName, e2);
                    }
                }
            }
        }
    }
}
