/*
 * Pairs a title and image with a delegate that RunAction calls with the sender and whose result it
 * returns; without a delegate, RunAction throws ApplicationException naming the title.
 */
using System.Drawing;

namespace Daltedor.Harmony.UI
{
	public class ShelfAction
	{
		 public delegate object Action(object sender);

		private readonly Action _action;

		public ShelfAction(string title, Action action, Image image)
		{
			Title = title;
			_action = action;
			Image = image;
		}

		public string Title { get; private set; }
		public Image Image { get; private set; }

		public object RunAction(object sender)
		{
			if (_action != null)
			{
				return _action(sender);
			}
			else throw new System.ApplicationException("No action is configured in ShelfAction " + Title);
		}

		
	}
}
