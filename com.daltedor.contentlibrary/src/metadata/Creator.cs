/*
 * Base for builders that queue CSOM object paths and actions in one shared Request. initPaths
 * anchors every path at the Current static property and its Web, and subclasses attach their paths
 * to _webId.
 */
namespace com.daltedor.contentlibrary.metadata {

    public class Creator {

        protected int _currentId;
        protected int _webId;

        private CSOMRequest _request;

        public Creator() {
            Request = new CSOMRequest();

        }

        public CSOMRequest Request { get => _request; set => _request = value; }

        protected void initPaths() {
            CSOMPathStaticProperty CurrentObjectPath = new CSOMPathStaticProperty();
            CurrentObjectPath.Name = "Current";
            CurrentObjectPath.TypeId = "{3747adcd-a3c3-41b9-bfab-4a64dd2f1e0a}";
            Request.AddObjectPath(CurrentObjectPath);
            _currentId = CurrentObjectPath.Id;
            _webId = addPathProperty("Web", _currentId);
        }

        /// <summary>
        /// Adds a property path only, without an action, and returns its Id so callers can chain
        /// child paths.
        /// </summary>
        protected int addPathProperty(string name, int parent) {
            CSOMPathProperty WebObjectPath = new CSOMPathProperty();
            WebObjectPath.ParentId = parent;
            WebObjectPath.Name = name;
            Request.AddObjectPath(WebObjectPath);
            return WebObjectPath.Id;
        }

        /// <summary>
        /// Queues Update(true) as an action on an existing path, not as a new object path.
        /// </summary>
        protected int addUpdate(int parent) {
            CSOMMethod Update = new CSOMMethod();
            Update.Name = "Update";
            Update.ObjectPathId = parent;
            Update.AddParam("Boolean", true);
            Request.AddAction(Update);
            return Update.Id;
        }

        /// <summary>
        /// Success only means the Current path received a nonzero Id.
        /// </summary>
        public virtual bool generate() {
            initPaths();

            return (_currentId != 0);
        }
    }
}
