/*
 * XML shape of one download_task record: task id, start time, initiator string and the downloaded
 * component's details.
 */
using System.Xml.Serialization;

namespace UssManagement.Models
{
	[XmlType("download_task")]
	public class ActiveDownloadTaskDto
	{
		[XmlElement("task_id")]
		public long TaskId { get; set; }
		
		[XmlElement("task_start_time")]
		public long TaskStartTime { get; set; }
		
		[XmlElement("initiator")]
		public string Initiator { get; set; }
		
		[XmlElement("component")]
		public ComponentDto DownloadComponent { get; set; }
	}
}
