/*
 * Builds small raster images from icons and text. An icon is decoded, a caption is drawn into its
 * own image sized to fit, and the two are stacked with the caption centred below the icon; the
 * result is encoded to an in-memory stream or written as a JPEG file. A second path decodes two
 * icons and paints the second, stretched, over the first at the first one's size. The three
 * image-building entry points log any exception at SEVERE and return null or nothing, while the
 * file-type and misc icon helpers hand off to UI utility classes.
 */
using java.awt;
using java.awt.font;
using java.awt.geom;
using java.awt.image;
using java.io;
using java.util;
using java.util.logging;
using javax.imageio;
using com.daltedor.utils.ui;


namespace com.daltedor.common
{
    public class JImageUtil : global::java.lang.Object
    {

        /// <summary>
        /// Named after this class's full name and set once in the static constructor; every
        /// image-building error path logs here.
        /// </summary>
        private static Logger Log;

        static JImageUtil()
        {
            Log = Logger.getLogger(ikvm.@internal.ClassLiteral<JImageUtil>.Value.getName());
        }

        public JImageUtil()
        {
        }

        /// <summary>
        /// Decodes with ImageIO.read and leaves the stream open, so closing it is the caller's job.
        /// </summary>
        private static BufferedImage loadIcon(InputStream iconIS)
        {
            return ImageIO.read(iconIS);
        }

        /// <summary>
        /// The finally block closes the file even when decoding throws; errors from opening or
        /// reading still propagate to the caller.
        /// </summary>
        private static BufferedImage loadIcon(string iconFile)
        {
            FileInputStream fileInputStream = null;
            BufferedImage result;
            try
            {
                fileInputStream = new FileInputStream(iconFile);
                result = JImageUtil.loadIcon((InputStream)fileInputStream);
            }
            finally
            {
                if (fileInputStream != null)
                {
                    fileInputStream.close();
                }
            }
            return result;
        }

        /// <summary>
        /// Draws black text on white in a plain 11-point font. The first throwaway 1x1 image only
        /// supplies a FontRenderContext, because TextLayout must measure the text before the final
        /// image size is known.
        /// </summary>
        private static BufferedImage drawText(string text)
        {
            GraphicsEnvironment graphicsEnvironment = GraphicsEnvironment.getLocalGraphicsEnvironment();
            string[] fontFamilies = graphicsEnvironment.getAvailableFontFamilyNames();
            // Arrays.binarySearch is only valid on a sorted array, so the names are sorted first.
            Arrays.sort(fontFamilies);
            string fontName = "Lucida Sans";
            if (Arrays.binarySearch(fontFamilies, "Arial") >= 0)
            {
                fontName = "Arial";
            }
            Font font = new Font(fontName, Font.PLAIN, 11);
            BufferedImage image = new BufferedImage(1, 1, BufferedImage.TYPE_INT_RGB);
            Graphics2D graphics = image.createGraphics();
            graphics.setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_ON);
            graphics.setRenderingHint(RenderingHints.KEY_TEXT_ANTIALIASING, RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
            FontRenderContext fontRenderContext = graphics.getFontRenderContext();
            TextLayout textLayout = new TextLayout(text, font, fontRenderContext);
            Rectangle2D bounds = textLayout.getBounds();
            int padding = 4;
            // The casts truncate the bounds before padding, so bounds of 37.6 by 8.9 give a 41 by
            // 12 image.
            int width = (int)bounds.getWidth() + padding;
            int height = (int)bounds.getHeight() + padding;
            image = new BufferedImage(width, height, BufferedImage.TYPE_INT_RGB);
            graphics.dispose();
            graphics = image.createGraphics();
            graphics.setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_ON);
            graphics.setRenderingHint(RenderingHints.KEY_TEXT_ANTIALIASING, RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
            graphics.setFont(font);
            graphics.setColor(Color.white);
            graphics.fillRect(0, 0, width, height);
            graphics.setColor(Color.black);
            graphics.setBackground(Color.white);
            // The layout is rebuilt with the final graphics context so its bounds match the
            // surface it is drawn on.
            fontRenderContext = graphics.getFontRenderContext();
            textLayout = new TextLayout(text, font, fontRenderContext);
            bounds = textLayout.getBounds();
            // Subtracting getX and getY moves the origin from the baseline to the glyph box
            // corner, which centres the box. For example, width 41 (41/2 is 20 in integer
            // division), bounds width 37.6 and x 0.5 give 20 - 18.8 - 0.5 = 0.7.
            textLayout.draw(graphics, (float)(width / 2 - bounds.getWidth() / 2d - bounds.getX()), (float)(height / 2 - bounds.getHeight() / 2d - bounds.getY()));
            graphics.dispose();
            return image;
        }

