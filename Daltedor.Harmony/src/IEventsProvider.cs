/*
 * Exposes a shared EventsDispatcher; IHarmony, IOutlookWindow and IWidgetHost all derive from it.
 */
namespace Daltedor.Harmony
{
	public interface IEventsProvider
	{
		EventsDispatcher	Events { get; }
	}
}
