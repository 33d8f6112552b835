/*
 * Localized strings for presence states and contact actions. They are loaded through Eclipse NLS,
 * which fills each public static String field from the properties bundle named by BUNDLE_NAME. The
 * key that fills a field is the field's name.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.social {
    public class AwarenessMessages : NLS {
        /// <summary>
        /// Base name of the properties bundle that NLS.initializeMessages reads from.
        /// </summary>
        private const String BUNDLE_NAME = "com.daltedor.sharepoint.social.awarenessmessages";
        /// <summary>
        /// Each field gets its value from the bundle entry whose key equals the field name exactly,
        /// so renaming a field also means renaming its key in every locale file.
        /// </summary>
        public static String AllowUrgentInterruptions;
        public static String Available;
        public static String Away;
        public static String BeRightBack;
        public static String Blocked;
        public static String Busy;
        public static String CallComputer;
        public static String CallHome;
        public static String CallMenu;
        public static String CallMobile;
        public static String CallOther;
        public static String CallWork;
        public static String CommunicatorCall;
        public static String Copy;
        public static String DoNotDisturb;
        public static String Idle;
        public static String InConference;
        public static String InMeeting;
        public static String MayBeAvailable;
        public static String Offline;
        public static String OnPhone;
        public static String OutLunch;
        public static String OutOfOffice;
        public static String SendEMail;
        public static String StartIMChat;
        public static String StartIMChatTooltip;
        public static String StartVideo;
        public static String StartVideoTooltip;
        public static String StartVoice;
        public static String TagPresence;
        public static String Unknown;

        static AwarenessMessages() {
            NLS.initializeMessages(BUNDLE_NAME, ClassLiteral<AwarenessMessages>.Value);
        }

        /// <summary>
        /// Never instantiated; callers read the static fields directly.
        /// </summary>
        private AwarenessMessages() {
        }
    }
}
