/*
 * Key that yields an image and its disabled variant, each as an SWT Image and as a JFace
 * ImageDescriptor.
 */
namespace com.daltedor.common
{
    using global::System;

    using global::org.eclipse.jface.resource;
    
    using global::org.eclipse.swt.graphics;
    
    public interface ImageKey
    {
        Image getImage();
        
        Image getDisabledImage();
        
        ImageDescriptor getDescriptor();
        
        ImageDescriptor getDisabledDescriptor();
    }
}
