/*
 * Declares the three delete modes as named singletons on BaseHarmonyEnum; the private constructor
 * means new values can only be created inside this class.
 */
using com.daltedor.utils;

namespace com.daltedor.obvaro.data
{
    public class DeleteType : BaseHarmonyEnum<DeleteType>
    {
        private DeleteType(string name) : base(name) { }

        public static readonly DeleteType SoftDelete = new DeleteType("SoftDelete");
        public static readonly DeleteType MoveToDeletedItems = new DeleteType("MoveToDeletedItems");
        public static readonly DeleteType HardDelete = new DeleteType("HardDelete");

    }
}
