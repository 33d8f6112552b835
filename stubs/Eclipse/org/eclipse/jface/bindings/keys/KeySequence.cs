// Stand-in for org.eclipse.jface.bindings.keys.KeySequence (JFace): a sequence of key strokes

namespace org.eclipse.jface.bindings.keys
{
    public sealed class KeySequence : TriggerSequence
    {
        private KeySequence(KeyStroke[] keyStrokes) : base(keyStrokes) { }

        public static KeySequence getInstance(KeyStroke keyStroke) => new KeySequence(new[] { keyStroke });

        /// <summary>Reads space-separated strokes such as "M1+S" or "CTRL+SHIFT+F"; null when one names no key.</summary>
        public static KeySequence getInstance(string @string)
        {
            string[] texts = @string.Split(new[] { ' ' }, global::System.StringSplitOptions.RemoveEmptyEntries);
            var strokes = new KeyStroke[texts.Length];
            for (int i = 0; i < texts.Length; i++)
                if ((strokes[i] = KeyStroke.parse(texts[i])) == null) return null;
            return new KeySequence(strokes);
        }
    }
}
