// Helper of the SWT stand-in (no SWT counterpart): per-column text, image, colours and font of a TableItem/TreeItem.
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    internal sealed class Cells
    {
        private string[] texts = new string[1];
        private Image[] images = new Image[1];
        private Color[] backgrounds = new Color[1], foregrounds = new Color[1];
        private Font[] fonts = new Font[1];

        private static T[] grow<T>(T[] a, int index)
        {
            if (index < a.Length) return a;
            System.Array.Resize(ref a, index + 1);
            return a;
        }

        internal string getText(int i) => i >= 0 && i < texts.Length ? texts[i] ?? "" : "";
        internal void setText(int i, string s) { if (i >= 0) { texts = grow(texts, i); texts[i] = s; } }
        internal Image getImage(int i) => i >= 0 && i < images.Length ? images[i] : null;
        internal void setImage(int i, Image img) { if (i >= 0) { images = grow(images, i); images[i] = img; } }
        internal Color getForeground(int i) => i >= 0 && i < foregrounds.Length ? foregrounds[i] : null;
        internal Font getFont(int i) => i >= 0 && i < fonts.Length ? fonts[i] : null;
        internal void setFont(int i, Font f) { if (i >= 0) { fonts = grow(fonts, i); fonts[i] = f; } }

        /// <summary>Keeps the cells in step when a column is inserted or removed.</summary>
        internal void insertColumn(int index)
        {
            texts = insert(texts, index); images = insert(images, index); backgrounds = insert(backgrounds, index);
            foregrounds = insert(foregrounds, index); fonts = insert(fonts, index);
        }

        internal void removeColumn(int index)
        {
            texts = remove(texts, index); images = remove(images, index); backgrounds = remove(backgrounds, index);
            foregrounds = remove(foregrounds, index); fonts = remove(fonts, index);
        }

        private static T[] insert<T>(T[] a, int index)
        {
            if (index >= a.Length) return a;
            var r = new T[a.Length + 1];
            System.Array.Copy(a, 0, r, 0, index);
            System.Array.Copy(a, index, r, index + 1, a.Length - index);
            return r;
        }

        private static T[] remove<T>(T[] a, int index)
        {
            if (index >= a.Length || a.Length == 1) return index == 0 && a.Length == 1 ? new T[1] : a;
            var r = new T[a.Length - 1];
            System.Array.Copy(a, 0, r, 0, index);
            System.Array.Copy(a, index + 1, r, index, a.Length - index - 1);
            return r;
        }
    }
}
