/*
 * Describes a choice field property whose shown text is a custom value held by this descriptor,
 * its label provider and, once created, its cell editor. setCustomValue pushes a new value out to
 * both of them, and the nested EditorListener copies the editor's text and selection back when the
 * editor applies or changes. getEditor returns null until createPropertyEditorImpl has run.
 */
using com.daltedor.contentlibrary.metadata;
using org.eclipse.jface.viewers;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties
{
  public class SidebarComboBoxPropertyDescriptor : FieldPropertyDescriptor
  {
    private readonly ChoiceFieldDefinition _desc;
    private string _customValue = "";
    /// <summary>
    /// A value of -1 stands for no selection, and only the listener updates it from the editor.
    /// </summary>
    private int _selection = -1;
    private SidebarComboBoxCellEditor _editor;

    public SidebarComboBoxPropertyDescriptor(ChoicePropertyUIItem owner, ChoiceFieldDefinition desc, FieldValue fieldValue)
      : base(owner)
    {
      this._desc = desc;
      // The cast requires a ChoiceValue; when it has a value, the first string of the owner's
      // wrapper value becomes the initial text.
      ChoiceValue choiceValue = (ChoiceValue) fieldValue;
      if (((FieldValue) choiceValue).hasValue())
        this._customValue = owner.getWrapperValue(choiceValue)[0];
      else
        this._customValue = "";
      // Only lookup fields blank out null or zero elements in the label.
      this.setLabelProvider((ILabelProvider) new SidebarComboBoxLabelProvider(this._customValue, this._desc is LookupFieldDefinition));
    }
    
    public virtual SidebarComboBoxCellEditor getEditor()
    {
      return this._editor;
    }
    
    public virtual void setCustomValue(string value)
    {
      this._customValue = value;
      ((SidebarComboBoxLabelProvider) this.getLabelProvider()).setCustomValue(this._customValue);
      // With no editor yet, the new text still reaches it later, because createPropertyEditorImpl
      // seeds the editor from _customValue.
      if (this._editor == null)
        return;
      this._editor.setCustomValue(value);
    }
    
    protected internal override bool getAddValueToAccessible(Control source)
    {
      return false;
    }
    
    protected internal override CellEditor createPropertyEditorImpl(Composite parent)
    {
      this._editor = new SidebarComboBoxCellEditor(parent, this._desc, this._customValue, this._selection, (ChoicePropertyUIItem) this.getOwner());
      ((CellEditor) this._editor).addListener((ICellEditorListener) new SidebarComboBoxPropertyDescriptor.EditorListener(this));
      return (CellEditor) this._editor;
    }
    
    public virtual string getCustomValue()
    {
      return this._customValue;
    }
    
    internal class EditorListener : java.lang.Object, ICellEditorListener
    {
      internal readonly SidebarComboBoxPropertyDescriptor _owner;
      
      internal EditorListener(SidebarComboBoxPropertyDescriptor owner)
      {
        this._owner = owner;
      }
      
      private void editorValueChanged()
      {
        // Unchanged text returns early, so the stored selection and the label stay as they are.
        if (this._owner._customValue.Equals((object) this._owner._editor.getCustomValue()))
          return;
        this._owner._customValue = this._owner._editor.getCustomValue();
        this._owner._selection = this._owner._editor.getSelection();
        ((SidebarComboBoxLabelProvider) this._owner.getLabelProvider()).setCustomValue(this._owner._customValue);
      }
      
      public virtual void applyEditorValue()
      {
        this.editorValueChanged();
      }
      
      public virtual void cancelEditor()
      {
      }
      
      /// <summary>
      /// Both flags are ignored, and every change runs the same sync.
      /// </summary>
      public virtual void editorValueChanged(bool old, bool next)
      {
        this.editorValueChanged();
      }
    }
  }
}
