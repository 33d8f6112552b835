// Stand-in for java.util.AbstractSet (the Java class library, served by IKVM in the product).
namespace java.util
{
    public abstract class AbstractSet : AbstractCollection, Set
    {
        public override bool equals(object o)
        {
            if (o == this) return true;
            if (!(o is Set other) || other.size() != size()) return false;
            return containsAll(other);
        }

        public override int hashCode()
        {
            int h = 0;
            for (var it = iterator(); it.hasNext();)
            {
                object e = it.next();
                if (e != null) h = unchecked(h + java.lang.Object.instancehelper_hashCode(e));
            }
            return h;
        }
    }
}
