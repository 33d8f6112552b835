/*
 * Gives every element of a sidebar combo box the same label: the stored custom value, flattened to
 * one line by JTextUtil.toSingleLine.
 */
using com.daltedor.common;
using java.lang;
using org.eclipse.jface.viewers;

namespace com.daltedor.sharepoint.sidebar.properties
{
  public class SidebarComboBoxLabelProvider : LabelProvider
  {
    private string _cusotmValue;
    private readonly bool _withEmpty;

    public SidebarComboBoxLabelProvider(string value, bool withEmpty)
    {
      this._cusotmValue = JTextUtil.nullToEmpty(value);
      this._withEmpty = withEmpty;
    }
    
    public virtual void setCustomValue(string value)
    {
      this._cusotmValue = value;
    }
    
    public override string getText(object element)
    {
      // When withEmpty is set, a null or Integer 0 element gets an empty label instead; for
      // example, element Integer(0) yields "".
      if (this._withEmpty && (element == null || element is Integer && ((Integer) element).intValue() == 0))
        return "";
      return JTextUtil.toSingleLine(this._cusotmValue);
    }
  }
}
