using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.controls
{
    /// <summary>A text input field: a Text of its own or one another control already holds.</summary>
    public class TextualField : java.lang.Object
    {
        private readonly Text _text;

        public TextualField(Composite parent, int style) : this(new Text(parent, style))
        {
        }

        public TextualField(Text text)
        {
            _text = text;
        }

        public virtual Text getControl() => _text;

        public virtual string getText() => _text.getText();

        public virtual void setText(string text) => _text.setText(text ?? "");

        public virtual bool getEditable() => _text.getEditable();

        public virtual void setEditable(bool editable) => _text.setEditable(editable);

        public virtual void setEnabled(bool enabled) => _text.setEnabled(enabled);

        public virtual bool setFocus() => _text.setFocus();

        public virtual void setBackground(Color color) => _text.setBackground(color);

        public virtual void setLayoutData(object layoutData) => _text.setLayoutData(layoutData);

        public virtual void addModifyListener(ModifyListener listener) => _text.addModifyListener(listener);
    }
}
