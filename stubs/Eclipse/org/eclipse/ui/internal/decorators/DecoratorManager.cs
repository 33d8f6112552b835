// Stand-in for org.eclipse.ui.internal.decorators.DecoratorManager (the Eclipse workbench): the workbench's label decorators: those contributed to org.eclipse.ui.decorators with a class and on (state="true"), applied in turn
using System.Collections.Generic;
using org.eclipse.core.runtime;
using org.eclipse.jface.viewers;
using org.eclipse.swt.graphics;

namespace org.eclipse.ui.@internal.decorators
{
    public sealed class DecoratorManager : LabelProvider, IDecoratorManager, ILabelDecorator
    {
        internal static readonly DecoratorManager instance = new DecoratorManager();
        private List<ILabelDecorator> decorators;

        private DecoratorManager() { }

        public ILabelDecorator getLabelDecorator() => this;

        private List<ILabelDecorator> getDecorators()
        {
            if (decorators != null) return decorators;
            decorators = new List<ILabelDecorator>();
            IExtensionRegistry registry = Platform.getExtensionRegistry();
            if (registry == null) return decorators;
            foreach (IConfigurationElement e in registry.getConfigurationElementsFor("org.eclipse.ui.decorators"))
                if (e.getAttribute("class") != null && e.getAttribute("state") == "true" && e.createExecutableExtension("class") is ILabelDecorator d)
                    decorators.Add(d);
            return decorators;
        }

        public Image decorateImage(Image image, object element)
        {
            foreach (ILabelDecorator d in getDecorators()) image = d.decorateImage(image, element) ?? image;
            return image;
        }

        public string decorateText(string text, object element)
        {
            foreach (ILabelDecorator d in getDecorators()) text = d.decorateText(text, element) ?? text;
            return text;
        }
    }
}
