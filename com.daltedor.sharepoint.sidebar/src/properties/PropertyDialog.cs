/*
 * Base for modal dialogs that edit one property. Subclasses supply the editor widgets through
 * renderPanelContents and the edited value through getValue, while this class builds the shell and
 * a titled group around them. createDialogArea picks one of three layouts from flags fixed at
 * construction: the content placed straight into the group, the content inside a
 * ScrolledComposite, or (big mode) a content composite whose own scroll bars move its children by
 * shifting its GridLayout margins. The nested listeners keep page increments, thumbs and margins
 * in step with resizes and scroll bar moves. isValid runs the optional validator and reports a
 * failure in an error box titled with the group name.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.common;
using com.daltedor.utils.validation;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties
{
	[Modifiers(Modifiers.Public | Modifiers.Abstract | Modifiers.Super)]
	public abstract class PropertyDialog : org.eclipse.jface.dialogs.Dialog
	{
		/// <summary>
		/// Shown as the group's title and used as the error box title by isValid; set from the
		/// constructor's propertyName.
		/// </summary>
		internal string groupName;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::System.Boolean _dockedGroup;

		/// <summary>
		/// May be null, in which case isValid accepts every value.
		/// </summary>
		private global::com.daltedor.utils.validation.IValidator _validator;
		/// <summary>
		/// When true the content goes into a scrolling container; the two shorter constructors
		/// without a scrolled argument set this to true.
		/// </summary>
		private global::System.Boolean _scrolled;
		/// <summary>
		/// Read only when _scrolled is true, where it selects margin-shift scrolling instead of a
		/// ScrolledComposite; every shorter constructor sets it to false.
		/// </summary>
		private global::System.Boolean _big;
		private const Int32 INDENT = 4;

		protected internal abstract object getValue();
		/// <summary>
		/// Called exactly once from createDialogArea, with a composite that already has a
		/// one-column GridLayout, so child controls should carry GridData.
		/// </summary>
		protected internal abstract void renderPanelContents(Composite c);

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 129, 65, 73, 106, 104, 104, 105, 104, 104})]
		protected internal PropertyDialog(Shell parent, string propertyName, bool dockedGroup, com.daltedor.utils.validation.IValidator validator, bool scrolled, bool big) : base(parent)
		{
			var gr = dockedGroup ? 1 : 0;
			var sc = scrolled ? 1 : 0;
			var bg = big ? 1 : 0;
			this.groupName = propertyName;
			this._dockedGroup =  (gr != 0 );
			this._validator = validator;
			this._scrolled = (bool)  (sc != 0);
			this._big =  (bg != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 87, 66, 117})]
		private void showError(string title, IValidator val)
		{
			JUIUtil.openErrorMessageBox(title, val.getErrorMessage(), getShell());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 132, 130, 111})]
		protected internal PropertyDialog(Shell parent, string propertyName, IValidator validator) : this(parent, propertyName, false, validator, true, false)
		{
		}

		protected internal PropertyDialog(Shell parent, string propertyName, bool dockedGroup, IValidator validator) : this(parent, propertyName, dockedGroup, validator, true, false)
		{
		}

		protected internal PropertyDialog(Shell parent, string propertyName, bool dockedGroup, IValidator validator, bool scrolled) : this(parent, propertyName, dockedGroup, validator, scrolled, false)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 127, 162, 104, 108, 113, 159, 2, 130})]
		protected internal override void configureShell(Shell shell)
		{
			try
			{
				base.configureShell(shell);
				((Decorations)shell).setText(PropertyMessages.EditProperty);
				((Decorations)shell).setImage(FabricImages.PropertyIcon.getImage());
				// This minimum size is in raw pixels, unlike the JUIUtil.scale values used in
				// createDialogArea.
				shell.setMinimumSize(300, 100);
			}
			catch (global::System.Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 124, 130, 103, 109, 105, 106})]
		protected internal override void setShellStyle(int style)
		{
			var size = 67312 + 384;

			// The extra style bit is added only when the application configuration asks for
			// property dialogs on top; the setting is read each time the style is set.
			if (ApplicationConfiguration.getApplicationConfiguration().getPropertyDialogOnTop())
			{
				size |= 0x4000;
			}
			
			base.setShellStyle(size);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 122, 130, 110 })]
		protected internal virtual void setNoCloseShellStyle(int style)
		{
			var size = 67632;

			base.setShellStyle(size);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 121, 162, 105, 108, 108, 105, 109, 109, 104, 109, 137, 106, 109, 105, 105, 105, 105, 137, 106, 111, 110, 140, 108, 122, 145, 115, 108, 109, 105, 105, 105, 105, 137, 106, 143, 105, 108, 155, 120, 152, 106, 111, 108, 105, 105, 111, 143, 114, 111, 106, 249, 71, 106, 244, 72, 244, 71, 248, 88, 127, 6, 111, 126, 169})]
		protected internal override Control createDialogArea(Composite parent)
		{
			var composite = new Composite(parent, SWT.NONE);
			// These caps bound the group's size hints in the scrolled case: content taller than
			// scale(500) or wider than scale(650) is reached by scrolling instead of making the
			// dialog larger.
			var txPreferredWidth = JUIUtil.scale(500);
			var txMaxWidth = JUIUtil.scale(650);
			composite.setLayout((Layout)new GridLayout(1, false)
			{
				marginLeft = JUIUtil.scale(5),
				marginRight = JUIUtil.scale(5)
			});
			((Control)composite).setLayoutData((global::System.Object)new GridData(GridData.FILL_BOTH));
			var group = new Group(composite, SWT.SHADOW_IN);
			var gridData = new GridData(GridData.FILL_BOTH);
			if (_dockedGroup)
			{
				gridData.horizontalAlignment = SWT.FILL;
				gridData.grabExcessHorizontalSpace = true;
				gridData.verticalAlignment = SWT.FILL;
				gridData.grabExcessVerticalSpace = true;
			}
			((Control)group).setLayoutData((global::System.Object)gridData);
			((Composite)group).setLayout((Layout)new GridLayout(1, false));
			group.setText(groupName);
			// Measured before renderPanelContents adds anything, so in the unscrolled branch it
			// covers only the empty group with its title.
			global::org.eclipse.swt.graphics.Point size = ((Control)group).computeSize(SWT.DEFAULT, SWT.DEFAULT);
			if (_scrolled)
			{
				// scrollArea is null in big mode, so each later use of it sits behind a !_big
				// check.
				var scrollArea = !_big ? new ScrolledComposite((Composite)group, SWT.H_SCROLL | SWT.V_SCROLL) : null;
				var parenBase = !_big ? (Composite)scrollArea : (Composite)group;
				var groupLayoutFlags = !this._big ? 4 : 4 | 768;
				var composite2 = new Composite(parenBase, groupLayoutFlags);
				var gridData2 = new GridData(GridData.FILL_BOTH);
				if (_dockedGroup)
				{
					gridData2.horizontalAlignment = SWT.FILL;
					gridData2.grabExcessHorizontalSpace = true;
					gridData2.verticalAlignment = SWT.FILL;
					gridData2.grabExcessVerticalSpace = true;
				}
				((Control)composite2).setLayoutData((global::System.Object)gridData2);
				((Composite)composite2).setLayout((Layout)new GridLayout(1, false));
				renderPanelContents((Composite)composite2);
				global::org.eclipse.swt.graphics.Point size2 = ((Control)composite2).computeSize(SWT.DEFAULT, SWT.DEFAULT);
				// In big mode the content composite is created with scroll styles and its own bar
				// is used; otherwise the ScrolledComposite's bar is used.
				var vbar = !this._big ? ((Scrollable)scrollArea).getVerticalBar() : ((Scrollable)composite2).getVerticalBar();
				// Example at scale 1: content measuring 300x200 gives a height hint of 220 and a
				// width hint of 320; content measuring 900x1000 is capped to 500 high and 650
				// wide.
				gridData.heightHint = Math.Min(size2.y + 20, txPreferredWidth);
				gridData.widthHint = Math.Min(size2.x + 20, txMaxWidth);
				vbar.setIncrement(20);
				// This first page step equals the height hint; the resize listeners replace it
				// once the real client area is known.
				vbar.setPageIncrement(gridData.heightHint);
				if (!this._big)
				{
					scrollArea.setExpandHorizontal(true);
					scrollArea.setExpandVertical(true);
					// Setting the minimum to the content's preferred size makes the
					// ScrolledComposite show scroll bars, rather than squeezing the content,
					// whenever the visible area is smaller.
					scrollArea.setMinWidth((global::System.Int32)size2.x);
					scrollArea.setMinHeight((global::System.Int32)size2.y);
					((Control)scrollArea).setLayoutData((global::System.Object)new GridData(GridData.FILL_BOTH));
					scrollArea.setLayout((Layout)new GridLayout(1, false));
					scrollArea.setContent((Control)composite2);
					((Widget)scrollArea).addListener(SWT.Resize, (Listener)new PropertyDialog.ScrollAreaResizeListener(this, scrollArea, vbar));
				}
				else
				{
					// Big mode does not move the content control itself; each bar's selection is
					// turned into a negative GridLayout margin, and ContentResizeListener resets
					// bars and margins after every resize.
					var hbar = ((Scrollable)composite2).getHorizontalBar();
					((Widget)hbar).addListener(SWT.Selection, (Listener)new PropertyDialog.HorizontalScrollListener(this, hbar, (Composite)composite2));
					((Widget)vbar).addListener(SWT.Selection, (Listener)new PropertyDialog.VerticalScrollListener(this, vbar, (Composite)composite2));
					((Widget)composite2).addListener(SWT.Resize, (Listener)new PropertyDialog.ContentResizeListener(this, (Composite)composite2, vbar, hbar));
				}
			}
			else
			{
				((Control)group).setSize(Math.Max(size.x, JUIUtil.scale(280)), size.y);
				// Example at scale 1: an empty group measuring 120x40 gets a size and minimum of
				// 280x40, since the width is raised to at least scale(280).
				gridData.minimumHeight = (global::System.Int32)size.y;
				gridData.minimumWidth = (global::System.Int32)Math.Max(size.x, JUIUtil.scale(280));
				renderPanelContents((Composite)group);
			}
			return (Control)composite;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 90, 162, 121, 131, 115})]
		protected internal virtual global::System.Boolean isValid(object value)
		{
			// The validator gets null for its two extra arguments; on rejection its own error
			// message is shown before false is returned, so callers need not report the failure
			// again.
			if (_validator == null || _validator.isValid(value, null, null))
			{
				return true;
			}
			showError(groupName, _validator);
			return false;
		}

		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal string _groupName
		{
			[HideFromJava]
			get
			{
				return groupName;
			}

			[HideFromJava]
			private set
			{
				groupName = value;
			}
		}

		[SpecialName]
		[EnclosingMethod(null, "createDialogArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;")]
		internal class ScrollAreaResizeListener : java.lang.Object, Listener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal global::com.daltedor.sharepoint.sidebar.properties.PropertyDialog dialog;
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private ScrolledComposite scrollArea;
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private ScrollBar verticalBar;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]{159, 142, 98, 246, 160, 143})]
			internal ScrollAreaResizeListener(PropertyDialog pd, ScrolledComposite sc, ScrollBar sb)
			{
				this.dialog = pd;
				this.scrollArea = sc;
				this.verticalBar = sb;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]{159, 106, 130, 109, 116})]
			public virtual void handleEvent(Event e)
			{
				var size = ((Scrollable)this.scrollArea).getClientArea();
				// Keeps the page step equal to one full visible height after each resize of the
				// ScrolledComposite.
				this.verticalBar.setPageIncrement(size.height);
			}
		}

		[EnclosingMethod(null, "createDialogArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;")]
		[SpecialName]
		internal class HorizontalScrollListener : java.lang.Object, Listener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal global::com.daltedor.sharepoint.sidebar.properties.PropertyDialog dialog;
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private ScrollBar horizontalBar;
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private Composite content;

			[LineNumberTable(new byte[]{159, 142, 98, 246, 160, 151})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal HorizontalScrollListener(PropertyDialog pd, ScrollBar sb, Composite c)
			{
				this.dialog = pd;
				this.horizontalBar = sb;
				this.content = c;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]{159, 104, 130, 109, 114, 107, 143})]
			public virtual void handleEvent(Event e)
			{
				global::System.Int32 selection = this.horizontalBar.getSelection();
				GridLayout gridLayout = (GridLayout)(object)this.content.getLayout();
				// Example: selection 0 gives margin 4, the resting margin; selection 120 gives
				// -116, placing the children 120 pixels left of their resting place, which looks
				// like scrolling right. layout(false) reapplies positions while reusing cached
				// child sizes.
				gridLayout.marginWidth = -selection + 4;
				this.content.layout(false);
			}
		}

		[EnclosingMethod(null, "createDialogArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;")]
		[SpecialName]
		internal class VerticalScrollListener : java.lang.Object, Listener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal global::com.daltedor.sharepoint.sidebar.properties.PropertyDialog dialog;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private ScrollBar verticalBar;
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private Composite content;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]{159, 142, 98, 246, 160, 159})]
			internal VerticalScrollListener(PropertyDialog pd, ScrollBar sb, Composite c)
			{
				this.dialog = pd;
				this.verticalBar = sb;
				this.content = c;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]{159, 102, 130, 109, 114, 107, 111})]
			public virtual void handleEvent(Event e)
			{
				global::System.Int32 selection = this.verticalBar.getSelection();
				GridLayout gridLayout = (GridLayout)(object)this.content.getLayout();
				// Same margin shift as the horizontal listener, applied to the top margin.
				gridLayout.marginHeight = -selection + 4;
				this.content.layout(false);
			}
		}

		[EnclosingMethod(null, "createDialogArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;")]
		[SpecialName]
		internal class ContentResizeListener : java.lang.Object, Listener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal global::com.daltedor.sharepoint.sidebar.properties.PropertyDialog dialog;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private Composite content;
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private ScrollBar verticalBar;
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private ScrollBar horizontalBar;

			[LineNumberTable(new byte[]{159, 142, 98, 254, 160, 166})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ContentResizeListener(PropertyDialog pd, Composite c, ScrollBar sb1, ScrollBar sb2)
			{
				this.dialog = pd;
				this.content = c;
				this.verticalBar = sb1;
				this.horizontalBar = sb2;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]{159, 100, 98, 109, 126, 126, 111, 114, 125, 114, 114, 125, 181, 109, 109, 114, 104, 104, 111})]
			public virtual void handleEvent(Event e)
			{
				var size = ((Scrollable)this.content).getClientArea();
				// The bars' thickness is added back so these sizes cover the whole control before
				// they are compared with the content's preferred size.
				size.width += this.verticalBar.getSize().x;
				size.height += this.horizontalBar.getSize().y;
				global::org.eclipse.swt.graphics.Point size2 = ((Control)this.content).computeSize(SWT.DEFAULT, SWT.DEFAULT);
				this.horizontalBar.setMaximum(size2.x);
				// Example: a 400x300 client area with 17-pixel bars gives 417x317; a preferred
				// size of 600x250 then yields horizontal maximum 600, thumb 417, page 417, and
				// vertical maximum 250, thumb 250, page 305.
				this.horizontalBar.setThumb(Math.Min(size.width, size2.x));
				this.horizontalBar.setPageIncrement(size.width);
				this.verticalBar.setMaximum(size2.y);
				this.verticalBar.setThumb(Math.Min(size.height, size2.y));
				this.verticalBar.setPageIncrement(size.height - 12);
				// Selections and margins go back to the start together so bar positions and margin
				// offsets agree after the resize.
				this.horizontalBar.setSelection(0);
				this.verticalBar.setSelection(0);
				var layout = (GridLayout)(object)this.content.getLayout();
				layout.marginWidth = 4;
				layout.marginHeight = 4;
				this.content.layout(false);
			}
		}
	}
}
