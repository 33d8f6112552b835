/*
 * Adds to the Eclipse IDisposable contract a query for whether disposal has already happened.
 */
namespace com.daltedor.common
{
    using global::org.eclipse.ui.services;
    
    [global::IKVM.Attributes.Implements(new string[] { "org.eclipse.ui.services.IDisposable" })]
    public interface Disposable : IDisposable
    {
        
        bool isDisposed();
    }
}
