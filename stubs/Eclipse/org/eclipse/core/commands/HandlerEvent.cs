// Stand-in for org.eclipse.core.commands.HandlerEvent (Eclipse commands): a change of a handler's state.
namespace org.eclipse.core.commands
{
    public sealed class HandlerEvent : java.lang.Object
    {
        private readonly IHandler _handler;
        private readonly bool _enabledChanged;
        private readonly bool _handledChanged;

        public HandlerEvent(IHandler handler, bool enabledChanged, bool handledChanged)
        {
            _handler = handler;
            _enabledChanged = enabledChanged;
            _handledChanged = handledChanged;
        }

        public IHandler getHandler() => _handler;
        public bool isEnabledChanged() => _enabledChanged;
        public bool isHandledChanged() => _handledChanged;
    }
}
