/*
 * A warning panel with an icon column and a bordered box holding the message, a toggle arrow and a
 * hidden slide area. The toggle's selection listener expands or collapses the slide area by three
 * lines of its font, grows or shrinks the whole shell by the same amount and swaps the arrow
 * image. Subclasses can supply another slide area by overriding createSlideArea.
 */
using com.daltedor.common;
using com.daltedor.common.controls;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.controls
{
    public class CollapsibleWarning : TightContainer
    {

        [IKVM.Attributes.LineNumberTable(new byte[]{159, 119, 162, 109, 104})]
        protected internal virtual Control createSlideArea(Composite parent, string collapsedMessage)
        {
            var text = new Text(parent, SWT.V_SCROLL | SWT.WRAP | SWT.READ_ONLY);
            text.setText(collapsedMessage);
            return text;
        }

        [IKVM.Attributes.LineNumberTable(new byte[]
                             {
                                 159, 136, 97, 68, 144, 105, 111, 105, 104, 100, 147, 155, 111, 145, 115, 108, 106, 137, 
                                 111, 113, 137, 108, 108, 106, 137, 116, 153, 109, 108, 105, 106, 137, 247, 93
                             })]
        public CollapsibleWarning(Composite parent, int style, string warnMessage, string collapsedMessage, bool showIcon)
            : base(parent, style, 2, false, 5, 10)
        {
            var flag = showIcon;
            var imageCanvas = new Label(this, SWT.NONE);
            var layoutData = new GridData(SWT.FILL, SWT.TOP, false, false);
            layoutData.verticalIndent = 14;
            imageCanvas.setLayoutData(layoutData);
            if (flag)
            {
                imageCanvas.setImage(FabricImages.icon_16x16_warning.getImage());
            }
            else
            {
                // Without an icon, the width hint reserves the icon's width so the message lines
                // up as it would with the icon.
                layoutData.widthHint = FabricImages.icon_16x16_warning.getImage().getBounds().width;
            }

            var warningArea = new TightContainer(this, SWT.NONE, 1, true, 0, 27);
            warningArea.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            var intrWarnArea = new TightContainer(warningArea, SWT.BORDER, 1, true, 5, 5);
            intrWarnArea.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            intrWarnArea.setVerticalSpacing(5);
            var warnMsgArea = new TightContainer(intrWarnArea, SWT.NONE, 2, false, 0, 0);
            warnMsgArea.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            warnMsgArea.setHorizontalSpacing(5);
            var warnMsg = new Label(warnMsgArea, SWT.WRAP);
            warnMsg.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            warnMsg.setText(warnMessage);

            var showHideBtn = new DisablingSupportedLabel(warnMsgArea, FabricImages.icon_16x16_right_arrow);
            showHideBtn.setLayoutData(new GridData(SWT.RIGHT, SWT.TOP, false, false));

            // The listener edits this same GridData, so a height hint of 0 plus hiding is the
            // collapsed state it starts from.
            var warnMsgArea2 = (this.createSlideArea(intrWarnArea, collapsedMessage));
            var imageData = new GridData(SWT.FILL, SWT.FILL, true, true);
            imageData.heightHint = 0;
            warnMsgArea2.setLayoutData(imageData);
            warnMsgArea2.setVisible(false);
            // The outer parent is passed so the listener can lay out its parent after a toggle.
            showHideBtn.addSelectionListener(new CollapsibleWarningSelectionListener(this, warnMsgArea2, imageData, showHideBtn, parent));

        }

        internal class CollapsibleWarningSelectionListener : SelectionAdapter
        {
            private readonly CollapsibleWarning _owner;
            private readonly Control _slideArea;
            private readonly GridData _slideData;
            private readonly ClickableLabel _toggleButton;
            private readonly Composite _parent;

            internal CollapsibleWarningSelectionListener(CollapsibleWarning owner, Control slideArea, GridData slideData, ClickableLabel toggleButton, Composite parent)
            {
                _owner = owner;
                _slideArea = slideArea;
                _slideData = slideData;
                _toggleButton = toggleButton;
                _parent = parent;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                // A GC is needed only to measure the slide area's font.
                var gc = new GC(_slideArea);
                try
                {
                    gc.setFont(_slideArea.getFont());
                    var metrics = gc.getFontMetrics();
                    // The step is three text lines; with a line height of 15 the step is 45, and a
                    // heightHint equal to 45 means expanded, so the sign flips to collapse.
                    var delta = 3 * metrics.getHeight();
                    var expanded = _slideData.heightHint == delta;
                    delta *= expanded ? -1 : 1;
                    // heightHint moves between 0 and the step; if the font height changes between
                    // toggles the comparison fails and the hint keeps growing.
                    _slideData.heightHint += delta;
                    var shell = _owner.getShell();
                    var bounds = shell.getBounds();
                    // The shell changes by the same amount so the rest of the window keeps its
                    // size.
                    shell.setBounds(bounds.x, bounds.y, bounds.width, bounds.height + delta);
                    _toggleButton.setImage(expanded
                        ? FabricImages.icon_16x16_right_arrow.getImage()
                        : FabricImages.icon_16x16_down_arrow.getImage());
                    // The size is set right away; the layout call below then applies the new
                    // height hint.
                    _slideArea.setSize(bounds.width, expanded ? 0 : delta);
                    _slideArea.setVisible(!expanded);
                    // Lays out two levels up with changed and all set, so every nested composite
                    // recomputes using the new hint.
                    _parent.getParent().layout(true, true);
                }
                finally
                {
                    // The GC holds a native resource, so it is disposed even when a step above
                    // fails.
                    gc.dispose();
                }
            }
        }
    }
}
