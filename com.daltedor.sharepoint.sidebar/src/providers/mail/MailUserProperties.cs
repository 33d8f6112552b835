using com.daltedor.contentlibrary;
using com.daltedor.obvaro.data;

namespace com.daltedor.sharepoint.sidebar.providers.mail
{
	/// <summary>
	/// The profile values a mail contact gives: names, phones, picture, its mail activities and
	/// their count. It ranks after the social server's profile values.
	/// </summary>
	public class MailUserProperties : java.lang.Object, UserProperties
	{
		private const int MailPriority = 100;

		protected internal readonly IContact _contact;

		private readonly object _creationTime;

		/// <summary>Loads the class (its static state) before the first profile is built.</summary>
		public static void ClassInit()
		{
		}

		public MailUserProperties(IContact contact)
		{
			_contact = contact;
			_creationTime = com.daltedor.utils.Utils.getNow(true);
		}

		/// <summary>The name under which the activity count of this source is given.</summary>
		protected internal virtual string getActivityCountName()
		{
			return "RecentActivityCount";
		}

		public virtual int getPriority()
		{
			return MailPriority;
		}

		public virtual object getCreationTime()
		{
			return _creationTime;
		}

		public virtual string getMetaProperty(string name)
		{
			return "IsSocial".Equals(name) ? "false" : null;
		}

		public virtual UserProperty getUserProperty(string name)
		{
			if (java.lang.String.instancehelper_equalsIgnoreCase("AccountName", name) || java.lang.String.instancehelper_equalsIgnoreCase("UserId", name))
			{
				return UserProperty.create(name, _contact.getAccountName(), UserPropertyType.String);
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase("email", name) || java.lang.String.instancehelper_equalsIgnoreCase("WorkEmail", name))
			{
				return UserProperty.create(name, _contact.getObvaroId(), UserPropertyType.EMail);
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase("DisplayName", name))
			{
				return UserProperty.create(name, _contact.getDisplayName(), UserPropertyType.String);
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase("JobTitle", name))
			{
				return UserProperty.create(name, _contact.getJobTitle(), UserPropertyType.String);
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase("Department", name))
			{
				return UserProperty.create(name, _contact.getDepartment(), UserPropertyType.String);
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase("WorkPhone", name))
			{
				return UserProperty.create(name, _contact.getBusinessPhone(), UserPropertyType.String);
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase("MobilePhone", name))
			{
				return UserProperty.create(name, _contact.getMobilePhone(), UserPropertyType.String);
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase("OutlookPicture", name))
			{
				return _contact.getPictureBytes() == null ? null : UserProperty.create(name, _contact.getPictureBytes(), UserPropertyType.Binary);
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase("Activities", name))
			{
				IActivity[] activities = _contact.getActivities();
				return activities == null ? null : UserProperty.create(name, activities, UserPropertyType.Activities);
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase(getActivityCountName(), name))
			{
				return UserProperty.create(name, _contact.getActivityCount().ToString(System.Globalization.CultureInfo.InvariantCulture), UserPropertyType.String);
			}
			return null;
		}
	}
}
