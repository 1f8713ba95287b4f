/*
 * Keeps the list of active download tasks, newest first. From it, it derives counts, status
 * values, the tab header text and the current session's average progress. The count, progress and
 * list-changing members take _tasksLock. Every list change raises notifications for all seven
 * derived properties, because none of them has a backing field of its own. The current session's
 * initiator string is read once at construction and compared by exact string match with each
 * task's Initiator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UssManagement.Helpers;
using UssManagement.Localization;

namespace UssManagement.Models
{
	public class DownloadTaskManager : DomainModelBase
	{
		/// <summary>
		/// Monitor locks are reentrant, so getters such as ActiveDownloadsTabHeaderText can call
		/// AllTasksCount while already holding this lock.
		/// </summary>
		private object _tasksLock = new object();
		private readonly string _currentSessionTasksInitiator;

		private ObservableCollection<DownloadTaskDomainModel> _downloadTasks = new ObservableCollection<DownloadTaskDomainModel>();
		private DownloadTaskDomainModel _selectedTaskInfo;
		private string _lastSuccessUpdateTime;

		public DownloadTaskManager()
		{
			_currentSessionTasksInitiator = InteropCommandService.GetCurrentTasksInitiator();
		}

		public string CurrentSessionTasksInitiator
		{
			get => _currentSessionTasksInitiator;
		}

		public ObservableCollection<DownloadTaskDomainModel> DownloadTasks
		{
			get => _downloadTasks;
			set => SetProperty(ref _downloadTasks, value);
		}

		public DownloadTaskDomainModel SelectedTaskInfo
		{
			get => _selectedTaskInfo;
			set => SetProperty(ref _selectedTaskInfo, value);
		}

		public int AllTasksCount
		{
			get
			{
				lock (_tasksLock)
				{
					return DownloadTasks.Count;
				}
			}
		}

		public int CurrentInitiatorTasksCount
		{
			get
			{
				lock (_tasksLock)
				{
					return DownloadTasks.Count(task => task.Initiator == _currentSessionTasksInitiator);
				}
			}
		}

		public string ActiveDownloadsTabHeaderText
		{
			get
			{
				lock (_tasksLock)
				{
					return (AllTasksCount == 0) ? Strings.tabItemActiveDownloads : $"{Strings.tabItemActiveDownloads} [{AllTasksCount}]";
				}
			}
		}

		public string LastSuccessFullUpdateTime
		{
			get => _lastSuccessUpdateTime;
			set => SetProperty(ref _lastSuccessUpdateTime, value);
		}

		public DownloadStatusCommon StatusCommon
		{
			get
			{
				return AllTasksCount == 0 ? DownloadStatusCommon.Waiting : DownloadStatusCommon.Downloading;
			}
		}

		public DownloadStatusCurrentUser StatusCurrentUser
		{
			get
			{
				return CurrentInitiatorTasksCount == 0 ? DownloadStatusCurrentUser.Waiting : DownloadStatusCurrentUser.Downloading;
			}
		}

		public double CurrentInitiatorProgressPercentage
		{
			get
			{
				var percentage = 0.0;
				lock (_tasksLock)
				{
					// Returns 0 when the session owns no tasks, which also avoids dividing by
					// zero.
					if (CurrentInitiatorTasksCount == 0)
					{
						return 0.0;
					}
					
					// This is a plain average of DownloadPercentage over this session's tasks. For
					// example, two own tasks at 40 and 80 give 60, and tasks from other initiators
					// are ignored.
					double sum = 0.0;
					foreach (var task in DownloadTasks)
					{
						if (task.Initiator == _currentSessionTasksInitiator)
						{
							sum += task.DownloadPercentage;
						}
					}

					percentage = sum / CurrentInitiatorTasksCount;
				}

				return percentage;
			}
		}

		public double CurrentInitiatorProgressPercentageNormalized
		{
			get
			{
				// Divides the average by 100; for example, 60 becomes 0.6.
				return CurrentInitiatorProgressPercentage / 100.0;
			}
		}

		public bool TaskIsAlreadyAssigned(long taskId)
		{
			InteropCommandService.LogStack();
			lock (_tasksLock)
			{
				return DownloadTasks.FirstOrDefault(task => task.TaskId == taskId) != null;
			}
		}

		public void ForEachTask(Action<DownloadTaskDomainModel> forEachFunctor)
		{
			InteropCommandService.LogStack();
			lock (_tasksLock)
			{
				if (forEachFunctor == null)
				{
					throw new ArgumentNullException(typeof(Action<DownloadTaskDomainModel>).Name);
				}
				
				// The callback runs with the lock held, so the list can't change under it from
				// other threads. Because the lock is reentrant, the callback can still call this
				// manager's members on the same thread.
				foreach (var task in DownloadTasks)
				{
					forEachFunctor.Invoke(task);
				}
			}
		}

		public void AddTask(DownloadTaskDomainModel downloadTask)
		{
			InteropCommandService.LogStack();
			lock (_tasksLock)
			{
				// Inserting at index 0 keeps the newest task at the top of DownloadTasks.
				DownloadTasks.Insert(0, downloadTask);
				// Notifications are raised while the lock is held. Handlers that read these
				// properties on the same thread re-enter the lock without blocking.
				NotifyPropsChanged(new List<string>()
				{
					"AllTasksCount",
					"CurrentInitiatorTasksCount",
					"CurrentInitiatorProgressPercentage",
					"StatusCurrentUser",
					"CurrentInitiatorProgressPercentageNormalized",
					"ActiveDownloadsTabHeaderText",
					"StatusCommon"
				});
			}
		}

		public void RemoveTask(long taskId)
		{
			InteropCommandService.LogStack();
			lock (_tasksLock)
			{
				// An unknown taskId is ignored and raises no notifications.
				var removingTask = DownloadTasks.FirstOrDefault(task => task.TaskId == taskId);
				if (removingTask != null)
				{
					DownloadTasks.Remove(removingTask);
					NotifyPropsChanged(new List<string>()
					{
						"AllTasksCount",
						"CurrentInitiatorTasksCount",
						"CurrentInitiatorProgressPercentage",
						"StatusCurrentUser",
						"CurrentInitiatorProgressPercentageNormalized",
						"ActiveDownloadsTabHeaderText",
						"StatusCommon"
					});
				}
			}
		}

		public void RemoveTasks(List<DownloadTaskDomainModel> tasks)
		{
			InteropCommandService.LogStack();
			lock (_tasksLock)
			{
				// Matches by TaskId rather than by reference, so passed-in copies still remove the
				// stored instances, and unmatched entries are skipped. Notifications fire once
				// after the loop, even when nothing was removed.
				foreach (var task in tasks)
				{
					var removingTask = DownloadTasks.FirstOrDefault(downloadTask => downloadTask.TaskId == task.TaskId);
					if (removingTask != null)
					{
						DownloadTasks.Remove(removingTask);
					}
				}

				NotifyPropsChanged(new List<string>()
				{
					"AllTasksCount",
					"CurrentInitiatorTasksCount",
					"CurrentInitiatorProgressPercentage",
					"StatusCurrentUser",
					"CurrentInitiatorProgressPercentageNormalized",
					"ActiveDownloadsTabHeaderText",
					"StatusCommon"
				});
			}
		}

		public void UpdateActiveTasksInfo()
		{
			InteropCommandService.LogStack();
			// Lets callers refresh the derived values when task fields they depend on change, such
			// as DownloadPercentage. The manager does not subscribe to the tasks' own
			// notifications.
			NotifyPropsChanged(new List<string>()
			{
				"AllTasksCount",
				"CurrentInitiatorTasksCount",
				"CurrentInitiatorProgressPercentage",
				"StatusCurrentUser",
				"CurrentInitiatorProgressPercentageNormalized",
				"ActiveDownloadsTabHeaderText",
				"StatusCommon"
			});
		}

		private void NotifyPropsChanged(List<string> propNames)
		{
			InteropCommandService.LogStack();
			propNames.ForEach(prop =>
			{
				OnPropertyChanged(prop);
			});
		}
	}
}
