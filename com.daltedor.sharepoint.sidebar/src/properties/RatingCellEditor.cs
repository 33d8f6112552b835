/*
 * Provides a cell editor for ratings that shows a rating control built from an IRatingProvider
 * instead of a text field. The provider is stored before create(parent) runs. create calls
 * createControl, and createControl needs the provider to build the control. The value the editor
 * reports is always the provider's current average rating. Incoming values, focus requests and
 * deactivation leave the editor unchanged.
 */
namespace com.daltedor.sharepoint.sidebar.properties {
    using System;
    using Sfn = global::ikvm.@internal.SuppressFillInStackTraceAttribute;
    using global::com.daltedor.common;
    using global::com.daltedor.sharepoint.sidebar.toolkit;
    using global::org.eclipse.jface.viewers;
    using global::org.eclipse.swt.widgets;
    using System.Runtime.CompilerServices;

    
    public partial class RatingCellEditor : global::org.eclipse.jface.viewers.CellEditor {
        
        /// <summary>
        /// Holds the source of the rating data shown by the control and read back by doGetValue. It
        /// is assigned once, in the constructor.
        /// </summary>
        internal global::com.daltedor.sharepoint.sidebar.toolkit.IRatingProvider _ratingProvider;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 138, 66, 137, 104, 106})]
        public RatingCellEditor(Composite parent, IRatingProvider ratingProvider) : 
                base() {
            this._ratingProvider = ratingProvider;
            this.create(parent);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 136, 66, 110, 108})]
        protected internal override global::org.eclipse.swt.widgets.Control createControl(global::org.eclipse.swt.widgets.Composite parent) {
            // The control comes from BaseRatingControl.getRatingControl for this provider. It is
            // then given the application background before being returned as the editor's control.
            global::com.daltedor.sharepoint.sidebar.toolkit.BaseRatingControl control = global::com.daltedor.sharepoint.sidebar.toolkit.BaseRatingControl.getRatingControl(this._ratingProvider, parent);
            ((global::org.eclipse.swt.widgets.Control)(control)).setBackground(global::com.daltedor.common.JUIUtil.getAppBackground());
            return ((global::org.eclipse.swt.widgets.Control)(control));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(31)]
        protected internal override object doGetValue() {
            // Boxes the average as a java.lang.Double. The result comes only from the provider,
            // regardless of any value passed to doSetValue.
            return global::java.lang.Double.valueOf(this._ratingProvider.getAverageRating());
        }
        
        [global::IKVM.Attributes.LineNumberTable(34)]
        protected internal override void doSetFocus() {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 133, 130, 111})]
        public override void activate() {
            // Activation only makes the control visible. deactivate does nothing, so this class
            // never hides the control again.
            this.getControl().setVisible(true);
        }
        
        [global::IKVM.Attributes.LineNumberTable(43)]
        public override void deactivate() {
        }
        
        [global::IKVM.Attributes.LineNumberTable(47)]
        protected internal override void doSetValue(object value) {
        }
    }
}
