using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.controls
{
    /// <summary>A text input field: a Text of its own, or a Text or StyledText another control already holds.</summary>
    public class TextualField : java.lang.Object
    {
        private readonly Text _text;
        private readonly StyledText _styledText;

        public TextualField(Composite parent, int style) : this(new Text(parent, style))
        {
        }

        public TextualField(Text text)
        {
            _text = text;
        }

        public TextualField(StyledText text)
        {
            _styledText = text;
        }

        public virtual Control getControl() => _text != null ? _text : (Control)_styledText;

        public virtual string getText() => _text != null ? _text.getText() : _styledText.getText();

        public virtual void setText(string text)
        {
            if (_text != null) _text.setText(text ?? "");
            else _styledText.setText(text ?? "");
        }

        public virtual bool getEditable() => _text != null ? _text.getEditable() : _styledText.getEditable();

        public virtual void setEditable(bool editable)
        {
            if (_text != null) _text.setEditable(editable);
            else _styledText.setEditable(editable);
        }

        public virtual void setEnabled(bool enabled) => getControl().setEnabled(enabled);

        public virtual bool setFocus() => getControl().setFocus();

        public virtual void setBackground(Color color) => getControl().setBackground(color);

        public virtual void setLayoutData(object layoutData) => getControl().setLayoutData(layoutData);

        public virtual void addModifyListener(ModifyListener listener)
        {
            if (_text != null) _text.addModifyListener(listener);
            else _styledText.addModifyListener(listener);
        }
    }
}
