/*
 * Event message carrying one IsDirty flag to the handlers registered for this type.
 */
namespace UssManagement.Events
{
	public class ComponentsDirtyChangedEvent : IEvent
	{
		public bool IsDirty { get; set; }
	}
}
