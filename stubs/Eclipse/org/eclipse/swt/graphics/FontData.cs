// Stand-in for org.eclipse.swt.graphics.FontData (font description: name, height, style, Win32 LOGFONT).
using org.eclipse.swt.@internal.win32;

namespace org.eclipse.swt.graphics
{
    public sealed class FontData : java.lang.Object
    {
        public LOGFONT data = new LOGFONT();
        public float height;

        public FontData(string name, int height, int style)
        {
            setName(name);
            setHeight(height);
            setStyle(style);
        }

        /// <summary>Parses the text toString makes: "1|name|height|style|...".</summary>
        public FontData(string @string)
        {
            if (@string == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            var parts = @string.Split('|');
            if (parts.Length < 4) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            setName(parts[1]);
            float h;
            if (!float.TryParse(parts[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out h))
                SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            height = h;
            int style;
            if (!int.TryParse(parts[3], out style)) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            setStyle(style);
        }

        public int getHeight() => (int)(0.5f + height);
        public void setHeight(int height)
        {
            if (height < 0) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.height = height;
        }

        public string getName()
        {
            int n = 0;
            while (n < data.lfFaceName.Length && data.lfFaceName[n] != 0) n++;
            return new string(data.lfFaceName, 0, n);
        }

        public void setName(string name)
        {
            if (name == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            data.lfFaceName = new char[32];
            for (int i = 0; i < name.Length && i < 31; i++) data.lfFaceName[i] = name[i];
        }

        public int getStyle() => (data.lfWeight == 700 ? SWT.BOLD : 0) | (data.lfItalic != 0 ? SWT.ITALIC : 0);

        public void setStyle(int style)
        {
            data.lfWeight = (style & SWT.BOLD) == SWT.BOLD ? 700 : 0;
            data.lfItalic = (byte)((style & SWT.ITALIC) == SWT.ITALIC ? 1 : 0);
        }

        public override bool equals(object o) =>
            o == this || (o is FontData f && f.getName() == getName() && f.height == height && f.getStyle() == getStyle()
                          && f.data.lfUnderline == data.lfUnderline && f.data.lfStrikeOut == data.lfStrikeOut);
        public override int hashCode() => getName().GetHashCode() ^ getHeight() ^ getStyle();

        public override string toString() =>
            "1|" + getName() + "|" + height.ToString(System.Globalization.CultureInfo.InvariantCulture) + "|" + getStyle() + "|WINDOWS|1|" +
            data.lfHeight + "|0|0|0|" + data.lfWeight + "|" + data.lfItalic + "|" + data.lfUnderline + "|" + data.lfStrikeOut + "|0|0|0|0|0|" + getName();
    }
}
