// Stand-in for org.eclipse.jface.bindings.keys.KeyStroke (JFace): a key with its modifier keys
using org.eclipse.swt;

namespace org.eclipse.jface.bindings.keys
{
    public sealed class KeyStroke : java.lang.Object
    {
        private readonly int modifierKeys;
        private readonly int naturalKey;

        private KeyStroke(int modifierKeys, int naturalKey)
        {
            this.modifierKeys = modifierKeys;
            this.naturalKey = naturalKey;
        }

        public static KeyStroke getInstance(int modifierKeys, int naturalKey) => new KeyStroke(modifierKeys, naturalKey);

        /// <summary>Reads "M1+M2+X" / "CTRL+SHIFT+X" (M1 = Ctrl, M2 = Shift, M3 = Alt); null when it names no key.</summary>
        internal static KeyStroke parse(string text)
        {
            string[] parts = text.Split('+');
            int modifiers = 0;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                switch (parts[i].Trim().ToUpperInvariant())
                {
                    case "M1": case "CTRL": modifiers |= SWT.CTRL; break;
                    case "M2": case "SHIFT": modifiers |= SWT.SHIFT; break;
                    case "M3": case "ALT": modifiers |= SWT.ALT; break;
                    default: return null;
                }
            }
            int key = org.eclipse.jface.action.LegacyActionTools.convertAccelerator(parts[parts.Length - 1]);
            return key == 0 ? null : new KeyStroke(modifiers, key & ~SWT.MODIFIER_MASK);
        }

        public override bool equals(object o) => o is KeyStroke k && k.modifierKeys == modifierKeys && k.naturalKey == naturalKey;

        public override int hashCode() => modifierKeys * 31 + naturalKey;
    }
}
