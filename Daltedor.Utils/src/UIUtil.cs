/*
 * Holds the UI language and the DPI scaling used to size a WinForms interface. Both scaling
 * factors are read once at type initialization, from the DPI configuration or else the system DPI.
 * The scale, unscale and scaleImage overloads multiply by one of these factors and round the
 * result. LanguageId stays 0 until SetUILanguage runs, and while it is 0 SetUICulture and
 * UICultureScope leave the thread culture unchanged.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using log4net;

namespace Daltedor.Utils
{
    public static class UIUtil
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (UIUtil));
        public static readonly float DpiScalingFactor = GetDpiScalingFactor(false);
        private static readonly float DpiScalingRawFactor = GetDpiScalingFactor(true);

        public static int LanguageId { get; set; }

        public static void SetUILanguage(Functor<int> getDefValue)
        {
            string lang = SidebarConfiguration.Language.getValue();
            try
            {
                // An empty configured language uses the supplied default callback. An invalid
                // culture name, or an exception thrown by the callback, falls back to the current
                // UI culture's LCID.
                LanguageId = string.IsNullOrEmpty(lang) ? getDefValue() : CultureInfo.CreateSpecificCulture(lang).LCID;
            }
            catch
            {
                LanguageId = CultureInfo.CurrentUICulture.LCID;
            }
            Log.Info("SetUILanguage: " + LanguageId);
        }

        public static UICultureScope StartUICultureScope()
        {
            return new UICultureScope();
        }

        public static void SetUICulture()
        {
            if (LanguageId != 0)
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(LanguageId);
        }
        
        public class UICultureScope : IDisposable
        {
            /// <summary>
            /// This is captured before SetUICulture runs, and Dispose restores it on whichever
            /// thread calls Dispose. The scope should therefore be disposed on the thread that
            /// created it.
            /// </summary>
            CultureInfo _orig;
            
            public UICultureScope()
            {
                _orig = Thread.CurrentThread.CurrentUICulture;
                SetUICulture();
            }
            
            public void Dispose()
            {
                Thread.CurrentThread.CurrentUICulture = _orig;
            }
        }
        
        static float GetDpiScalingFactor(bool raw)
        {
            float dpiForSystem = 0f;
            float.TryParse(DPIConfiguration.DPIScalingFactorNet.getValue(), out dpiForSystem);
            // A configured value above 0 is used as given for both factors. A missing or
            // unparsable value leaves 0 and falls back to the system DPI divided by 96.
            if (dpiForSystem <= 0)
            {
                dpiForSystem = DPIUtils.getDpiForSystem() / 96F;
                
                // Only the non-raw factor snaps small scaling to 1. At 120 DPI the value is 1.25,
                // which gives 1 here and 1.25 for the raw factor, while 144 DPI gives 1.5 for
                // both.
                dpiForSystem = !raw && dpiForSystem <= 1.25f ? 1f : dpiForSystem;
            }
            return dpiForSystem;
        }


        public static int scale(this int sz) { return scale(sz, DpiScalingFactor); }
        public static int scaleRaw(int sz) { return scale(sz, DpiScalingRawFactor); }
        public static int unscale(int sz) { return scale(sz, 1/DpiScalingFactor); }
        /// <summary>
        /// Math.Round rounds halves to even, so at factor 1.5 a size of 5 gives 8 but a size of 3
        /// gives 4. Unscale divides instead, turning 30 back into 20.
        /// </summary>
        public static int scale(int sz, double factor) { return (int)Math.Round(factor * sz); }

        public static Image scaleImage(Control owner, Image img) { return scaleImage(owner, img, DpiScalingFactor); }
        public static Image scaleImage(Control owner, Image img, double factor) { return scaleImage(owner, img, factor, factor); }
        public static Image scaleImage(Control owner, Image img, double factorX, double factorY)
        {
            // A factorX of 1 or less returns the original image unchanged, so images are never
            // shrunk; factorY is not checked on its own.
            if (img == null || factorX <= 1) return img;

            Bitmap scaledImg = new Bitmap(img, new Size((int)Math.Round(img.Width * factorX), 
                (int)Math.Round(img.Height * factorY)));
            if (owner != null)
                owner.Disposed += (e, s) => scaledImg.Dispose();
            return scaledImg;
        }

        public static Size scale(Size size) { return new Size(scale(size.Width), scale(size.Height)); }
        public static Size scale(Size size, double factor) { return new Size(scale(size.Width, factor), scale(size.Height, factor)); }

        public static Point scale(Point pt) { return new Point(scale(pt.X), scale(pt.Y)); }

        public static void scaleFont(Control ctrl) { ctrl.Font = scaleFont(ctrl.Font); }
        /// <summary>
        /// Only the font family is kept; the new font takes the constructor's default style and
        /// unit.
        /// </summary>
        public static Font scaleFont(Font font) { return new Font(font.FontFamily, font.Size * DpiScalingFactor); }
    }
}
