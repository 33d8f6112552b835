/*
 * Callback that is generic in T, bounded by SWT Control, and is invoked through onSetRedraw with
 * that control.
 */
namespace com.daltedor.common.ui.widgets
{
    using global::org.eclipse.swt;
    using global::org.eclipse.swt.widgets;

    [global::IKVM.Attributes.Signature("<T:Lorg/eclipse/swt/widgets/Control;>Ljava/lang/Object;")]
    public interface IOnSingleRedraw
    {
        [global::IKVM.Attributes.Signature("(TT;)V")]
        void onSetRedraw(Control c);
    }
}
