/*
 * Builds a bordered, focusable tag from an image, a text and a delete icon, and lets keyboard and
 * mouse users remove it or move between tags. Helper listener classes reach its private state
 * through the internal static accessors at the end. Focus changes set isFocused and redraw the
 * delete icon, whose paint listener then draws the focus rectangle. Enter or Delete reach the same
 * Selection listeners as a left click on the icon, and arrow keys move focus among the parent's
 * children.
 */
using com.daltedor.utils.ui;
using org.eclipse.swt;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.ui.widgets
{
	public class TagLabel : Composite
	{
		private Label textLabel;

		private Label imageLabel;

		private Label deleteLabel;

		/// <summary>
		/// Written by the focus listener and read by the delete icon's paint listener, so it must
		/// be set before the icon is redrawn.
		/// </summary>
		private bool isFocused;

		/// <summary>
		/// Sends a synthetic Selection event through the delete label, so listeners added
		/// by addDeleteClickListener run just as for a mouse click.
		/// </summary>
		private void raiseDeleteClick()
		{
			Event @event = new Event();
			@event.type = 13;
			@event.widget = deleteLabel;
			deleteLabel.notifyListeners(SWT.Selection, @event);
		}

		/// <summary>
		/// Treats the parent's first and last children as the ends of a ring: with tags A, B and C,
		/// Right on C focuses A, while Right on B falls through to traverse.
		/// </summary>
		private void moveFocus(int traversal)
		{
			Control[] children = getParent().getChildren();
			Control control = children[0];
			Control control2 = children[children.Length - 1];
			// Tab and Shift+Tab wrap around at the last and first tag.
			if (traversal == SWT.TRAVERSE_TAB_NEXT && this == control2)
			{
				control.setFocus();
			}
			else if (traversal == SWT.TRAVERSE_TAB_PREVIOUS && this == control)
			{
				control2.setFocus();
			}
			else
			{
				// Control.traverse fires a traverse event, and the traverse listener sets doit to
				// true for tab next and previous.
				traverse(traversal);
			}
		}

		public TagLabel(Composite parent)
			: base((Composite)parent, SWT.BORDER)
		{
			isFocused = false;
			// Three columns, and children fill them in creation order, so the image comes first,
			// then the text, then the delete icon.
			GridLayout gridLayout = new GridLayout(3, false);
			gridLayout.marginHeight = 0;
			gridLayout.marginWidth = 0;
			gridLayout.marginRight = 3;
			setLayout(gridLayout);
			imageLabel = new Label(this, SWT.NONE);
			textLabel = new Label(this, SWT.NONE);
			Image image = FabricImages.Cancel.getImage();
			deleteLabel = new Label(this, SWT.SHADOW_IN);
			deleteLabel.setImage(image);
			((Control)deleteLabel).addPaintListener(new TagLabelPaintListener(this));
			// Screen readers hear the tag text followed by the delete hint.
			getAccessible().addAccessibleListener(new TagLabelAccessibleListener(this));
			JUIUtil.setAccessibleRole((Control)this, 41);
			addTraverseListener(new TagLabelTraverseListener(this));
			addFocusListener(new TagLabelFocusListener(this));
			addKeyListener(new TagLabelKeyListener(this));
			JUIUtil.setCssClassName((Widget)this, "ClickableLabel", true);
		}

		public virtual void setText(string @string)
		{
			textLabel.setText(@string);
		}

		public virtual void setLabelToolTip(string text)
		{
			((Control)textLabel).setToolTipText(text);
		}

		public virtual void setRemoveToolTip(string @string)
		{
			((Control)deleteLabel).setToolTipText(@string);
		}

		public virtual void setImage(Image image)
		{
			imageLabel.setImage(image);
		}

		/// <summary>
		/// Registers two paths: the typed Selection listener runs when raiseDeleteClick fires from
		/// the keyboard, and the MouseUp wrapper passes left-button releases on the icon to the
		/// same listener.
		/// </summary>
		public virtual void addDeleteClickListener(SelectionListener listener)
		{
			((Widget)deleteLabel).addListener(SWT.Selection, (Listener)new global::org.eclipse.swt.widgets.TypedListener((global::org.eclipse.swt.@internal.SWTEventListener)listener));
			((Widget)deleteLabel).addListener(SWT.MouseUp, new TagLabelDeleteMouseListener(this, listener));
		}

		/// <summary>
		/// One forwarder is shared by the composite, the image and the text, but not the delete
		/// icon, so clicks on the icon never reach this listener.
		/// </summary>
		public override void addMouseListener(MouseListener listener)
		{
			TagLabelMouseForwarder @object = new TagLabelMouseForwarder(this, listener);
			base.addMouseListener((MouseListener)@object);
			((Control)imageLabel).addMouseListener((MouseListener)@object);
			((Control)textLabel).addMouseListener((MouseListener)@object);
		}

		internal static Label getTextLabel(global::com.daltedor.common.ui.widgets.TagLabel tl)
		{
			return tl.textLabel;
		}

		internal static bool getIsFocused(global::com.daltedor.common.ui.widgets.TagLabel tl)
		{
			return tl.isFocused;
		}

		internal static void setIsFocused(global::com.daltedor.common.ui.widgets.TagLabel tl, bool b)
		{
			tl.isFocused = b;
		}

		internal static Label getDeleteLabel(global::com.daltedor.common.ui.widgets.TagLabel tl)
		{
			return tl.deleteLabel;
		}

		internal static void fireDeleteClick(global::com.daltedor.common.ui.widgets.TagLabel tl)
		{
			tl.raiseDeleteClick();
		}

		internal static void moveFocusOf(global::com.daltedor.common.ui.widgets.TagLabel tl, int i)
		{
			tl.moveFocus(i);
		}
	}
}
