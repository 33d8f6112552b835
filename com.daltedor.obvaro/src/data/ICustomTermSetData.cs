/*
 * Extends a term set with a name, a server timestamp and records of merged terms. A term's parent
 * id and order are set through the set, not on the term itself.
 */
namespace com.daltedor.obvaro.data
{
    public interface ICustomTermSetData : ITermSetData
    {
        void setName(string name);

        void setServerTimeStanp(long serverTimeStanp);

        void addMergedTerm(ICustomTermData term, string oldTerm);

        void setParentId(ICustomTermData term, string parentId);

        void setOrder(ICustomTermData term, int order);

        string getName();

        ICustomTermData[] getTermsData();

        string getTermSetId();

        long getServerTimeStanp();

        MergedTermData[] getMergedTerms();

    }
}
