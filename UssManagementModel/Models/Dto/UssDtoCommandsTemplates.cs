/*
 * Defines the XML envelopes for download server commands and their replies, plus the
 * command-specific bodies placed inside them. A request serializes as ondemand_download, and a
 * response serializes as op_res with ret_code and description attributes. The typed body travels
 * through an XElement property marked XmlAnyElement, so the envelopes need no knowledge of each
 * body type. Request bodies are typed command_data and response bodies data.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using UssManagement.Helpers;

namespace UssManagement.Models
{
	[XmlRoot("ondemand_download")]
	public class DownloadServerCommandRequestTemplate<TCommand> where TCommand : class, new()
	{
		/// <summary>
		/// Excluded from direct serialization; its XML travels through XmlRequestBody instead.
		/// </summary>
		[XmlIgnore]
		public TCommand RequestBody { get; set; }

		/// <summary>
		/// On serialization, the getter converts RequestBody into an XElement written inside the
		/// envelope. On deserialization, an unmapped child element is handed to the setter and
		/// converted back. A null body produces no child element. The browsable attributes hide
		/// this plumbing from designers, IntelliSense and the debugger.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[XmlAnyElement]
		public XElement XmlRequestBody
		{
			get => RequestBody?.SerializeToXElement();

			set => RequestBody = value?.Deserialize<TCommand>();
		}
	}

	[XmlRoot("op_res")]
	public class DownloadServerCommandResponseTemplate<TResponse> where TResponse : class, new()
	{
		[XmlAttribute("ret_code")]
		public int RetCode { get; set; }

		[XmlAttribute("description")]
		public string Description { get; set; }

		[XmlIgnore]
		public TResponse ResponseBody { get; set; }

		/// <summary>
		/// Works like the request body. Because in_progress is mapped to InProgressData, only other
		/// unmapped children reach this property.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[XmlAnyElement]
		public XElement XmlResponseBody
		{
			get => ResponseBody?.SerializeToXElement();

			set => ResponseBody = value?.Deserialize<TResponse>();
		}

		/// <summary>
		/// Optional progress block; when the element is absent, the property stays null.
		/// </summary>
		[XmlElement("in_progress")]
		public InProgressResponseData InProgressData { get; set; }
	}

	[XmlType("in_progress")]
	public class InProgressResponseData
	{
		/// <summary>
		/// Element names differ from property names here: total_value maps to MaxValue.
		/// </summary>
		[XmlElement("current_value")]
		public ulong CurrentValue { get; set; }

		[XmlElement("total_value")]
		public ulong MaxValue { get; set; }
	}

	[XmlType("command_data")]
	public class SetConfigurationCommandRequest
	{
		[XmlElement("download_settings")]
		public DownloadSettingsDto DownloadSettings { get; set; }
	}

	/// <summary>
	/// Types with no members, like this one, give commands that carry or return no data beyond the
	/// envelope.
	/// </summary>
	[XmlType("data")]
	public class SetConfigurationCommandResponse
	{
	}

	[XmlType("command_data")]
	public class GetConfigurationCommandRequest
	{
	}

	[XmlType("data")]
	public class GetConfigurationCommandResponse
	{
		[XmlElement("download_settings")]
		public DownloadSettingsDto DownloadSettings { get; set; }
	}

	[XmlType("command_data")]
	public class CheckConnectionCommandRequest
	{
		[XmlElement("url")]
		public string Url { get; set; }

		[XmlElement("proxy")]
		public ProxySettingsDto Proxy { get; set; }
	}

	[XmlType("data")]
	public class CheckConnectionCommandResponse
	{
		[XmlElement("connection")]
		public bool Connection { get; set; }
	}

	[XmlType("command_data")]
	public class StartDownloadCommandRequest
	{
		[XmlElement("component_id")]
		public uint ComponentId { get; set; }
	}

	[XmlType("data")]
	public class StartDownloadCommandResponse
	{
	}

	[XmlType("command_data")]
	public class StopDownloadCommandRequest
	{
		/// <summary>
		/// Written under the element name task_id_upd.
		/// </summary>
		[XmlElement("task_id_upd")]
		public uint TaskId { get; set; }
	}

	[XmlType("data")]
	public class StopDownloadCommandResponse
	{
	}

	[XmlType("command_data")]
	public class RollbackToDownloadPackageCommandRequest
	{
		[XmlElement("package_id")]
		public uint PackageId { get; set; }
	}

	[XmlType("data")]
	public class RollbackToDownloadPackageCommandResponse
	{
	}

	[XmlType("command_data")]
	public class RegisterComponentsCommandRequest
	{
		/// <summary>
		/// Serialized as a components wrapper with one component element per entry. The
		/// registered-components response and the update request use the same layout.
		/// </summary>
		[XmlArray("components")]
		[XmlArrayItem("component")]
		public List<ComponentDto> Components { get; set; }
	}

	[XmlType("data")]
	public class RegisterComponentsCommandResponse
	{
	}

	[XmlType("command_data")]
	public class GetRegisteredComponentsCommandRequest
	{
	}

	[XmlType("data")]
	public class GetRegisteredComponentsCommandResponse
	{
		[XmlArray("components")]
		[XmlArrayItem("component")]
		public List<ComponentDto> Components { get; set; }
	}

	[XmlType("command_data")]
	public class GetDownloadPackagesCommandRequest
	{
	}

	[XmlType("data")]
	public class GetDownloadPackagesCommandResponse
	{
		[XmlArray("download_packages")]
		[XmlArrayItem("download_package")]
		public List<DownloadPackageDto> DownloadPackages { get; set; }
	}

	[XmlType("command_data")]
	public class UpdateComponentsInfoCommandRequest
	{
		[XmlArray("components")]
		[XmlArrayItem("component")]
		public List<ComponentDto> Components { get; set; }
	}
}
