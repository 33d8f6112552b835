/*
 * Declares a one-constant enumeration, MenuOpening, built on java.lang.Enum, together with an
 * event object that carries the ActionsControl whose menu is opening.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.social.profile.sidebar
{
    [System.Serializable]
    public sealed class ActionsEventType : java.lang.Enum
    {
        internal static ActionsEventType menuOpening;

        private static ActionsEventType[] allValues;

        private ActionsEventType(string str, int ordinal)
            : base(str, ordinal)
        {
        }

        static ActionsEventType()
        {
            // The static constructor creates the only constant, with ordinal 0, and the array that
            // values() hands out.
            ActionsEventType.menuOpening = new ActionsEventType("MenuOpening", 0);
            ActionsEventType.allValues = new ActionsEventType[] { ActionsEventType.menuOpening };
        }

        public static ActionsEventType[] values()
        {
            // Returns a clone, so callers cannot change the shared array.
            return (ActionsEventType[])ActionsEventType.allValues.Clone();
        }

        public static ActionsEventType valueOf(string str)
        {
            // Looks the constant up by name, so "MenuOpening" is the only string that resolves.
            return (ActionsEventType)java.lang.Enum.valueOf(ClassLiteral<ActionsEventType>.Value, str);
        }

        public static ActionsEventType MenuOpening
        {
            get => menuOpening;
        }
    }

    public class ActionsMenuOpeningEvent : java.lang.Object
    {
        private global::com.daltedor.sharepoint.sidebar.controls.ActionsControl _actionsControl;

        public ActionsMenuOpeningEvent(global::com.daltedor.sharepoint.sidebar.controls.ActionsControl actionsControl)
        {
            this._actionsControl = actionsControl;
        }

        public virtual global::com.daltedor.sharepoint.sidebar.controls.ActionsControl getActionsControl()
        {
            return this._actionsControl;
        }
    }
}
