// Stand-in for org.eclipse.help.HelpSystem (the Eclipse workbench): finds help contexts by id; no help content is installed with the stand-in, so none is found

namespace org.eclipse.help
{
    public sealed class HelpSystem : java.lang.Object
    {
        private HelpSystem() { }

        /// <summary>The context with the id, or null when no installed help content defines it.</summary>
        public static IContext getContext(string contextId) => null;
    }
}
