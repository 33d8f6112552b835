// Stand-in for org.eclipse.swt.program.Program (opens a file or URL with the desktop's associated program; handed to
// the operating system's shell through Process.Start).
namespace org.eclipse.swt.program
{
    public sealed class Program : java.lang.Object
    {
        public static bool launch(string fileName)
        {
            if (fileName == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            try
            {
                using (System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(fileName) { UseShellExecute = true }))
                    return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
