/*
 * Carries the command name and argument raised from an item, and, in the derived type, the bound
 * data object and its index, so a handler can tell which record a command came from.
 */
using System;

namespace Daltedor.Windows.Forms.Repeater
{
    public class ItemCommandEventArgs : EventArgs
    {
        public ItemCommandEventArgs(string commandName, object commandArgs)
        {
            CommandName = commandName;
            CommandArgs = commandArgs;
        }

        /// <summary>
        /// CommandName stays null here, so handlers that switch on the name must allow for null.
        /// </summary>
        public ItemCommandEventArgs(object commandArgs)
        {
            CommandArgs = commandArgs;
        }

        /// <summary>
        /// CommandArgs stays null with this constructor.
        /// </summary>
        public ItemCommandEventArgs(string commandName)
        {
            CommandName = commandName;
        }

        public object CommandArgs { get; private set; }
        public string CommandName { get; private set; }

    }

    /// <summary>
    /// Passes the name and argument through to the base constructor and only adds the data item and
    /// its position.
    /// </summary>
    public class RepeaterItemCommandEventArgs : ItemCommandEventArgs
    {
        public RepeaterItemCommandEventArgs(
            string commandName,
            object commandArgs,
            object dataItem,
            int dataItemIndex
            )
            : base(commandName, commandArgs)
        {
            DataItem = dataItem;
            DataItemIndex = dataItemIndex;
        }
        public object DataItem { get; private set; }
        public int DataItemIndex { get; private set; }
    }

}
