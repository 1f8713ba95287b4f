namespace UssManagement.Models
{
	/// <summary>
	/// Download schedule; the names go on the wire
	/// </summary>
	public enum TaskSchedulerOptions
	{
		/// <summary>
		/// The member names are written on the wire, so renaming one changes the serialized value.
		/// disable is 0.
		/// </summary>
		disable,
		monthly,
		weekly,
		daily,
		hourly
	}

	/// <summary>
	/// Proxy server use; the names go on the wire
	/// </summary>
	public enum ProxyOptions
	{
		none,
		manual_defined
	}

	public enum DownloadSourceOptions
	{
		/// <summary>
		/// Values follow declaration order starting at 0.
		/// </summary>
		KbServer,
		LocalServer,
		FromDirectory
	}

	public enum PackageStatus
	{
		Installed,
		Active,
		Failed
	}

	public enum DownloadTaskState
	{
		Running,
		Completed,
		Failed
	}

	public enum DownloadStatusCommon
	{
		Waiting,
		Downloading
	}

	public enum DownloadStatusCurrentUser
	{
		Waiting,
		Downloading
	}
}
