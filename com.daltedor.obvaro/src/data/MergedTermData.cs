/*
 * Records that an old term id was merged into a new one, and compares instances by the values of
 * both ids.
 */
namespace com.daltedor.obvaro.data
{
    public class MergedTermData
    {
        public readonly string newTermId;
        public readonly string oldTermId;

        public MergedTermData(string newTermId, string oldTermId)
        {
            this.newTermId = newTermId;
            this.oldTermId = oldTermId;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is MergedTermData))
                return false;

            MergedTermData compared = (MergedTermData)obj;
            // Order matters: swapping the two ids gives an unequal object.
            return newTermId == compared.newTermId && oldTermId == compared.oldTermId;
        }

        public override int GetHashCode()
        {
            // Both ids must be non-null before hashing; equal objects get the same hash because
            // each id's string hash is combined in the same way.
            return (newTermId.GetHashCode() ^ 2130640638) + oldTermId.GetHashCode();
        }
    }
}
