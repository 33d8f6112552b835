// Assembly attributes of the Eclipse stand-in: the Java-world code overrides members that IKVM
// compiles as 'protected internal' (Java protected), which needs the friend access below.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Harmony")]
