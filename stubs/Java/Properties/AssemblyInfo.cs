// Lets the project's code override the Java classes' protected internal members (Java's protected access) as it is written.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Harmony")]
