// Stand-in for org.eclipse.swt.program.Program (opens a file or URL with the desktop's associated program: on Linux the
// desktop's opener xdg-open, as SWT's GTK port hands it to the desktop; elsewhere the operating system's shell through
// Process.Start. Mono's shell execute does not run xdg-open itself: it finds it and then fails.)
namespace org.eclipse.swt.program
{
    public sealed class Program : java.lang.Object
    {
        public static bool launch(string fileName)
        {
            if (fileName == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            try
            {
                var start = System.Environment.OSVersion.Platform == System.PlatformID.Unix
                    ? new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + fileName.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"") { UseShellExecute = false }
                    : new System.Diagnostics.ProcessStartInfo(fileName) { UseShellExecute = true };
                using (System.Diagnostics.Process.Start(start))
                    return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
