/*
 * Builds a text-entry field inside a shaped label: the base label gets the arc and margins and a
 * polygon, and a styled text control from the social provider sits inside it. The text control can
 * start hidden. In that case a mouse press on the label reveals it, focuses it and sends a
 * synthetic key release, so the caller's key listener reacts as if a key had been typed. While the
 * text is hidden, hovering shows a hand cursor, and getText reads the control's content back.
 */
using System;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.toolkit;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
    public class ComicsText : ComicsLabel
    {
        [LineNumberTable(new byte[]
        {
            159, 134, 65, 68, 142, 147, 107, 105, 136, 119,
            111, 115, 113, 141, 132, 109, 175, 173, 239, 82,
            237, 73, 112
        })]
        public ComicsText(Composite parent, int style, int arc, int heightHint, int[] polygonData,
            org.eclipse.swt.events.KeyListener listener, bool bTextVisible)
            : base(parent, style, arc, MARGIN, MARGIN)
        {
            // A true bTextVisible shows and focuses the text at once, while false leaves it hidden
            // until the label is clicked.
            int bCursoredShown = bTextVisible ? 1 : 0;
            var gridData = new GridData(GridData.FILL, GridData.FILL, true, true);
            // polygonData needs at least three entries, and the third is also subtracted from the
            // text height below.
            setPolygonData(polygonData[0], polygonData[1], polygonData[2]);
            gridData.heightHint = heightHint;
            setLayoutData(gridData);
            _textControl = SocialProvider.instance().getMicroBloggerStyledText(this, 2626);
            gridData = new GridData(GridData.FILL, org.eclipse.swt.SWT.TOP, true, false);
            // The text height leaves room for the polygon, both margins and 4 more pixels; for
            // example, heightHint 100 with polygonData[2] 20 gives 100 - 20 - 10 - 4 = 66.
            gridData.heightHint = heightHint - polygonData[2] - 2 * MARGIN - 4;
            gridData.widthHint = JUIUtil.scale(250);
            _textControl.setLayoutData(gridData);
            if (bCursoredShown == 1)
            {
                _textControl.setVisible(true);
                _textControl.forceFocus();
            }
            else
            {
                _textControl.setVisible(false);
            }
            // The mouse listeners sit on the label itself, while the key listener goes on the text
            // control, so the same listener receives both real key events and the synthetic
            // release.
            addMouseListener(new TextActivationListener(this, listener));
            addMouseTrackListener(new CursorTrackListener(this));
            _textControl.addKeyListener(listener);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void ClassInit()
        {
        }

        [LineNumberTable(new byte[] { 159, 121, 162, 109, 106, 150 })]
        public virtual string getText()
        {
            // Empty text is returned directly because the end offset len - 1 would be -1;
            // otherwise the range from offset 0 to len - 1 is read with StyledText's inclusive
            // end.
            string str = _textControl.getText();
            if (java.lang.String.instancehelper_length(str) > 0)
            {
                str = _textControl.getText(0, java.lang.String.instancehelper_length(str) - 1);
            }
            return str;
        }

        [HideFromJava]
        static ComicsText() => ComicsLabel.ClassInit();

        internal class TextActivationListener : MouseAdapter
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal ComicsText _owner;
            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private KeyListener _keyListener;
            [LineNumberTable(new byte[] { 159, 142, 98, 239, 118 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal TextActivationListener(ComicsText ct, KeyListener kl)
            {
                _owner = ct;
                _keyListener = kl;
            }

            [LineNumberTable(new byte[]
            {
                159, 128, 162, 147, 145, 114, 146, 103, 114, 148
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void mouseDown(MouseEvent me)
            {
                // Only the first press while the text is hidden does anything; later presses leave
                // the visible control alone.
                if (!_owner._textControl.isVisible())
                {
                    // This resets the hand cursor that mouseEnter set while the text was hidden.
                    _owner.setCursor(Constants.ARROW_CURSOR);
                    _owner._textControl.setVisible(true);
                    _owner._textControl.forceFocus();
                    var e = new org.eclipse.swt.widgets.Event();
                    // The event names the text control as its widget, so the listener sees the
                    // same source as it does for real keystrokes.
                    e.widget = _owner._textControl;
                    _keyListener.keyReleased(new org.eclipse.swt.events.KeyEvent(e));
                }
            }
        }

        internal class CursorTrackListener : MouseTrackAdapter
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal ComicsText _owner;
            [LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 72 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal CursorTrackListener(ComicsText ct)
            {
                _owner = ct;
            }

            [LineNumberTable(new byte[] { 159, 123, 98, 115, 115 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void mouseEnter(MouseEvent e)
            {
                // The hand cursor is set only while the text is hidden, and only mouseDown
                // switches it back to the arrow.
                if (!_owner._textControl.isVisible())
                {
                    _owner.setCursor(Constants.HAND_CURSOR);
                }
            }
        }

        private StyledText _textControl;

        /// <summary>
        /// The same margin is passed to the base label on both sides and subtracted twice from the
        /// text height.
        /// </summary>
        private const int MARGIN = 5;
    }
}
