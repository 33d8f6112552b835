// Stand-in for org.eclipse.jface.preference.PreferenceNode (JFace): a preference node holding (or making) its page
using System.Collections.Generic;
using org.eclipse.jface.resource;
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.preference
{
    public class PreferenceNode : java.lang.Object, IPreferenceNode
    {
        private readonly string id;
        private string label;
        private ImageDescriptor imageDescriptor;
        private Image image;
        private IPreferencePage page;
        private readonly List<IPreferenceNode> subNodes = new List<IPreferenceNode>();

        public PreferenceNode(string id) { this.id = id; }

        public PreferenceNode(string id, string label, ImageDescriptor image) : this(id)
        {
            this.label = label;
            imageDescriptor = image;
        }

        public virtual void add(IPreferenceNode node) => subNodes.Add(node);

        /// <summary>Subclasses that make their page on demand override this; a node given its page has nothing to make.</summary>
        public virtual void createPage() { }

        public virtual void disposeResources()
        {
            image?.dispose();
            image = null;
            if (page != null)
            {
                page.dispose();
                page = null;
            }
        }

        public virtual IPreferenceNode findSubNode(string id) => subNodes.Find(n => n.getId() == id);

        public virtual string getId() => id;

        public virtual string getLabelText() => label;

        public virtual IPreferencePage getPage() => page;

        public virtual void setPage(IPreferencePage newPage) { page = newPage; }

        public virtual IPreferenceNode[] getSubNodes() => subNodes.ToArray();

        public virtual IPreferenceNode remove(string id)
        {
            IPreferenceNode node = findSubNode(id);
            if (node != null) subNodes.Remove(node);
            return node;
        }

        public virtual bool remove(IPreferenceNode node) => subNodes.Remove(node);
    }
}
