/*
 * Declares read access to a term's id, label, raw path, synonyms and tagging flag.
 */
namespace com.daltedor.obvaro.data
{
    public interface ITermData
    {

        string getLabel();

        string getTermId();

        string getRawPath();

        bool isAvailableForTagging();

        string[] getSynonyms();
    }
}
