// Stand-in for org.eclipse.swt.internal.win32.LOGFONT (Win32 font description kept by FontData).
namespace org.eclipse.swt.@internal.win32
{
    public class LOGFONT : java.lang.Object
    {
        public int lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
        public byte lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
        public char[] lfFaceName = new char[32];
        public static readonly int @sizeof = 92;
    }
}
