// Stand-in for org.eclipse.ui.internal.keys.BindingService (the Eclipse workbench): the key bindings of the workbench: those contributed to org.eclipse.ui.bindings
using System.Collections.Generic;
using org.eclipse.core.runtime;
using org.eclipse.jface.bindings;
using org.eclipse.jface.bindings.keys;
using org.eclipse.ui.keys;

namespace org.eclipse.ui.@internal.keys
{
    public sealed class BindingService : java.lang.Object, IBindingService
    {
        private bool keyFilterEnabled = true;
        private List<Binding> bindings;

        public Binding getPerfectMatch(TriggerSequence trigger)
        {
            foreach (Binding b in getBindings()) if (b.getTriggerSequence().equals(trigger)) return b;
            return null;
        }

        /// <summary>Each org.eclipse.ui.bindings key element ("M1+M2+S" sequences) for its command.</summary>
        private List<Binding> getBindings()
        {
            if (bindings != null) return bindings;
            bindings = new List<Binding>();
            IExtensionRegistry registry = Platform.getExtensionRegistry();
            if (registry == null) return bindings;
            foreach (IConfigurationElement e in registry.getConfigurationElementsFor("org.eclipse.ui.bindings"))
            {
                if (e.getName() != "key" || e.getAttribute("sequence") == null) continue;
                KeySequence sequence = KeySequence.getInstance(e.getAttribute("sequence"));
                if (sequence != null) bindings.Add(new Binding(sequence, e.getAttribute("commandId")));
            }
            return bindings;
        }

        public void setKeyFilterEnabled(bool enabled) { keyFilterEnabled = enabled; }
    }
}
