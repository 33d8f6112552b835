using System.Linq;
using Daltedor.Harmony.UI;
using Xunit;
using Node = Daltedor.Harmony.UI.SelectFolderDialog.SelectFoldersTreeNode;

namespace Harmony.Tests.Forms
{
    public class SelectFolderDialogTests
    {
        [Fact]
        public void CheckedFoldersComeBackParentsFirst()
        {
            var root = new Node("Root", null, null, "root", true, true);
            var child = new Node("Child", null, null, "child", true, false);
            var grandChild = new Node("GrandChild", null, null, "grandchild", true, true);
            child.Nodes.Add(grandChild);
            root.Nodes.Add(child);
            var other = new Node("Other", null, null, "other", true, true);

            using (var dialog = new SelectFolderDialog(null, new[] { root, other }))
            {
                dialog.Show();
                Assert.Equal(new object[] { "root", "grandchild", "other" }, dialog.SelectedFolders.Select(f => f.Value).ToArray());
                dialog.Close();
            }
        }
    }
}
