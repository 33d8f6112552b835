/*
 * Holds shared sidebar UI resources: cursors, default colors and image-loading helpers. The static
 * constructor creates cursors and RGB colors on the default display. initThemeColors can later
 * replace the mutable colors with CSS theme values, handing over each field's current color, so
 * the constructor's values are what it starts from. Image lookup runs declareImage, then
 * getHighResImage when the DPI scale is at least 2, then a "/nl_<locale>" path, then the plain
 * path, and the chosen descriptor is stored in an ImageRegistry. getStream does a similar
 * high-res-then-normal lookup but returns a raw stream.
 */
using Class = java.lang.Class;

namespace com.daltedor.sharepoint.sidebar
{
    using Exception = System.Exception;
    using FileInputStream = java.io.FileInputStream;
    using IOException = java.io.IOException;
    using InputStream = java.io.InputStream;
    using AccessibleAdapter = org.eclipse.swt.accessibility.AccessibleAdapter;
    using AccessibleEvent = org.eclipse.swt.accessibility.AccessibleEvent;
    using AccessibleTextAdapter = org.eclipse.swt.accessibility.AccessibleTextAdapter;
    using AccessibleTextEvent = org.eclipse.swt.accessibility.AccessibleTextEvent;
    using SWT = org.eclipse.swt.SWT;
    using Device = org.eclipse.swt.graphics.Device;
    using Drawable = org.eclipse.swt.graphics.Drawable;
    using GC = org.eclipse.swt.graphics.GC;
    using Image = org.eclipse.swt.graphics.Image;
    using ImageData = org.eclipse.swt.graphics.ImageData;
    using PaletteData = org.eclipse.swt.graphics.PaletteData;
    using Rectangle = org.eclipse.swt.graphics.Rectangle;
    using Control = org.eclipse.swt.widgets.Control;
    using Display = org.eclipse.swt.widgets.Display;
    using Label = org.eclipse.swt.widgets.Label;
    using Widget = org.eclipse.swt.widgets.Widget;
    using ImageDescriptor = org.eclipse.jface.resource.ImageDescriptor;
    using ImageRegistry = org.eclipse.jface.resource.ImageRegistry;
    using GCan = java.util.GregorianCalendar;
    using Level = java.util.logging.Level;
    using Logger = java.util.logging.Logger;
    using JUIUtil = com.daltedor.common.JUIUtil;
    using org.eclipse.swt.graphics;
    using org.eclipse.swt.widgets;
    using com.daltedor.common;
    using java.net;
    using java.lang;
    
    public class Constants : java.lang.Object
    {
        /// <summary>
        /// Named after the class's full name; reports a null descriptor at SEVERE and a found
        /// high-res icon at FINE.
        /// </summary>
        private static readonly Logger Log;
        
        public const string BIZCARD_LAYOUT_PROPERTIES = "/BizcardLayout.properties";

        /// <summary>
        /// The cursors are created once in the static constructor and shared by all callers, so
        /// disposing one affects every user.
        /// </summary>
        public static readonly Cursor HAND_CURSOR;
        
        public static readonly Cursor ARROW_CURSOR;
        
        public static readonly Cursor WAIT_CURSOR;
        
        public static readonly Cursor APPSTARTING_CURSOR;

        /// <summary>
        /// Compared by reference in declareImage, so a high-res lookup that yields the placeholder
        /// falls back to the normal icon path.
        /// </summary>
        public static readonly ImageDescriptor MISSING_IMAGE_DESCRIPTOR;
        
        public const string ICONS_ROOT = "/icons/";
        
        /// <summary>
        /// Parallel to ICONS_ROOT: subfolder "MyClass/", key "test" and suffix ".gif" give
        /// "/icons/high/MyClass/test.gif".
        /// </summary>
        public const string ICONS_HIGH_RES_ROOT = "/icons/high/";
        
        public const string GIF_SUFFIX = ".gif";
        
        public const string PNG_SUFFIX = ".png";
        
        /// <summary>
        /// The colors are not readonly because initThemeColors reassigns them.
        /// </summary>
        public static Color STATUS_BACKGROUND;
        
