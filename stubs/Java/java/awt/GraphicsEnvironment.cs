// Stand-in for java.awt.GraphicsEnvironment (the Java class library, served by IKVM in the product): the installed
// font families, through System.Drawing.
namespace java.awt
{
    public class GraphicsEnvironment : java.lang.Object
    {
        private static readonly GraphicsEnvironment Local = new GraphicsEnvironment();

        public static GraphicsEnvironment getLocalGraphicsEnvironment() => Local;

        public virtual string[] getAvailableFontFamilyNames()
        {
            using (var fonts = new System.Drawing.Text.InstalledFontCollection())
                return System.Array.ConvertAll(fonts.Families, f => f.Name);
        }
    }
}
