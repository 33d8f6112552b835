/*
 * Immutable event data describing an Outlook selection: the people involved, one item, and how
 * many items were selected, all fixed at construction.
 */
using System;
using Daltedor.Harmony;

namespace Daltedor.Harmony
{
    public class SelectionArgs : EventArgs
    {
        public SelectionArgs(Person[] people, IOutlookItem item, int selectionCount)
        {
            People = people;
            Item = item;
            SelectionCount = selectionCount;
        }

        public Person[] People { get; private set; }
        public IOutlookItem Item { get; private set; }
        public int SelectionCount { get; private set; }
    }
}
