/*
 * Provides an awareness factory whose awareness objects report each user as available without
 * querying any presence source. initialize enables the factory only when the social configuration
 * switches this on. createAwareness wraps the given user, and that wrapper's init pushes an
 * Available status with an online icon to its publisher.
 */
using java.util;
using java.util.logging;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.awareness;
using com.daltedor.sharepoint.sidebar.social.actions;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.social.ocs
{
    public class MockAwarenessFactory : IAwarenessControlFactory
    {
        public MockAwarenessFactory()
        {
        }

        public virtual bool initialize()
        {
            return SocialConfiguration.getSocialConfiguration().isMockAwarenessFactoryEnabled();
        }

        public virtual IAwareness createAwareness(UserInfo userInfo)
        {
            return new AnonymousIAwareness(this, userInfo);
        }

        internal class AnonymousIAwareness : IAwareness.Adapter
        {
            internal MockAwarenessFactory maf;
            private readonly UserInfo userInfo;

            internal AnonymousIAwareness(MockAwarenessFactory maf, UserInfo ui)
            {
                this.maf = maf;
                this.userInfo = ui;
            }

            /// <summary>
            /// Returns zero for every action type.
            /// </summary>
            public override int getSequence(IProfileActionsProvider.ActionType actionType)
            {
                return 0;
            }

            public override void init()
            {
                // The icon path is resolved relative to OCSAwarenessFactory, so it comes from the
                // same resources that class uses.
                org.eclipse.swt.graphics.Image online = com.daltedor.common.JUIUtil.loadImage
                    (typeof(OCSAwarenessFactory), "/icons/ocs/presence_16-online.png");

                // Reports the status for the userInfo captured at creation, passing null as the
                // second argument.
                getPublisher().changed(userInfo, null, AwarenessMessages.Available, online);
            }
        }
    }
}
