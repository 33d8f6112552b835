/*
 * Preference page callbacks: OnApply returns a bool result and OnExit returns nothing.
 */
namespace Daltedor.Harmony
{
	public interface IPrefPageHandler
	{
        bool OnApply();
        void OnExit();
	}
}
