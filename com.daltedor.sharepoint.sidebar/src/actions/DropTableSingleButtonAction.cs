/*
 * Builds and drives a table-backed drop-down for a single-button action. createDropdown disposes
 * any previous drop-down, opens a new DropdownTableExt shell and adds one or two columns depending
 * on the menu style. It then sizes the text column, lets the base class fill the table through
 * initMenu and selects the first row. Rows are added through createMenuItem and addMenuSeparator,
 * which both dereference _dropdown, so they only work between createDropdown and disposeInternal.
 * TableItemExt maps the generic item operations onto columns: under check or radio styles column 0
 * carries the check image and the text sits in column 1, otherwise everything sits in column 0.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.eclipse.swt;
using org.eclipse.swt.@internal;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.actions
{
  /// <summary>
  /// Table-based drop-down for a single button: each choice is a table row, with an optional
  /// check-mark column ahead of the text column when the menu style is SWT.CHECK or SWT.RADIO.
  /// </summary>
  public class DropTableSingleButtonAction : DropMenuSingleButtonActionBase
  {
    /// <summary>
    /// Current drop-down; null before the first createDropdown and again after disposeInternal.
    /// </summary>
    private DropTableSingleButtonAction.DropdownTableExt _dropdown;
    /// <summary>
    /// Row count handed to each new drop-down; zero or negative values leave the drop-down's own
    /// default in place.
    /// </summary>
    private int _visibleItemsCount;
    /// <summary>
    /// When true, createDropdown widens the text column to the parent's width.
    /// </summary>
    private bool _useParentWidth;
    /// <summary>
    /// Defaults the menu style to SWT.CHECK, so items get a check column ahead of the text.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 133, 162, 109})]
    public DropTableSingleButtonAction(int actionStyle, DropMenuSingleButtonActionBase.IActionsProvider actionsProvider)
      : this(actionStyle, SWT.CHECK, actionsProvider)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 131, 66, 108})]
    public DropTableSingleButtonAction(
      int actionStyle,
      int menuStyle,
      DropMenuSingleButtonActionBase.IActionsProvider actionsProvider)
      : base(actionStyle, menuStyle, actionsProvider)
    {
    }

    /// <summary>
    /// Chains with action style 1 and, through the two-argument constructor, menu style SWT.CHECK.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 134, 130, 107})]
    public DropTableSingleButtonAction(
      DropMenuSingleButtonActionBase.IActionsProvider actionsProvider)
      : this(1, actionsProvider)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 130, 98, 140, 127, 10, 106, 114, 109, 105, 117, 120, 105, 127, 3, 109, 104})]
    protected internal override DropMenuSingleButtonActionBase.ExtendedWidget createDropdown(Control parent)
    {
      JUIUtil.safeDispose((Widget) this._dropdown);
      // Any earlier drop-down is disposed first so that repeated creation never leaves an orphaned
      // shell. Of the parent's style only the orientation bits are carried over, together with
      // ON_TOP.
      this._dropdown = new DropTableSingleButtonAction.DropdownTableExt(parent.getShell(), SWT.ON_TOP | parent.getStyle() & (SWT.LEFT_TO_RIGHT | SWT.RIGHT_TO_LEFT));
      if (this._visibleItemsCount > 0)
        this._dropdown.setVisibleItemsCount(this._visibleItemsCount);
      // The first column is always created; under check or radio styles it becomes the image
      // column.
      Table table = this._dropdown.getTable();
      TableColumn tableColumn = new TableColumn(table, SWT.NONE);
      // Check and radio styles need a second column: column 0 holds the check image and column 1 the
      // text. TableItemExt.getDefaultIndex relies on this same layout.
      if (this.cns == SWT.CHECK || this.cns == SWT.RADIO)
      {
        tableColumn = new TableColumn(this._dropdown.getTable(), SWT.NONE);
      }
      // tableColumn now refers to the text column: the second column under check or radio,
      // otherwise the only one. A parent that is not a Composite is measured through its own
      // parent; a 120-pixel-wide Composite, for example, yields a 120-pixel text column.
      if (this._useParentWidth)
        tableColumn.setWidth((parent is Composite ? parent : parent.getParent()).getSize().x);
      // Columns are set up before initMenu so that items created from then on can write to column
      // 1.
      this.initMenu((DropMenuSingleButtonActionBase.ExtendedWidget) this._dropdown);
      // Highlights the first row; with no rows the out-of-range index is ignored by SWT.
      table.setSelection(0);
      return (DropMenuSingleButtonActionBase.ExtendedWidget) this._dropdown;
    }

    [LineNumberTable(67)]
    public virtual bool isUseParentWidth()
    {
      return this._useParentWidth;
    }

    /// <summary>
    /// Read only in createDropdown, so it affects the next drop-down, not one already open.
    /// </summary>
    [LineNumberTable(new byte[] {159, 124, 65, 67, 104})]
    public virtual void setUseParentWidth(bool useParentWidth)
    {
      this._useParentWidth = useParentWidth;
    }

    /// <summary>
    /// Like setUseParentWidth, this applies only when the next drop-down is created.
    /// </summary>
    [LineNumberTable(new byte[] {159, 123, 98, 104})]
    public virtual void setVisibleItemsCount(int count)
    {
      this._visibleItemsCount = count;
    }

    [LineNumberTable(new byte[] {159, 122, 130, 110})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override void addMenuSeparator()
    {
      // Requires a prior createDropdown, since _dropdown is dereferenced directly.
      this._dropdown.addSeparator();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(87)]
    protected internal override DropMenuSingleButtonActionBase.ExtendedItem createMenuItem(
      int itemStyle)
    {
      // itemStyle fills the item's menu-style slot, which decides its column layout, while the SWT
      // item style is always 0.
      return new DropTableSingleButtonAction.TableItemExt(this._dropdown.getTable(), itemStyle, 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 119, 66, 110, 113, 104})]
    protected internal override void disposeInternal()
    {
      // Disposes the shell hosting the drop-down rather than the drop-down alone, and only while
      // the drop-down is still alive.
      if (JUIUtil.notDisposed((Widget) this._dropdown))
        JUIUtil.safeDispose((Widget) this._dropdown.getShell());
      // Cleared even when the widget was already disposed, so a later createDropdown starts fresh.
      this._dropdown = (DropTableSingleButtonAction.DropdownTableExt) null;
    }

    /// <summary>
    /// Adapts DropdownTable to the base class's ExtendedWidget contract: default-item marking does
    /// nothing, while location and visibility are forwarded to the drop-down itself.
    /// </summary>
    [Implements(new string[] {"com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase$ExtendedWidget"})]
    [InnerClass(null, Modifiers.Private | Modifiers.Static)]
    internal class DropdownTableExt : DropdownTable, DropMenuSingleButtonActionBase.ExtendedWidget
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(100)]
      public DropdownTableExt(Shell shell, int style)
        : base(shell, style)
      {
      }

      [LineNumberTable(101)]
      public virtual Widget getAsWidget()
      {
        return (Widget) this;
      }

      [LineNumberTable(102)]
      public virtual void setDefaultItem(DropMenuSingleButtonActionBase.ExtendedItem item)
      {
      }

      void DropMenuSingleButtonActionBase.ExtendedWidget.setLocation(Point location)
      {
        this.setLocation(location);
      }

      bool DropMenuSingleButtonActionBase.ExtendedWidget.getVisible()
      {
        return this.getVisible();
      }

      void DropMenuSingleButtonActionBase.ExtendedWidget.setVisible(bool value)
      {
        this.setVisible(value);
      }
    }

    /// <summary>
    /// Table row acting as a menu item; _menuStyle fixes whether column 0 is a check column, and
    /// the text and image accessors are redirected to the column picked by getDefaultIndex.
    /// </summary>
    [Implements(new string[] {"com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase$ExtendedItem"})]
    [InnerClass(null, Modifiers.Private | Modifiers.Static)]
    internal class TableItemExt : TableItem, DropMenuSingleButtonActionBase.ExtendedItem
    {
      [Modifiers(Modifiers.Private | Modifiers.Final)]
      private int _menuStyle;

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(115)]
      public TableItemExt(Table table, int menuStyle, int style)
        : base(table, style)
      {
        this._menuStyle = menuStyle;
      }

      [LineNumberTable(125)]
      private bool isSelectable()
      {
        // Only check and radio styles can be checked, which matches the columns created in
        // createDropdown.
        if (this._menuStyle != SWT.CHECK && this._menuStyle != SWT.RADIO)
          return false;
        return true;
      }

      [LineNumberTable(126)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      private int getDefaultIndex()
      {
        // Index of the text column: 1 under check or radio, where column 0 holds the check image,
        // otherwise 0.
        return !this.isSelectable() ? 0 : 1;
      }

      // The empty override lets TableItem be subclassed, which SWT's default check would reject
      // outside its own package.
      [LineNumberTable(117)]
      protected internal override void checkSubclass()
      {
      }

      [LineNumberTable(118)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      public virtual bool isEnabled()
      {
        // The enabled state is kept by DropdownTable for the row rather than by the item itself.
        return DropdownTable.isDropItemEnabled((TableItem) this);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(new byte[] {159, 112, 97, 67, 104, 116})]
      public virtual void setEnabled(bool value)
      {
        DropdownTable.setDropItemEnabled((TableItem) this, value);
        TableItem tableItem = (TableItem) this;
        // Disabled rows are drawn in the gray text color; null restores the table's default
        // foreground.
        Color color = !value ? (Color) JUIUtil.getGrayTextColor() : (Color) null;
        tableItem.setForeground(color);
      }

      [LineNumberTable(124)]
      public virtual Item getAsItem()
      {
        return (Item) this;
      }

      [LineNumberTable(127)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      public virtual bool getSelection()
      {
        // The checked state is read back from column 0: any image there counts as checked, and
        // non-check styles always report false.
        if (this.isSelectable() && (Image) null != this.getImage(0))
          return true;
        return false;
      }

      [LineNumberTable(new byte[] {159, 110, 97, 67})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      public virtual void setSelection(bool value)
      {
        if (!this.isSelectable())
          return;
        // Non-check styles ignore the call. Checking puts ACTION_CHECK into column 0 and
        // unchecking clears it, which is exactly what getSelection reads.
        this.setImage(0, !value ? (Image) null : FabricImages.ACTION_CHECK.getImage());
      }

      [LineNumberTable(132)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void setText(string text)
      {
        // The text is padded with one space on each side, passed through mnemonic stripping and
        // written to the text column; under SWT.CHECK, for example, "Open" becomes " Open " in
        // column 1, leaving column 0 to the check mark.
        base.setText(this.getDefaultIndex(), JTextUtil.stripMnemonics(" " + text + " "));
      }

      [LineNumberTable(133)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void setImage(Image img)
      {
        // Writes to the text column, so under check styles a row image never overwrites the check
        // mark.
        base.setImage(this.getDefaultIndex(), img);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(134)]
      public override Image getImage()
      {
        // Column 0 uses the plain getter; otherwise the image is read from column 1, mirroring
        // setImage.
        return this.getDefaultIndex() == 0 ? base.getImage() : base.getImage(this.getDefaultIndex());
      }

      [LineNumberTable(new byte[] {159, 108, 130, 100, 103, 104, 106, 108})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      public virtual void addSelectionListener(SelectionListener listener)
      {
        // SWT.error throws here, so nothing is registered for a null listener.
        if (listener == null)
          SWT.error(SWT.ERROR_NULL_ARGUMENT);
        TypedListener typedListener = new TypedListener((SWTEventListener) listener);
        // The same typed listener is registered for DefaultSelection and Selection, so both kinds of event reach
        // it.
        this.addListener(SWT.DefaultSelection, (Listener) typedListener);
        this.addListener(SWT.Selection, (Listener) typedListener);
      }
    }
  }
}