        public static Color STATUS_BORDER;
        
        public static Color TAB_BAR_BACKGROUND_COLOR;
        
        public static Color TAB_BAR_BORDER_COLOR;
        
        public static Color REPEATER_SELECTION_COLOR;
        
        public static Color UPDATE_COMMENTS_BACKGROUND;
        
        public static Color DIALOG_DEFAULT_BACKGROUND;
        
        public static Color GRAY_TEXT_COLOR;
        
        public static Color teamsColor;

        public const string DO_NOT_UPLOAD_MAIL_ITEM = "This mail item is restricted and should not be uploaded";
        
        /// <summary>
        /// Declares an image in the registry.
        /// </summary>
        /// <description>
        /// Declares an image in the registry and hooks up its URL keeping a copy in
        /// the registry's image table.  The source path for this descriptor will be relative
        /// to the specified locale - i.e. If locale is "fr_FR" and the icon is "MyClass/test.gif",
        /// the source will be "/nl_fr_FR/icons/MyClass/test.gif".  If there is no icon at the
        /// specified locale path, it will search in the default package instead.
        /// </description>
        /// <param name="reg">the image registry being initialized</param>
        /// <param name="clazz">an instance of the class on which the icon should be relative to</param>
        /// <param name="subFolder">the subfolder under the icons folder containing the icon (e.g. "MyClass/")</param>
        /// <param name="imageKey">the key to bind the image to</param>
        /// <param name="imageSuffix">the file suffix of the image file (i.e. ".gif")</param>
        public static void declareImage(ImageRegistry reg, Class clazz, string subFolder, string imageKey, string imageSuffix)
        {
            // With a default locale of fr_FR this yields "/nl_fr_FR", which is put in front of the
            // icon path for the localized lookup.
            string str = new java.lang.StringBuilder().append("/nl_").append(java.util.Locale.getDefault().toString()).toString();
            ImageDescriptor descriptor = null;
            // High-res is tried first; a null result or the missing-image placeholder drops
            // through to the normal icon.
            if (useHighResIcons())
            {
                descriptor = getHighResImage(reg, clazz, subFolder, imageKey, imageSuffix);
            }
            if ((descriptor == null) || (descriptor == MISSING_IMAGE_DESCRIPTOR))
            {
                string name = new java.lang.StringBuilder().append(ICONS_ROOT).append(subFolder).append(imageKey).append(imageSuffix).toString();
                // The localized path is tried before the default path, so a locale-specific icon
                // overrides the shared one.
                URL resource = clazz.getResource(new java.lang.StringBuilder().append(str).append(name).toString());
                if (resource == null)
                {
                    resource = clazz.getResource(name);
                }
                // resource is null here when neither path exists; the log below fires only when
                // the scaling helper returns null.
                descriptor = JUIUtil.createScaledImageDescriptor(ImageDescriptor.createFromURL(resource));
                if (descriptor == null)
                {
                    Log.log(Level.SEVERE, new java.lang.StringBuilder().append("Image descriptor in initialization in null: ").append(imageKey).append(" suffix").append(imageSuffix).toString());
                }
            }
            // The descriptor is stored even when null, so the key is always registered after this
            // call.
            reg.put(imageKey, descriptor);
        }
        
        public static bool useHighResIcons()
        {
            // Only a scale of 2.0 or more selects high-res icons; 1.5, for example, keeps the
            // normal ones.
            if (JUIUtil.getDPIScaleFactor() >= 2.0) return true;
            return false;
        }
        
        public static ImageDescriptor getHighResImage(ImageRegistry reg, string path)
        {
            // This overload resolves the path relative to the SidebarImages class and skips
            // building a path from subfolder, key and suffix.
            return Constants.getHighResImage(reg, ikvm.@internal.ClassLiteral<SidebarImages>.Value, path);
        }
        
