/*
 * Declares how a term set is built: start and end calls for a reading session, adding terms,
 * setting synonyms, and looking up a term by its id.
 */
namespace com.daltedor.obvaro.data
{
	public interface ITermSetData
    {
        void startReadingSession();

        void endReadingSession();

        ITermData addTerm(string termSetName, string termId, string label, string path, string description,
                          bool isAvailableForTagging);

        void setSynonyms(ITermData term, string[] synonyms);

        ITermData getTermData(string termId);
    }
}
