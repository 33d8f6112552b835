/*
 * Collects ActivityParams in order and reports them as one comma-separated string. The base text
 * is null, and getText rebuilds the string from each param's own string form on every call.
 * getParams exposes the live list, so items added later show up in both.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;
using ikvm.runtime;
using java.lang;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	public class ListActivityParam : ActivityParam
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 {
					161, 139, 131, 106, 108
				})]
		public ListActivityParam()
			: base(null)
		{
			this._params = (List)new ArrayList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 {
					161, 138, 195, 110
				})]
		public virtual void addActivityParam(ActivityParam param)
		{
			this._params.add(param);
		}

		[Signature("()Ljava/util/List<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/params/ActivityParam;>;")]
		[LineNumberTable(23)]
		public virtual List getParams()
		{
			return _params;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 {
					161, 135, 131, 103, 155, 105, 159, 67, 103, 111
				})]
		public override string getText()
		{
			StringBuilder stringBuilder = new StringBuilder();
			Iterator iterator = this._params.iterator();
			while (iterator.hasNext())
			{
				ActivityParam activityParam = (ActivityParam)iterator.next();
				// append(Object) uses the param's toString, and a null element appends "null".
				stringBuilder.append((object)activityParam);
				stringBuilder.append(", ");
			}
			// Drops the ", " left after the last item. For items shown as A and B, the builder
			// holds "A, B, " (6 chars), which is cut to "A, B". An empty list leaves length 0 and
			// returns "".
			if (stringBuilder.length() >= 2)
			{
				stringBuilder.setLength(stringBuilder.length() - 2);
			}
			return stringBuilder.toString();
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/params/ActivityParam;>;")]
		private List _params;
	}
}
