/*
 * Marker interfaces and a typed handler delegate for the event aggregator.
 */
namespace UssManagement.Events
{
	public interface IEvent
	{
	}

	public interface IRegisterable
	{
		void RegisterMeWith(EventAggregator ea);
	}

	public delegate void EventHandler<T>(T evt);
}