        /// <summary>
        /// Configures a Control to have an error-colored background for alerting users to a critical
        /// situation
        /// </summary>
        /// <param name="ctl">the control to configure</param>
        /// <returns>the original control</returns>
        public static Control configureWarningStyle(Control ctl)
        {
            // Only the background is set; configureWarningCSSStyle gives the CSS-based styling
            // instead.
            ctl.setBackground(FabricColors.SeverWarning.getColor());
            return ctl;
        }

        public static ImageDescriptor getHighResImage(ImageRegistry reg, Class clazz, string subFolder, string imageKey, string imageSuffix)
        {
            // The path is built like declareImage's normal path but rooted at ICONS_HIGH_RES_ROOT,
            // then resolved by the path overload.
            string path = new java.lang.StringBuilder().append(ICONS_HIGH_RES_ROOT).append(subFolder).append(imageKey).append(imageSuffix).toString();
            return getHighResImage(reg, clazz, path);
        }
        
        public static ImageDescriptor getHighResImage(ImageRegistry reg, Class clazz, string path)
        {
            // The locale prefix is built the same way as in declareImage, so localized high-res
            // icons live under "/nl_<locale>/icons/high/".
            string str = new java.lang.StringBuilder().append("/nl_").append(java.util.Locale.getDefault().toString()).toString();
            URL resource = clazz.getResource(new java.lang.StringBuilder().append(str).append(path).toString());
            if (resource == null)
            {
                resource = clazz.getResource(path);
            }
            // Only a found resource is logged; a null resource still goes on to createFromURL
            // below.
            if (resource != null)
            {
                Log.log(Level.FINE, new java.lang.StringBuilder().append("Found High res icon for ").append(path).toString());
            }
            // The scale passed is the DPI factor halved: 2.0 gives 1.0 and 3.0 gives 1.5.
            return JUIUtil.createScaledImageDescriptor(ImageDescriptor.createFromURL(resource), JUIUtil.getDPIScaleFactor() / 2);
        }
        
        public Constants()
        {
        }
        
        public static void initThemeColors()
        {
            // Each field's current value is passed along with its CSS key, so on the first call
            // the static constructor's RGB colors are what is handed over.
            STATUS_BACKGROUND = JUIUtil.getCSSColor("status-background", STATUS_BACKGROUND);
            STATUS_BORDER = JUIUtil.getCSSColor("status-border", STATUS_BORDER);
            TAB_BAR_BACKGROUND_COLOR = JUIUtil.getCSSColor("tab-bar-background-color", TAB_BAR_BACKGROUND_COLOR);
            TAB_BAR_BORDER_COLOR = JUIUtil.getCSSColor("tab-bar-border-color", TAB_BAR_BORDER_COLOR);
            REPEATER_SELECTION_COLOR = JUIUtil.getCSSColor("repeater-selection-color", REPEATER_SELECTION_COLOR);
            UPDATE_COMMENTS_BACKGROUND = JUIUtil.getCSSColor("update-comments-background", UPDATE_COMMENTS_BACKGROUND);
            DIALOG_DEFAULT_BACKGROUND = JUIUtil.getCSSColor("dialog-default-background", DIALOG_DEFAULT_BACKGROUND);
            GRAY_TEXT_COLOR = JUIUtil.getCSSColor("gray-text-color", GRAY_TEXT_COLOR);
        }
        
        /// <summary>
        /// Configures a control to load a CSS class that will appropriately style the Control to be a warning
        /// notice for the user
        /// </summary>
        /// <param name="ctl">the instance of the control</param>
        /// <returns>the control passed</returns>
        public static Control configureWarningCSSStyle(Control ctl)
        {
            // The styling comes from the "WarningNotice" CSS class rather than a fixed color, so
            // it follows the theme.
            JUIUtil.setCssClassName(ctl, "WarningNotice", true);
            return ctl;
        }
        
        /// <summary>
        /// Creates a label that has the correct styling to mean it is a warning text to users.
        /// </summary>
        /// <param name="parent">the parent of the label</param>
        /// <param name="text">the text of the Label</param>
        /// <returns>the Label configured</returns>
        public static Label createWarningLabel(Composite parent, string text)
        {
            // The cast holds because configureWarningStyle returns the same control it received;
            // SWT.WRAP lets long warning text wrap.
            Label lbl = (Label)Constants.configureWarningStyle(new Label(parent, SWT.WRAP));
            lbl.setText(text);
            return lbl;
        }
        
