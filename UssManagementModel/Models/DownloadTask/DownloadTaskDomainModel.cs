/*
 * Holds one download task's observable state for binding and raises change notifications through
 * SetProperty. A comparer treats tasks with the same TaskId as equal. The initiator's display name
 * is resolved lazily. Reads return the raw initiator while a background lookup turns a
 * "sid;session" string into an account name. The lookup then writes the name back through the
 * property setter.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using UssManagement.Helpers;
using UssManagement.Localization;

namespace UssManagement.Models
{
	/// <summary>
	/// Two tasks are equal when their TaskId values match. The hash comes from the overridden
	/// GetHashCode, which also uses only TaskId, so equal tasks hash alike.
	/// </summary>
	internal class DownloadTaskComparer : IEqualityComparer<DownloadTaskDomainModel>
	{
		public bool Equals(DownloadTaskDomainModel c1, DownloadTaskDomainModel c2)
		{
			return c1.TaskId == c2.TaskId;
		}

		public int GetHashCode(DownloadTaskDomainModel c)
		{
			return c.GetHashCode();
		}
	}

	public class DownloadTaskDomainModel : DomainModelBase
	{
		private long _taskId;

		private long _taskStartTime;

		private string _initiator;
		
		private string _initiatorDisplayName;

		private double _currentBytes;

		private double _totalBytes;

		private double _downloadPercentage;

		private DownloadTaskState _taskState;

		private uint _componentId;

		private string _componentFullName;

		public long TaskId
		{
			get => _taskId;
			set => SetProperty(ref _taskId, value);
		}

		public long TaskStartTime
		{
			get => _taskStartTime;
			set => SetProperty(ref _taskStartTime, value);
		}

		public string Initiator
		{
			get => _initiator;
			set => SetProperty(ref _initiator, value);
		}

		public string InitiatorDisplayName
		{
			get
			{
				if (string.IsNullOrEmpty(_initiatorDisplayName))
				{
					// Every read made while the name is still empty queues another dispatcher
					// lookup. The setter's change notification later makes bindings re-read the
					// resolved name.
					Application.Current.Dispatcher.InvokeAsync(async () =>
					{
						InitiatorDisplayName = await DefineInitiatorDisplayName();
					});
					
					return _initiator;
				}
				
				return _initiatorDisplayName;
			}
			
			set => SetProperty(ref _initiatorDisplayName, value);
		}
		
		private async Task<string> DefineInitiatorDisplayName()
		{
			// Runs the lookup on a thread pool thread, so the dispatcher stays free while the
			// account is resolved.
			return await Task.Run(() =>
			{
				return GetInitiatorDisplayName(Initiator);
			});
		}
		
		private string GetInitiatorDisplayName(string rawInitiator)
		{
			var splittedInitiator = rawInitiator.Split(';');
			if (splittedInitiator.Length != 2)
			{
				return rawInitiator;
			}
			
			var sid = splittedInitiator[0];
			
			string pattern = @"^S-\d-\d+-(\d+-){1,14}\d+$";
			// Only SID-shaped strings reach SecurityIdentifier, whose constructor throws on
			// malformed input.
			if (!Regex.IsMatch(sid, pattern))
			{
				return rawInitiator;
			}

			var username = Win32SecurityExtensions.GetUsernameFromSID(sid);
			if (string.IsNullOrEmpty(username))
			{
				return rawInitiator;
			}

			// A non-numeric session part still yields the plain account name, just without the
			// session suffix.
			var isValidSessionId = int.TryParse(splittedInitiator[1], out var sessionId);
			if (!isValidSessionId)
			{
				return username;
			}

			return $"{username} ({Strings.gridStateRowSession}: {sessionId})";
		}

		public double CurrentBytes
		{
			get => _currentBytes;
			set => SetProperty(ref _currentBytes, value);
		}

		public double TotalBytes
		{
			get => _totalBytes;
			set => SetProperty(ref _totalBytes, value);
		}

		public double DownloadPercentage
		{
			get => _downloadPercentage;
			set => SetProperty(ref _downloadPercentage, value);
		}

		public DownloadTaskState TaskState
		{
			get => _taskState;
			set => SetProperty(ref _taskState, value);
		}

		public uint ComponentId
		{
			get => _componentId;
			set => SetProperty(ref _componentId, value);
		}

		public string ComponentFullName
		{
			get => _componentFullName;
			set => SetProperty(ref _componentFullName, value);
		}

		/// <summary>
		/// The hash depends only on TaskId, which matches DownloadTaskComparer's equality.
		/// </summary>
		public override int GetHashCode()
		{
			return TaskId.GetHashCode();
		}

		public DownloadTaskDomainModel()
		{
			// New tasks start in the Running state.
			_taskState = DownloadTaskState.Running;
		}
	}
}
