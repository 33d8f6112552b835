/*
 * Supplies the MySite host mapping by loading "/MySiteBaseURLs.properties" relative to this
 * object's runtime class, reading it again on each call.
 */
using System;

using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using ikvm.runtime;
using java.util;

namespace com.daltedor.sharepoint.social {
    public class SocialMySiteHostsMapping : java.lang.Object, MySiteHostsMapping {

        public SocialMySiteHostsMapping() {
        }

        public virtual Properties getMapping() {
            return JConfigUtils.loadProperties(Util.getClassFromObject(this), "/MySiteBaseURLs.properties");
        }
    }
}
