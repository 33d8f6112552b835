/*
 * Defines five named plugin values as static instances of an enum-like type built on
 * BaseHarmonyEnum. The private constructor means no other instances can be created, and each
 * instance hands its name to the base class.
 */
namespace com.daltedor.utils
{
  public class BrowserHostPlugins : BaseHarmonyEnum<BrowserHostPlugins>
  {
    public static readonly BrowserHostPlugins BasicPlugin = new BrowserHostPlugins("Basic");
    public static readonly BrowserHostPlugins DrillDownPlugin = new BrowserHostPlugins("DrillDown");
    public static readonly BrowserHostPlugins YammerPlugin = new BrowserHostPlugins("Yammer");
    public static readonly BrowserHostPlugins CollagePlugin = new BrowserHostPlugins("Collage");
    public static readonly BrowserHostPlugins OnBoardingPlugin = new BrowserHostPlugins("OnBoarding");
    private BrowserHostPlugins(string name) : base(name)
    {

    }

  }

}
