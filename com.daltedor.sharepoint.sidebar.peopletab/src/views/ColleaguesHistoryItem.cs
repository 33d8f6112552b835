/*
 * A history entry for a colleague group. The base entry is built from the group's full name and
 * text, with false and null for its other arguments. The group is kept so that equality can
 * compare it along with the base fields.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;


namespace com.daltedor.sharepoint.sidebar.peopletab.views
{
    using JTextUtil = com.daltedor.common.JTextUtil;

    public class ColleaguesHistoryItem : PeopleHistoryItem
	{
		private Colleagues.GroupListItem _group;

		[LineNumberTable(new byte[] {159, 139, 130, 120, 104})]
		public ColleaguesHistoryItem(Colleagues view, Colleagues.GroupListItem group):base(view, group.getFullName(), group.getText(), false, null)
		{
			this._group = group;
		}

		[LineNumberTable(20)]
		public virtual Colleagues.GroupListItem getGroup()
		{
			return _group;
		}

		[LineNumberTable(new byte[] {159, 136, 98, 105, 99})]
		public override bool equals(object other)
		{
			// Null or any other type never equals this entry.
			if (!(other is ColleaguesHistoryItem))
			{
				return false;
			}
			if (JTextUtil.nullEquals(_group, ((ColleaguesHistoryItem) other)._group) && base.equals(other))
				return true;
			return false;
		}
	}
}
