/*
 * Declares accessors for a mapping's header, display name, version and fields, plus read-only and
 * removable flags.
 */
namespace com.daltedor.sharepoint.sidebar.mail
{

	public interface IMailHeaderMapping
	{
		bool isReadOnly();

		bool isRemoveable();

		int getVersion();

		void setVersion(int i);

		string getHeader();

		string getDisplayName();

		string getFields();

		void setFields(string str);
	}

}
