/*
 * XML model of a ProductInfo document. It holds a Components list, and each entry has a suite, a
 * name, a localized display name and a list of schema versions. Each schema version carries
 * localized release text, and localized texts use separate En, Es and Ru elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace UssManagement.Models
{
	[XmlType("ReleaseText")]
	public class ReleaseText
	{
		[XmlElement("En")]
		public string EnLocale { get; set; }

		[XmlElement("Es")]
		public string EsLocale { get; set; }

		[XmlElement("Ru")]
		public string RuLocale { get; set; }
	}

	[XmlType("Schema")]
	public class SchemaVersionInfo
	{
		[XmlElement("Version")]
		public string Version { get; set; }

		[XmlElement("ReleaseText")]
		public ReleaseText Release { get; set; }
	}

	[XmlType("Component")]
	public class RegisteredComponentInfo
	{
		[XmlElement("Suite")]
		public string Suite { get; set; }

		[XmlElement("SuiteDisplayName")]
		public string SuiteDisplayName { get; set; }

		[XmlElement("Name")]
		public string Name { get; set; }

		[XmlElement("DisplayName")]
		public DisplayNameInfo DisplayName { get; set; }

		/// <summary>
		/// Serialized as a SchemaVersions wrapper with one Schema child per version.
		/// </summary>
		[XmlArray("SchemaVersions")]
		[XmlArrayItem("Schema")]
		public List<SchemaVersionInfo> SchemaVersions { get; set; }
	}

	[XmlRoot("ProductInfo")]
	public class ProductComponentsInfo
	{
		[XmlArray("Components")]
		[XmlArrayItem("Component")]
		public List<RegisteredComponentInfo> Components { get; set; }
	}
}
