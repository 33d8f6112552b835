// The tests send the add-in's commands the way the add-in sends them, through its internal MSGWrapper.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Harmony.Tests")]
