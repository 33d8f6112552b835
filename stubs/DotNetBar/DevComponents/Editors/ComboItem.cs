// Stand-in for DevComponents.Editors.ComboItem (DevComponents DotNetBar for Windows Forms).
namespace DevComponents.Editors
{
    /// <summary>
    /// A combo box entry: the shown text and a value kept in Tag.
    /// </summary>
    public class ComboItem
    {
        public string Text { get; set; }
        public object Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