        /// <summary>
        /// The getters read the fields on each call, so they return theme colors once
        /// initThemeColors has run.
        /// </summary>
        public static Color getTabBackground()
        {
            return TAB_BAR_BACKGROUND_COLOR;
        }
        
        public static Color getTabBorderColor()
        {
            return TAB_BAR_BORDER_COLOR;
        }
        
        public static Color getUpdateCommentsColor()
        {
            return UPDATE_COMMENTS_BACKGROUND;
        }
        
        public static Color getSelectedColor()
        {
            return REPEATER_SELECTION_COLOR;
        }
        
        public static InputStream getStream(Class clazz, string subFolder, string imageKey, string imageSuffix)
        {
            // Unlike declareImage this does no locale lookup; it returns null when neither the
            // high-res nor the normal resource exists.
            InputStream stream = null;
            if (useHighResIcons()) {
                stream = clazz.getResourceAsStream(new java.lang.StringBuilder().append(ICONS_HIGH_RES_ROOT).append(subFolder).append(imageKey).append(imageSuffix).toString());
            }
            // The normal icon is opened only when the high-res stream was not found or was not
            // requested.
            return (stream == null) ? clazz.getResourceAsStream(new java.lang.StringBuilder().append(ICONS_ROOT).append(subFolder).append(imageKey).append(imageSuffix).toString()) : stream;
        }
        
        static Constants()
        {
            // Runs on first use of the class and needs an SWT display, since every cursor and
            // color below is bound to one.
            Log = Logger.getLogger(typeof(Constants).FullName);
            HAND_CURSOR = new org.eclipse.swt.graphics.Cursor(Display.getDefault(), global::org.eclipse.swt.SWT.CURSOR_HAND);
            ARROW_CURSOR = new org.eclipse.swt.graphics.Cursor(Display.getDefault(), SWT.CURSOR_ARROW);
            WAIT_CURSOR = new org.eclipse.swt.graphics.Cursor(Display.getDefault(), SWT.CURSOR_WAIT);
            APPSTARTING_CURSOR = new org.eclipse.swt.graphics.Cursor(Display.getDefault(), SWT.CURSOR_APPSTARTING);
            MISSING_IMAGE_DESCRIPTOR = ImageDescriptor.getMissingImageDescriptor();
            // RGB defaults, in red, green, blue order; initThemeColors may replace them with theme
            // colors.
            STATUS_BACKGROUND = new org.eclipse.swt.graphics.Color(Display.getDefault(), 241, 244, 250);
            STATUS_BORDER = new org.eclipse.swt.graphics.Color(Display.getDefault(), 182, 202, 239);
            TAB_BAR_BACKGROUND_COLOR = new org.eclipse.swt.graphics.Color(Display.getDefault(), 245, 247, 250);
            TAB_BAR_BORDER_COLOR = new org.eclipse.swt.graphics.Color(Display.getDefault(), 214, 217, 224);
            REPEATER_SELECTION_COLOR = new org.eclipse.swt.graphics.Color(Display.getDefault(), 225, 244, 249);
            UPDATE_COMMENTS_BACKGROUND = new org.eclipse.swt.graphics.Color(Display.getDefault(), 242, 242, 242);
            DIALOG_DEFAULT_BACKGROUND = new org.eclipse.swt.graphics.Color(Display.getDefault(), 240, 240, 240);
            // A system color owned by the display, unlike the colors created above.
            GRAY_TEXT_COLOR = Display.getDefault().getSystemColor(SWT.COLOR_GRAY);
            // This one uses Display.getCurrent rather than getDefault, so it binds to the display
            // of the thread running the static constructor; initThemeColors leaves it untouched.
            teamsColor = new org.eclipse.swt.graphics.Color(Display.getCurrent(), 87, 89, 166);
        }
    }
}
