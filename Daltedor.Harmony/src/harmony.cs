using System;

namespace Daltedor.Harmony
{
    /// <summary>
    /// Sidebar creation event args.
    /// </summary>
    public class SidebarCreatedArgs : EventArgs
    {
        /// <summary>
        /// Carries the widget host of a newly created sidebar to event handlers; it is set once
        /// here and is read-only afterwards.
        /// </summary>
        public SidebarCreatedArgs(IWidgetHost host)
        {
            this.WidgetHost = host;
        }
        /// <summary>
        /// The created Sidebar.
        /// </summary>
        public IWidgetHost WidgetHost { get; private set; }
    }

    /// <summary>
    /// Represents event arguments for link validation events.
    /// </summary>
    public class LinkValidationArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the LinkValidationArgs class.
        /// </summary>
        /// <param name="validatorManager">The object which managers link validation for the event.</param>
        public LinkValidationArgs(ILinkValidatorManager validatorManager)
        {
            // The validator manager is set only here and stays the same for the life of these
            // event arguments.
            this.LinkValidatorManager = validatorManager;
        }
        /// <summary>
        /// Gets the object which managers link validation for the event.
        /// </summary>
        public ILinkValidatorManager LinkValidatorManager { get; private set; }
    }
}
