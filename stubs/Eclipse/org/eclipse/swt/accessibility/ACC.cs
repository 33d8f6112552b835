// Stand-in for org.eclipse.swt.accessibility.ACC (accessibility constants).
namespace org.eclipse.swt.accessibility
{
    public class ACC : java.lang.Object
    {
        public const int
            ROLE_TOOLBAR = 0x16,
            ROLE_LINK = 0x1e;
    }
}
