// Stand-in for org.eclipse.core.runtime.QualifiedName (Eclipse runtime): a name made of a qualifier and a local name.
namespace org.eclipse.core.runtime
{
    public sealed class QualifiedName : java.lang.Object
    {
        private readonly string _qualifier;
        private readonly string _localName;

        public QualifiedName(string qualifier, string localName)
        {
            if (localName == null || localName.Length == 0) throw new AssertionFailedException("null argument");
            _qualifier = qualifier;
            _localName = localName;
        }

        public override bool equals(object obj) => obj is QualifiedName q && q._qualifier == _qualifier && q._localName == _localName;
        public override int hashCode() => (_qualifier == null ? 0 : _qualifier.GetHashCode()) ^ _localName.GetHashCode();
        public override string toString() => (_qualifier == null ? "" : _qualifier + ':') + _localName;
    }
}
