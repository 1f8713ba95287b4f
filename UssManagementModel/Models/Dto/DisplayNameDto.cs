/*
 * XML holder for a display name, with separate En, Es and Ru text elements.
 */
using System.Xml.Serialization;

namespace UssManagement.Models
{
	[XmlType("DisplayName")]
	public class DisplayNameInfo
	{
		[XmlElement("En")]
		public string EnLocale { get; set; }

		[XmlElement("Es")]
		public string EsLocale { get; set; }

		[XmlElement("Ru")]
		public string RuLocale { get; set; }
	}
}
