// Stand-in for org.eclipse.ui.ISizeProvider (the Eclipse workbench): a part that tells the size it wants

namespace org.eclipse.ui
{
    public interface ISizeProvider
    {
        int computePreferredSize(bool width, int availableParallel, int availablePerpendicular, int preferredResult);
        int getSizeFlags(bool width);
    }
}
