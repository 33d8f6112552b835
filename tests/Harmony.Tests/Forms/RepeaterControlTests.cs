using System.Drawing;
using System.Windows.Forms;
using Daltedor.Windows.Forms.Repeater;
using Xunit;

namespace Harmony.Tests.Forms
{
    public class RepeaterControlTests
    {
        private static RepeaterControlItem[] AddItems(RepeaterControl repeater, int count)
        {
            var items = new RepeaterControlItem[count];
            for (int i = 0; i < count; i++)
                items[i] = repeater.AddItem(new Label());
            return items;
        }

        [Fact]
        public void ItemsFollowOneAnotherAlongTheLayoutStyle()
        {
            using (var repeater = new RepeaterControl { Size = new Size(300, 200) })
            {
                repeater.ItemSize = new Size(300, 40);
                var items = AddItems(repeater, 3);
                repeater.PerformLayout();
                Assert.Equal(new Rectangle(0, 80, 300, 40), items[2].Bounds);

                repeater.ItemSize = new Size(80, 200);
                repeater.LayoutStyle = RepeaterControlLayoutStyles.Horizontal;
                Assert.Equal(new Rectangle(0, 0, 80, 200), items[0].Bounds);
                Assert.Equal(new Rectangle(160, 0, 80, 200), items[2].Bounds);
            }
        }

        [Fact]
        public void RightToLeftHorizontalItemsStartAtTheRightEdge()
        {
            using (var repeater = new RepeaterControl { Size = new Size(300, 200), RightToLeft = RightToLeft.Yes })
            {
                repeater.LayoutStyle = RepeaterControlLayoutStyles.Horizontal;
                repeater.ItemSize = new Size(80, 200);
                var items = AddItems(repeater, 3);
                repeater.PerformLayout();
                Assert.Equal(220, items[0].Left);
                Assert.Equal(60, items[2].Left);
            }
        }
    }
}
