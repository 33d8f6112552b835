/*
 * Gives access to a model object and is generic in TModel.
 */
namespace com.daltedor.common.ui.widgets
{
    [global::IKVM.Attributes.Signature("<TModel:Ljava/lang/Object;>Ljava/lang/Object;")]
    public interface ViewModel
    {
        [global::IKVM.Attributes.Signature("()TTModel;")]
        object getModel();
    }
}
