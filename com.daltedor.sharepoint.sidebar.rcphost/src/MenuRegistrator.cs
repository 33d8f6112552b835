using System.Runtime.CompilerServices;
using org.eclipse.jface.action;
using org.eclipse.ui.views.markers;

namespace com.daltedor.sharepoint.sidebar.rcphost
{
	/// <summary>
	/// Adds items to one menu while it is being filled, giving each a mnemonic not yet used in
	/// that menu. A new instance is made on every opening, since the menu is rebuilt each time.
	/// </summary>
	public class MenuRegistrator : java.lang.Object
	{
		private readonly IMenuManager _menu;

		private readonly MnemonicAssigner _mnemonics;

		/// <summary>
		/// Each action's own text, as it was before this class first gave it a mnemonic: every
		/// opening assigns from it, not from the text an earlier opening marked.
		/// </summary>
		private static readonly ConditionalWeakTable<IAction, string> _texts = new ConditionalWeakTable<IAction, string>();

		public MenuRegistrator(IMenuManager menu)
		{
			_menu = menu;
			_mnemonics = new MnemonicAssigner();
		}

		/// <summary>
		/// Adds a submenu; its title keeps the mnemonic it was given, which is reserved here.
		/// </summary>
		public virtual void add(MenuManager subMenu)
		{
			string text = subMenu.getMenuText();
			if (text != null)
			{
				_mnemonics.reserve(text);
			}
			_menu.add(subMenu);
		}

		/// <summary>
		/// Adds the actions in order, skipping null ones; a mnemonic already taken in this menu is
		/// replaced by a free one, or dropped where none is free.
		/// </summary>
		public virtual void add(IAction[] actions)
		{
			foreach (IAction action in actions)
			{
				if (action == null)
				{
					continue;
				}
				string text = action.getText();
				if (text != null)
				{
					string given = _texts.GetValue(action, a => text);
					// With no letter free, suggest gives the text without a mnemonic: the item then
					// goes without one.
					char mnemonic = MnemonicAssigner.getMnemonic(_mnemonics.suggest(given));
					action.setText(mnemonic != '\0' && !_mnemonics.isReserved(mnemonic) ? _mnemonics.assign(given) : MnemonicAssigner.withoutMnemonic(given));
				}
				_menu.add(action);
			}
		}
	}
}
