using System.ComponentModel;using System;

namespace Daltedor.Windows.Forms.Repeater
{
    /// <summary>
    /// Represents the event arguments for adding or removing items from the RepeaterControl.
    /// </summary>
    public class RepeaterControlAddRemoveItemsCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Both values are fixed at construction; only Cancel can be changed by handlers.
        /// </summary>
        private int m_ItemCount;
        private int m_ItemIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="RepeaterControlAddRemoveItemsCancelEventArgs"/> class.
        /// </summary>
        /// <param name="index">
        /// The index of the item being added or removed.
        /// </param>
        /// <param name="count">
        /// The number of items being added or removed.
        /// </param>
        public RepeaterControlAddRemoveItemsCancelEventArgs(int index, int count)
        {
            m_ItemIndex = index;
            m_ItemCount = count;
        }

        /// <summary>
        /// Gets the number of items being added or removed.
        /// </summary>
        /// <value>
        /// A <see cref="System.Int32"/> value.
        /// </value>
        /// <overloads>
        /// Gets the number of items being added or removed.
        /// </overloads>
        /// <remarks>
        /// At run-time, this property is read-only.
        /// </remarks>
        public int ItemCount
        {
            get
            {
                return m_ItemCount;
            }
        }

        /// <summary>
        /// Gets the index of item being added or removed.
        /// </summary>
        /// <value>
        /// A <see cref="System.Int32"/> value.
        /// </value>
        /// <overloads>
        /// Gets the index of item being added or removed.
        /// </overloads>
        /// <remarks>
        /// At run-time, this property is read-only.
        /// </remarks>
        public int ItemIndex
        {
            get
            {
                return m_ItemIndex;
            }
        }
    }
}
