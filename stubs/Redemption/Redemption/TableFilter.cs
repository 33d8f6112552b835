// Stand-in for Redemption.TableFilter (the Redemption MAPI library).
// A restriction on the rows of a MAPITable: SetKind picks its kind, Restrict applies it, Clear drops it.
// The stand-in knows property restrictions (a property compared with a value).
using System;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface TableFilter
    {
        object SetKind(RestrictionKind Kind);
        void Restrict();
        void Clear();
    }

    public class TableFilterClass : TableFilter
    {
        private RestrictionPropertyClass _pending, _applied;

        public object SetKind(RestrictionKind Kind) =>
            Kind == RestrictionKind.RES_PROPERTY ? _pending = new RestrictionPropertyClass() : throw new NotSupportedException("Restriction kind " + Kind);

        public void Restrict() => _applied = _pending;

        public void Clear() => _applied = _pending = null;

        internal bool Keeps(PropertyAccessorClass row)
        {
            if (_applied == null) return true;
            var value = row.Get(PropertyAccessorClass.NameOf(_applied.ulPropTag));
            if (value == null) return false;
            int c = Comparer.Compare(value, _applied.lpProp);
            switch (_applied.relop)
            {
                case PropsRelop.RELOP_LT: return c < 0;
                case PropsRelop.RELOP_LE: return c <= 0;
                case PropsRelop.RELOP_GT: return c > 0;
                case PropsRelop.RELOP_GE: return c >= 0;
                case PropsRelop.RELOP_NE: return c != 0;
                default: return c == 0;
            }
        }

        private static readonly System.Collections.Comparer Comparer = System.Collections.Comparer.DefaultInvariant;
    }
}