        /// <summary>
        /// Closes iconIS in finally whether or not decoding worked. The merged image is encoded in
        /// the given ImageIO format and returned together with a stream over those bytes. Any
        /// exception is logged and gives null.
        /// </summary>
        public static RenderedImageContext createIconWithText(InputStream iconIS, string text, string format)
        {
            try
            {
                BufferedImage iconImage;
                try
                {
                    iconImage = JImageUtil.loadIcon(iconIS);
                }
                finally
                {
                    iconIS.close();
                }
                BufferedImage textImage = JImageUtil.drawText(text);
                RenderedImage renderedImage = JImageUtil.mergeImages(iconImage, textImage);
                ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
                ImageIO.write(renderedImage, format, byteArrayOutputStream);
                ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(byteArrayOutputStream.toByteArray());
                return new RenderedImageContextImpl(renderedImage, byteArrayInputStream);
            }
            catch (global::System.Exception exception)
            {
                JImageUtil.Log.log(Level.SEVERE, "", exception);
                return null;
            }
        }

        /// <summary>
        /// Canvas height is icon height + 2 + text height, and width is the wider image + 8. Both
        /// images are centred horizontally with integer division. For a 16x16 icon and 41x12 text
        /// the canvas is 49x30, the icon sits at x 16, and the text sits at x 4, y 18.
        /// </summary>
        private static RenderedImage mergeImages(BufferedImage iconBufferedImage, BufferedImage textBufferedImage)
        {
            int gap = 2;
            int margin = 8;
            int height = iconBufferedImage.getHeight() + gap + textBufferedImage.getHeight();
            int width = global::java.lang.Math.max(iconBufferedImage.getWidth(), textBufferedImage.getWidth()) + margin;
            BufferedImage bufferedImage = new BufferedImage(width, height, BufferedImage.TYPE_INT_RGB);
            Graphics2D graphics = bufferedImage.createGraphics();
            graphics.setColor(Color.white);
            graphics.fillRect(0, 0, width, height);
            graphics.drawImage(iconBufferedImage, AffineTransform.getTranslateInstance((double)((width - iconBufferedImage.getWidth()) / 2), 0d), null);
            graphics.drawImage(textBufferedImage, AffineTransform.getTranslateInstance((double)((width - textBufferedImage.getWidth()) / 2), (double)(iconBufferedImage.getHeight() + gap)), null);
            graphics.dispose();
            return bufferedImage;
        }

        /// <summary>
        /// The output keeps the main image's size on a white fill. The secondary image is scaled
        /// separately in x and y so it covers the whole canvas: a 16x16 secondary over a 32x32 main
        /// is scaled by 2 in each direction.
        /// </summary>
        private static RenderedImage overlayImages(BufferedImage iconBufferedImage, BufferedImage secondaryBufferedImage)
        {
            int height = iconBufferedImage.getHeight();
            int width = iconBufferedImage.getWidth();
            BufferedImage bufferedImage = new BufferedImage(width, height, BufferedImage.TYPE_INT_RGB);
            Graphics2D graphics = bufferedImage.createGraphics();
            graphics.setColor(Color.white);
            graphics.fillRect(0, 0, width, height);
            graphics.drawImage(iconBufferedImage, AffineTransform.getTranslateInstance(0d, 0d), null);
            AffineTransform scale = AffineTransform.getScaleInstance((double)width / (double)secondaryBufferedImage.getWidth(), (double)height / (double)secondaryBufferedImage.getHeight());
            graphics.drawImage(secondaryBufferedImage, scale, null);
            graphics.dispose();
            return bufferedImage;
        }

