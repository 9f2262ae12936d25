/*
 * Contract for objects that report an intercept state and can be interrupted.
 */
namespace Mellavia
{
	public interface IInterceptor<State>
	{
		State GetInterceptState();

		void Interrupt();
	}
}
