/*
 * Declares a full-screen source that refreshes, reports its info, type and micro-blogger info,
 * says whether it is temporary, exposes named properties and can be disposed.
 */
using System;
using Obvaro.SDK.Social.Internal;
using com.daltedor.sharepoint.sidebar.social;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.externaltabs.fullscreen {
    public interface IFullScreenSource {
        void refresh();
        IFullScreenInfo getFullScreenInfo();
        FullScreenType getFullScreenType();
        IMicroBloggerInfo getMicroBloggerInfo();
        bool isTemporary();
        Object getProperty(string str);
        void dispose();
    }
}
