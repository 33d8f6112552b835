// Stand-in for Redemption.RestrictionProperty (the Redemption MAPI library).
namespace Redemption
{
    public interface RestrictionProperty
    {
        int ulPropTag { get; set; }
        PropsRelop relop { get; set; }
        object lpProp { get; set; }
    }

    public class RestrictionPropertyClass : RestrictionProperty
    {
        public int ulPropTag { get; set; }
        public PropsRelop relop { get; set; }
        public object lpProp { get; set; }
    }
}
