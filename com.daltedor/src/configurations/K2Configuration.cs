/*
 * Declares the K2 integration settings as static K2Configuration instances. K2Integration is the
 * root and most entries are built from it with PropCreate, while K2Workflows is built with
 * KeyCreate and in turn parents K2WorkflowsShowAll. The class exposes only fields and adds no
 * listener methods of its own.
 */
namespace com.daltedor.configurations
{
    public class K2Configuration : BaseConfigurationElement<K2Configuration>
    {
        public static readonly K2Configuration K2Integration = Create("K2Integration").Cache();
        /// <summary>
        /// Relies on K2Integration being assigned above, since static initialisers run in the order
        /// written.
        /// </summary>
        public static readonly K2Configuration K2AutoDiscoverUrl = K2Integration.PropCreate("AutoDiscoverUrl").Cache();
        public static readonly K2Configuration K2WebServiceUrl = K2Integration.PropCreate("WebServiceUrl").Cache();
        /// <summary>
        /// The second argument is a string default, unlike the bare PropCreate calls around it.
        /// </summary>
        public static readonly K2Configuration K2WebServiceUrlEntry = K2Integration.PropCreate("WebServiceUrlEntry", "Web Service URL").Cache();
        public static readonly K2Configuration K2WorklistEntry = K2Integration.PropCreate("WorklistEntry", "Eltetia.ie Worklist").Cache();
        public static readonly K2Configuration K2SmartObjectServicesUrl = K2Integration.PropCreate("SmartObjectServicesUrl").Cache();
        public static readonly K2Configuration K2WorklistUrl = K2Integration.PropCreate("WorklistUrl").Cache();
        public static readonly K2Configuration K2WorklistTheme = K2Integration.PropCreate("WorklistTheme").Cache();
        public static readonly K2Configuration K2LibrariesUrl = K2Integration.PropCreate("LibrariesUrl").Cache();
        public static readonly K2Configuration K2ServiceEmailAddress = K2Integration.PropCreate("ServiceEmailAddress","K2Service@denallix.com");
        public static readonly K2Configuration K2EnbleStartWorkflowSiteList = K2Integration.PropCreate("EnbleStartWorkflowSiteList");
        public static readonly K2Configuration K2CategoryMessage = K2Integration.PropCreate("CategoryMessage");
        /// <summary>
        /// Uses KeyCreate rather than PropCreate, and the next line builds K2WorkflowsShowAll from
        /// this result, so the two must stay in this order.
        /// </summary>
        public static readonly K2Configuration K2Workflows = K2Integration.KeyCreate("Workflows");
        public static readonly K2Configuration K2WorkflowsShowAll = K2Workflows.PropCreate("ShowAll");        
    }
}
