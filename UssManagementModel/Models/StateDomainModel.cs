/*
 * Holds the download schedule and the drive statistics shown by the views, and raises change
 * notifications. The four schedule properties can only be set together through UpdateScheduleInfo.
 * The statistics methods forward to an owned watcher, to which the drive statistics object is
 * subscribed at construction.
 */
using System;
using UssManagement.Helpers;

namespace UssManagement.Models
{
	/// <summary>
	/// State of the download service: active downloads, schedule and packages drive statistics
	/// </summary>
	public class StateDomainModel : DomainModelBase
	{
		private readonly ServerStatisticsWatcher _statisticsWatcher = new ServerStatisticsWatcher();

		private TaskSchedulerOptions _downloadFrequency;
		private ushort _dayOfMonth;
		private ushort _dayOfWeek;
		private ushort _hour;

		public StateDomainModel()
		{
			DownloadTasksManager = new DownloadTaskManager();
			DriveStatistics = new DriveSpaceStatistics();
			// Subscribed here, before any other subscriber can be added through
			// SubscribeForUpdateStatistics.
			_statisticsWatcher.Subscribe(DriveStatistics.UpdateDriveStatistics);
		}

		public DownloadTaskManager DownloadTasksManager { get; }

		public DriveSpaceStatistics DriveStatistics { get; }

		public TaskSchedulerOptions DownloadFrequency
		{
			get => _downloadFrequency;
			private set => SetProperty(ref _downloadFrequency, value);
		}

		public ushort DayOfMonth
		{
			get => _dayOfMonth;
			private set => SetProperty(ref _dayOfMonth, value);
		}

		public ushort DayOfWeek
		{
			get => _dayOfWeek;
			private set => SetProperty(ref _dayOfWeek, value);
		}

		public ushort Hour
		{
			get => _hour;
			private set => SetProperty(ref _hour, value);
		}

		/// <summary>
		/// Each setter raises PropertyChanged only for a value that differs, so repeating the same
		/// schedule sends no notification.
		/// </summary>
		public void UpdateScheduleInfo(TaskSchedulerOptions downloadFrequency, ushort dayOfMonth, ushort dayOfWeek, ushort hour)
		{
			DownloadFrequency = downloadFrequency;
			DayOfMonth = dayOfMonth;
			DayOfWeek = dayOfWeek;
			Hour = hour;
		}

		public void SubscribeForUpdateStatistics(Action updateAction)
		{
			_statisticsWatcher.Subscribe(updateAction);
		}

		public void UpdateStatisticsImmediately()
		{
			_statisticsWatcher.UpdateImmediately();
		}

		public void StartWatchStatistics()
		{
			_statisticsWatcher.StartWatchStatistics();
		}

		/// <summary>
		/// Called from ManagerStartup.Stop before the native module is unloaded.
		/// </summary>
		public void StopWatchStatistics()
		{
			_statisticsWatcher.StopWatchStatistics();
		}
	}
}
