// Stand-in for org.eclipse.ui.IActionFilter (the Eclipse workbench): tests attributes of a target for plugin.xml enablement

namespace org.eclipse.ui
{
    public interface IActionFilter
    {
        bool testAttribute(object target, string name, string value);
    }
}
