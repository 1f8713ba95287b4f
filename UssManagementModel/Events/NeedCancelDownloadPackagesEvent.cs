/*
 * Data-free event message; handlers registered for exactly this type receive it.
 */
namespace UssManagement.Events
{
	public class NeedCancelDownloadPackagesEvent : IEvent
	{
	}
}
