// Stand-in for org.eclipse.jface.action.LegacyActionTools (JFace): reads accelerator text such as "Ctrl+Shift+S" into SWT key codes
using org.eclipse.swt;

namespace org.eclipse.jface.action
{
    public sealed class LegacyActionTools
    {
        private LegacyActionTools() { }

        /// <summary>The SWT accelerator for the text, or 0 when it names no key.</summary>
        public static int convertAccelerator(string acceleratorText)
        {
            int result = 0;
            string[] parts = acceleratorText.Split('+');
            for (int i = 0; i < parts.Length; i++)
            {
                string p = parts[i].Trim().ToUpperInvariant();
                if (p.Length == 0) return 0;
                if (i < parts.Length - 1)
                {
                    switch (p)
                    {
                        case "CTRL": result |= SWT.CTRL; break;
                        case "SHIFT": result |= SWT.SHIFT; break;
                        case "ALT": result |= SWT.ALT; break;
                        case "COMMAND": result |= SWT.COMMAND; break;
                        default: return 0;
                    }
                    continue;
                }
                if (p.Length == 1) result |= char.ToLowerInvariant(p[0]);
                else if (p.StartsWith("F") && int.TryParse(p.Substring(1), out int f) && f >= 1 && f <= 15) result |= SWT.F1 + f - 1;
                else
                    switch (p)
                    {
                        case "DEL": case "DELETE": result |= SWT.DEL; break;
                        case "ESC": case "ESCAPE": result |= SWT.ESC; break;
                        case "ENTER": case "RETURN": result |= SWT.CR; break;
                        case "INSERT": result |= SWT.INSERT; break;
                        case "HOME": result |= SWT.HOME; break;
                        case "END": result |= SWT.END; break;
                        case "PAGE_UP": case "PAGEUP": result |= SWT.PAGE_UP; break;
                        case "PAGE_DOWN": case "PAGEDOWN": result |= SWT.PAGE_DOWN; break;
                        case "ARROW_UP": result |= SWT.ARROW_UP; break;
                        case "ARROW_DOWN": result |= SWT.ARROW_DOWN; break;
                        case "ARROW_LEFT": result |= SWT.ARROW_LEFT; break;
                        case "ARROW_RIGHT": result |= SWT.ARROW_RIGHT; break;
                        case "SPACE": result |= ' '; break;
                        case "TAB": result |= SWT.TAB; break;
                        case "BACKSPACE": result |= SWT.BS; break;
                        default: return 0;
                    }
            }
            return result;
        }
    }
}
