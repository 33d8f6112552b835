/*
 * Declares a source of host mappings held in a java.util.Properties table.
 */
using java.util;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface MySiteHostsMapping {
        Properties getMapping();
    }
}
