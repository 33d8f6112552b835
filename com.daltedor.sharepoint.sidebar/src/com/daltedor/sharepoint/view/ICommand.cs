/*
 * Defines a menu command with an id, display name, menu group, image and accelerator. The abstract
 * Adapter stores the first three from its constructor and leaves only execute to subclasses.
 */
using org.eclipse.jface.resource;

namespace com.daltedor.sharepoint.view
{
	public interface ICommand
	{
		public abstract class Adapter : java.lang.Object, ICommand
		{
			private readonly string _id;
			private readonly string _name;
			private readonly string _menuGroup;

			public Adapter(string id, string name, string menuGroup)
			{
				_id = id;
				_name = name;
				_menuGroup = menuGroup;
			}

			public abstract void execute();

            public virtual string getId()
			{
				return _id;
			}

            public virtual string getDisplayName()
			{
				return _name;
			}

            public virtual string getGroup()
			{
				return _menuGroup;
			}

            /// <summary>
            /// Returns 0 unless a subclass overrides it.
            /// </summary>
            public virtual int getAccelerator()
			{
				return 0;
			}

            /// <summary>
            /// Returns no image unless a subclass overrides it.
            /// </summary>
            public virtual ImageDescriptor getImageDescriptor()
			{
				return null;
			}
		}

		string getDisplayName();
		string getId();
		string getGroup();
        void execute();
		ImageDescriptor getImageDescriptor();
        int getAccelerator();
	}
}
