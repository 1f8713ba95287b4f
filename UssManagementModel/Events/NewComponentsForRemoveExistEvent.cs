/*
 * Event message carrying one IsExist flag to the handlers registered for this type.
 */
namespace UssManagement.Events
{
	public class NewComponentsForRemoveExistEvent : IEvent
	{
		public bool IsExist { get; set; }
	}
}
