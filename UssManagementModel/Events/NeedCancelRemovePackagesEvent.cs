/*
 * Data-free event message; its type alone selects which registered handlers run.
 */
namespace UssManagement.Events
{
	public class NeedCancelRemovePackagesEvent : IEvent
	{
	}
}
