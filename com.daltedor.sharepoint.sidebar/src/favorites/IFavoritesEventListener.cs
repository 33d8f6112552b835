/*
 * Declares callbacks for additions, removals, modifications and reordering of favorites and
 * provisioned favorite folders, with each add, remove or modify call naming the parent folder
 * involved. The nested adapter gives every callback an empty body, so a listener can override only
 * the events it cares about.
 */
using System;
namespace com.daltedor.sharepoint.sidebar.favorites
{
	public interface IFavoritesEventListener
	{
		void added(ProvisionedFavoriteFolder parent, IFavorite favorite);

		void added(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child);

		void removed(ProvisionedFavoriteFolder parent, IFavorite favorite, bool isLast);

		void removed(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child, 
			bool isLast);

		void modified(ProvisionedFavoriteFolder parent, IFavorite favorite, string changeType);

		void modified(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child, 
			string changeType);

		/// <summary>
		/// Unlike the other callbacks, this one gets only the folder, with no parent or child
		/// argument.
		/// </summary>
		void orderChanged(ProvisionedFavoriteFolder folder);

		/// <summary>
		/// Every method here is virtual and does nothing, so any callback left unoverridden ignores
		/// its event.
		/// </summary>
		public abstract class Adapter : java.lang.Object, IFavoritesEventListener
		{
			public Adapter()
			{
			}

			public virtual void added(ProvisionedFavoriteFolder parent, IFavorite favorite)
			{
			}

			public virtual void added(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder
				 child)
			{
			}

			public virtual void removed(ProvisionedFavoriteFolder parent, IFavorite favorite
				, bool isLast)
			{
			}

			public virtual void removed(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder
				 child, bool isLast)
			{
			}

			public virtual void modified(ProvisionedFavoriteFolder parent, IFavorite favorite
				, string changeType)
			{
			}

			public virtual void modified(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder
				 child, string changeType)
			{
			}

			public virtual void orderChanged(ProvisionedFavoriteFolder folder)
			{
			}
		}

		/// <summary>
		/// This interface does not extend IFavoritesEventListener, and its callback gets only the
		/// favorite, with no parent folder or change type.
		/// </summary>
		public interface AnyChange
		{
			void onChange(IFavorite favorite);
		}
	}
}
