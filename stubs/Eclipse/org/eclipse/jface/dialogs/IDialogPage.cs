// Stand-in for org.eclipse.jface.dialogs.IDialogPage (JFace): a page of a multi-page dialog (preference or wizard page)
using org.eclipse.jface.resource;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.dialogs
{
    public interface IDialogPage
    {
        void createControl(Composite parent);
        void dispose();
        Control getControl();
        string getDescription();
        string getErrorMessage();
        Image getImage();
        string getMessage();
        string getTitle();
        void performHelp();
        void setDescription(string description);
        void setImageDescriptor(ImageDescriptor image);
        void setTitle(string title);
        void setVisible(bool visible);
    }
}
