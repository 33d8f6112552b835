// The tests reach the module's parts as the add-in reaches them: commands sent through its internal MSGWrapper, the
// sidebar control a window gets (SpinControl) and the texts it shows (DisplayStrings).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Harmony.Tests")]
