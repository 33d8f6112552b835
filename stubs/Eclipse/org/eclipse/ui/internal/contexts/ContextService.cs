// Stand-in for org.eclipse.ui.internal.contexts.ContextService (the Eclipse workbench): keeps the active contexts, counting nested activations
using System.Collections.Generic;
using org.eclipse.ui.contexts;

namespace org.eclipse.ui.@internal.contexts
{
    public sealed class ContextService : java.lang.Object, IContextService
    {
        private readonly List<Activation> activations = new List<Activation>();

        private sealed class Activation : java.lang.Object, IContextActivation
        {
            private readonly string contextId;
            internal Activation(string contextId) { this.contextId = contextId; }
            public string getContextId() => contextId;
        }

        public IContextActivation activateContext(string contextId)
        {
            var activation = new Activation(contextId);
            lock (activations) activations.Add(activation);
            return activation;
        }

        public void deactivateContext(IContextActivation activation)
        {
            lock (activations) activations.Remove(activation as Activation);
        }
    }
}
