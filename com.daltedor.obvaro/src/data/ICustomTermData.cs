/*
 * Extends term data with a parent term id and a sort order.
 */
namespace com.daltedor.obvaro.data
{
    public interface ICustomTermData : ITermData
    {
        string getParentId();

        int getOrder();
    }
}