        /// <summary>
        /// Always encodes as "jpg", whatever extension outputFile has. Exceptions are logged and
        /// swallowed, so the caller gets no sign of failure.
        /// </summary>
        public static void drawIconText(string iconFile, string text, string outputFile)
        {
            try
            {
                BufferedImage iconImage = JImageUtil.loadIcon(iconFile);
                BufferedImage textImage = JImageUtil.drawText(text);
                RenderedImage renderedImage = JImageUtil.mergeImages(iconImage, textImage);
                File file = new File(outputFile);
                ImageIO.write(renderedImage, "jpg", file);
            }
            catch (global::System.Exception exception)
            {
                JImageUtil.Log.log(Level.SEVERE, "", exception);
            }
        }

        /// <summary>
        /// Delegates to FileTypeProvider with the fixed first argument 16 and does no error
        /// handling of its own.
        /// </summary>
        public static InputStream getFiletypeIconStream(string type)
        {
            return FileTypeProvider.getFileExtensionJavaStream(16, type);
        }

        /// <summary>
        /// Both input streams are closed in finally after decoding. The overlay is encoded in the
        /// given format and returned as an in-memory stream, or null after any logged exception.
        /// </summary>
        public static InputStream overlayIcons(InputStream mainIcon, InputStream secondaryIcon, string format)
        {
            try
            {
                BufferedImage mainImage;
                BufferedImage secondaryImage;
                try
                {
                    mainImage = JImageUtil.loadIcon(mainIcon);
                    secondaryImage = JImageUtil.loadIcon(secondaryIcon);
                }
                finally
                {
                    mainIcon.close();
                    secondaryIcon.close();
                }
                RenderedImage renderedImage = JImageUtil.overlayImages(mainImage, secondaryImage);
                ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
                ImageIO.write(renderedImage, format, byteArrayOutputStream);
                return new ByteArrayInputStream(byteArrayOutputStream.toByteArray());
            }
            catch (global::System.Exception exception)
            {
                JImageUtil.Log.log(Level.SEVERE, "", exception);
                return null;
            }
        }

        /// <summary>
        /// Returns null when JTextUtil.notEmpty rejects type. Otherwise it builds the path
        /// /icons/misc/&lt;lowercased type&gt;.png and passes it, with JUIUtil's class, to
        /// JUIUtil.loadImage.
        /// </summary>
        public static global::org.eclipse.swt.graphics.Image getMiscIcon(string type)
        {
            global::org.eclipse.swt.graphics.Image image = null;
            if (JTextUtil.notEmpty(type))
            {
                image = JUIUtil.loadImage(ikvm.@internal.ClassLiteral<JUIUtil>.Value, new global::java.lang.StringBuilder("/icons/misc/").append(JTextUtil.toLower(type)).append(".png").toString());
            }
            return image;
        }

        /// <summary>
        /// Holds the rendered image and a stream over its encoded bytes. getInputstream returns
        /// that same stream instance on every call, so all callers share one read position.
        /// </summary>
        private sealed class RenderedImageContextImpl : global::java.lang.Object, RenderedImageContext
        {
            private readonly RenderedImage renderedImage;

            private readonly ByteArrayInputStream inputStream;

            internal RenderedImageContextImpl(RenderedImage ri, ByteArrayInputStream bais)
            {
                this.renderedImage = ri;
                this.inputStream = bais;
            }

            public RenderedImage getRenderedImage()
            {
                return this.renderedImage;
            }

            public InputStream getInputstream()
            {
                return this.inputStream;
            }
        }

    }
}
