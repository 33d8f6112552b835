/*
 * Describes an item's rating property for the sidebar, supplying both a cell editor and a value
 * control that show the rating. Both depend on an IRatingProvider built once in the constructor
 * from the item's rated social data. When the item has no such data, the provider is null: no
 * editor is offered and the base value control is used. The class also implements the
 * custom-control hooks. It matches a control's background to the cell being drawn, suppresses the
 * editor when several items are selected, and returns a not-available message for a multiple
 * selection.
 */
namespace com.daltedor.sharepoint.sidebar.properties {
    using System;
    using Sfn = global::ikvm.@internal.SuppressFillInStackTraceAttribute;
    using global::com.daltedor.contentlibrary;
    using global::com.daltedor.sharepoint.sidebar.properties.form;
    using global::com.daltedor.sharepoint.sidebar.toolkit;
    using global::org.eclipse.jface.viewers;
    using global::org.eclipse.swt.graphics;
    using global::org.eclipse.swt.widgets;
    using System.Runtime.CompilerServices;

    
    public partial class RatingPropertyDescriptor : global::com.daltedor.sharepoint.sidebar.properties.FieldPropertyDescriptor, global::com.daltedor.sharepoint.sidebar.properties.CustomControlPropertyDescriptor {
        
        /// <summary>
        /// Null when the item has no rated social data. Both control-building methods check it
        /// before using it.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private readonly global::com.daltedor.sharepoint.sidebar.toolkit.IRatingProvider _ratingProvider;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 137, 130, 106, 114, 126})]
        public RatingPropertyDescriptor(BasePropertyUIItem owner) : 
                base(owner) {
            // _owner is already set here because base(owner) runs before this body. The provider
            // wraps the same item together with its social data.
            global::com.daltedor.contentlibrary.RatedSocialData socialData = this._owner.getItem().getRatedSocialData();
            this._ratingProvider = ((((object)socialData) == null) ? default(global::com.daltedor.sharepoint.sidebar.toolkit.IRatingProvider) : new global::com.daltedor.sharepoint.sidebar.DocumentRatingProvider(this._owner.getItem(), socialData));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 135, 98, 105, 99, 110, 105, 109})]
        protected internal override global::org.eclipse.jface.viewers.CellEditor createPropertyEditorImpl(global::org.eclipse.swt.widgets.Composite parent) {
            // When there is no provider, no cell editor is created and null is returned.
            if ((this._ratingProvider == null)) {
                return null;
            }
            global::com.daltedor.sharepoint.sidebar.properties.RatingCellEditor result = new global::com.daltedor.sharepoint.sidebar.properties.RatingCellEditor(parent, this._ratingProvider);
            // Copies the descriptor's validator, if any, onto the new editor. Values from this
            // editor then pass through the same validator.
            if ((this.getValidator() != null)) {
                ((global::org.eclipse.jface.viewers.CellEditor)(result)).setValidator(this.getValidator());
            }
            return ((global::org.eclipse.jface.viewers.CellEditor)(result));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 133, 162, 105, 109})]
        protected internal override global::org.eclipse.swt.widgets.Control createValueControlImpl(global::org.eclipse.swt.widgets.Composite parent, object propVal, global::com.daltedor.sharepoint.sidebar.properties.form.PropertiesFormModel.View view) {
            // When there is no rating data, the base implementation renders the field like any
            // other value.
            if ((this._ratingProvider == null)) {
                return base.createValueControlImpl(parent, propVal, view);
            }
            return ((global::org.eclipse.swt.widgets.Control)(global::com.daltedor.sharepoint.sidebar.toolkit.BaseRatingControl.getRatingControl(this._ratingProvider, parent)));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(46)]
        public override string getDisplayName() {
            return com.daltedor.sharepoint.sidebar.properties.PropertyMessages.Rating;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 129, 66, 108, 99, 104, 104, 104})]
        public virtual bool handleDrawEvent(global::org.eclipse.swt.widgets.Control control, global::org.eclipse.swt.widgets.Event @event) {
            // Returns false when the control is missing or already disposed, since it can no
            // longer be updated. Otherwise it sets the control's background to the background
            // colour of the event's graphics context, so the control matches the cell being
            // painted, and returns true.
            if (((object)control == null) || control.isDisposed()) {
                return false;
            }
            global::org.eclipse.swt.graphics.GC gc = @event.gc;
            global::org.eclipse.swt.graphics.Color c = gc.getBackground();
            control.setBackground(c);
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(62)]
        public virtual bool ifSuppressEditor() {
            // The editor is suppressed exactly when several items are selected. The provider
            // belongs to the owner's single item.
            return this.isMultiSelected();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(67)]
        public override string getMultiSelectedValueAsString() {
            // For a multiple selection the text shown is the not-available message rather than any
            // one item's rating.
            return com.daltedor.sharepoint.sidebar.properties.PropertyMessages.NotAvailable;
        }
    }
}
