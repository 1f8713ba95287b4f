/*
 * Keeps a list of downloadable components, their downloaded update packages and the running
 * download tasks in step with a download service. Most request handlers build an OperationContext
 * whose lambda serializes an XML command, hand it to an operation dispatcher, and name a response
 * handler that parses the reply and updates the domain models. The constructor first reads the
 * registered components and registers the locally available ones when the counts differ, then
 * loads packages and each component's current package. A snapshot in LastSavedComponents lets an
 * UpdateComponentsInfo reply work out which components were newly checked or unchecked, and event
 * aggregator messages then start downloads or package removals for them. One lock is shared by the
 * start, stop, progress and active-task handlers that edit the state model's task list, and
 * handlers for created, deleted and renamed entries in the packages directory re-check package
 * files.
 */
namespace UssManagement.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Threading.Tasks;

	using UssManagement.Events;
	using UssManagement.Helpers;
	using UssManagement.Localization;
	using UssManagement.Models;

	public class ComponentViewModel : EditableObject<ComponentViewModel>, IViewModel, IRegisterable, IFsWatchable
	{
		private IDialogService _dialogService;
		private IOperationDispatcher _operationDispatcher;
		/// <summary>
		/// Built around this instance in the constructor; its PathToWatch is assigned only in
		/// StartWatchForDownloadPackages, and watching is switched on and off there and in
		/// StopWatchForDownloadPackages.
		/// </summary>
		private FsWatcherHelper<ComponentViewModel> _fsWatcher;
		private EventAggregator _ea;

		private JournalViewModel _operationJournal;
		private StateDomainModel _stateModel;

		private double _downloadPercentageNormalized;

		/// <summary>
		/// Snapshot of Components, rebuilt after each GetRegisteredComponents or
		/// UpdateComponentsInfo reply; UpdateComponentsInfoResponseHandler diffs the live list
		/// against it to find components whose AutoDownload flag changed since then.
		/// </summary>
		private ObservableCollection<ComponentInfoDomainModel> _lastSavedComponents;
		/// <summary>
		/// Pending work lists filled by UpdateComponentsInfoResponseHandler: newly checked
		/// components wait in the download list and newly unchecked ones in the remove list until
		/// the matching event executes or cancels them, and both paths empty the list afterwards.
		/// </summary>
		private ObservableCollection<ComponentInfoDomainModel> _newComponentsForDownloadPackages;
		private ObservableCollection<ComponentInfoDomainModel> _newComponentsForRemovePackages;
		/// <summary>
		/// Live component list; the constructor ties ComponentChanged to its AutoDownload property
		/// and forwards changes of its IsDirty state as ComponentsDirtyChangedEvent.
		/// </summary>
		private ItemObservableCollection<ComponentInfoDomainModel> _components;
		private DownloadPackageInfoDomainModel _selectedPackage;
		private ComponentInfoDomainModel _selectedComponent;

		/// <summary>
		/// To ui cannot control all components and select, deselect all components.
		/// </summary>
		private bool? _needDownloadAll = true;

		/// <summary>
		/// Guards the state model's download task list: starting downloads, stopping them, merging
		/// active tasks reported by the service and applying progress replies all take this lock,
		/// so their adds, updates and removals of tasks do not interleave.
		/// </summary>
		private object _downloadTaskLock = new object();

		/// <summary>
		/// Set when the invalid-packages dialog is shown and cleared only when a package check
		/// finds no invalid package, so the dialog appears once per run of failed checks rather
		/// than on every file-system event.
		/// </summary>
		private bool _invalidPackagesDialogWasShownOnce;

		public ComponentViewModel(
			StateDomainModel stateModel,
			JournalViewModel operationJournal,
			EventAggregator ea,
			IDialogService dialogService)
		{
			_stateModel = stateModel;
			_dialogService = dialogService;
			_operationJournal = operationJournal;
			_ea = ea;

			// ComponentChanged is the callback the collection is given alongside the AutoDownload
			// property name; ComponentChanged recomputes the tri-state NeedDownloadAll from the
			// per-component flags.
			_components = new ItemObservableCollection<ComponentInfoDomainModel>(
				new List<string> { "AutoDownload" },
				() =>
				{
					ComponentChanged();
				});

			// Only the collection's IsDirty change is forwarded, carrying its current value; the
			// _ea check skips the notification when the constructor was given no aggregator.
			_components.PropertyChanged += (s, e) =>
			{
				if (e.PropertyName == "IsDirty" && _ea != null)
				{
					InteropCommandService.LogDebug("Some components have unsaved changes. Notify about them.");
					_ea.Trigger(new ComponentsDirtyChangedEvent() { IsDirty = _components.IsDirty });
				}
			};

			// A real dispatcher is created here, and unit tests can replace it through
			// SetOperationDispatcher; the constructor already sends several commands through this
			// one before any replacement is possible.
			_operationDispatcher = new OperationDispatcher();
			_fsWatcher = new FsWatcherHelper<ComponentViewModel>(this);

			_newComponentsForDownloadPackages = new ObservableCollection<ComponentInfoDomainModel>();
			_newComponentsForRemovePackages = new ObservableCollection<ComponentInfoDomainModel>();

			_lastSavedComponents = new ObservableCollection<ComponentInfoDomainModel>();

			// OpenPackageLocation, DeletePackage and RollbackToPackage are enabled only for a
			// selected package whose status is not Failed; the other commands carry no enable
			// condition.
			RunDownloadCommand = new RelayCommand(RunDownloadRequestHandler);
			StopDownloadCommand = new RelayCommand(StopDownloadRequestHandler);
			OpenPackageLocationCommand = new RelayCommand(OpenPackageLocation, () => SelectedPackage != null && SelectedPackage.Status != PackageStatus.Failed);
			DeletePackageCommand = new RelayCommand(DeletePackageRequestHandler, () => SelectedPackage != null && SelectedPackage.Status != PackageStatus.Failed);
			RollbackToPackageCommand = new RelayCommand(RollbackToPackageRequestHandler, () => SelectedPackage != null && SelectedPackage.Status != PackageStatus.Failed);
			GetDownloadPackagesForComponentCommand = new RelayCommand(GetDownloadPackagesRequestHandler);
			RegisterComponentsCommand = new RelayCommand(RegisterComponentsRequestHandler);

			// Startup reads what the service has registered before anything else, because the
			// registration check below compares against the list this fills.
			GetRegisteredComponentsRequestHandler();

			// Example: three locally available components but two registered makes the counts
			// differ, so registration runs and the list is read again; an empty list forces the
			// same path, while equal non-zero counts skip both calls.
			if (Components.Count == 0
				|| ComponentNamesStorage.Instance.GetAvailableComponents().Count != Components.Count)
			{
				RegisterComponentsRequestHandler();
				GetRegisteredComponentsRequestHandler();
			}

			// Packages are loaded before the current-package queries because each current-package
			// reply sets Active on its package and Installed or Failed on every other package
			// already in that component's list.
			GetDownloadPackagesRequestHandler();
			GetCurrentPackageForEachComponent();
		}

		public RelayCommand RunDownloadCommand { get; set; }

		public RelayCommand StopDownloadCommand { get; set; }

		public RelayCommand RollbackToPackageCommand { get; set; }

		public RelayCommand RegisterComponentsCommand { get; set; }

		public RelayCommand GetDownloadPackagesForComponentCommand { get; set; }

		public RelayCommand OpenPackageLocationCommand { get; set; }

		public RelayCommand DeletePackageCommand { get; set; }

		public JournalViewModel JournalModel
		{
			get { return _operationJournal; }
		}

		public StateDomainModel StateModel
		{
			get { return _stateModel; }
		}

		public double DownloadPercentageNormalized
		{
			get { return _downloadPercentageNormalized; }
			set { SetProperty(ref _downloadPercentageNormalized, value); }
		}

		public ObservableCollection<ComponentInfoDomainModel> LastSavedComponents
		{
			get { return _lastSavedComponents; }
			set { SetProperty(ref _lastSavedComponents, value); }
		}

		public ObservableCollection<ComponentInfoDomainModel> NewComponentsForDownloadPackages
		{
			get { return _newComponentsForDownloadPackages; }
			set { SetProperty(ref _newComponentsForDownloadPackages, value); }
		}

		public ObservableCollection<ComponentInfoDomainModel> NewComponentsForRemovePackages
		{
			get { return _newComponentsForRemovePackages; }
			set { SetProperty(ref _newComponentsForRemovePackages, value); }
		}

		public ItemObservableCollection<ComponentInfoDomainModel> Components
		{
			get { return _components; }
			set { SetProperty(ref _components, value); }
		}

		public DownloadPackageInfoDomainModel SelectedPackage
		{
			get { return _selectedPackage; }
			set { SetProperty(ref _selectedPackage, value); }
		}

		public ComponentInfoDomainModel SelectedComponent
		{
			get { return _selectedComponent; }
			set { SetProperty(ref _selectedComponent, value); }
		}

		public bool? NeedDownloadAll
		{
			get
			{
				// Derived on every read from the AutoDownload flags: all set gives true, none set
				// gives false, a mix gives null for the indeterminate checkbox. The checks run in
				// order, so with an empty list 0 equals 0 first yields true and the zero check
				// then overrides it to false. The result is also written back to _needDownloadAll
				// without a change notification.
				var trueCount = Components.Count(component => component.AutoDownload);

				if (trueCount == Components.Count)
				{
					_needDownloadAll = true;
				}

				if (trueCount < Components.Count)
				{
					_needDownloadAll = null;
				}

				if (trueCount == 0)
				{
					_needDownloadAll = false;
				}

				return _needDownloadAll;
			}
			set
			{
				// The value is pushed to every component only when SetProperty reports a change; a
				// null from the UI changes nothing because EnableAutoDownloadForAll ignores it.
				if (SetProperty(ref _needDownloadAll, value))
				{
					EnableAutoDownloadForAll(value);
				}
			}
		}

		public void CreateStatisticsSubscribtion()
		{
			InteropCommandService.LogStack();

			// Both statistics handlers are subscribed before the immediate update and before
			// periodic watching starts, so they are already registered when the first update runs;
			// each one sends a request whose reply lands in its matching response handler.
			_stateModel.SubscribeForUpdateStatistics(GetDownloadActiveTasksRequestHandler);
			_stateModel.SubscribeForUpdateStatistics(GetLastSuccessfulUpdateTimeRequestHandler);

			_stateModel.UpdateStatisticsImmediately();
			_stateModel.StartWatchStatistics();
		}

		/// <summary>
		/// Sets OperationDispather object. Should use it only for unitTest purpose.
		/// </summary>
		/// <param name="operationDispatcher">
		/// Instance of class <see cref="IOperationDispatcher"/>
		/// </param>
		public void SetOperationDispatcher(IOperationDispatcher operationDispatcher)
		{
			InteropCommandService.LogStack();

			// Null is rejected so later ExecuteCommand calls do not meet a null dispatcher; the
			// exception's parameter name is the type name OperationDispatcher, not the argument
			// name.
			if (operationDispatcher == null)
			{
				throw new ArgumentNullException(typeof(OperationDispatcher).Name);
			}

			_operationDispatcher = operationDispatcher;
		}

		public void StartWatchForDownloadPackages()
		{
			InteropCommandService.LogStack();

			// isFailed is set only for IOException; any other exception is just logged, so only an
			// I/O problem with the packages directory shows the invalid-path dialog, and that
			// dialog is opened after the try so its own errors are not caught here.
			bool isFailed = false;

			try
			{
				// The watch path is read from the service on each call, so calling this again
				// picks up a changed packages directory.
				_fsWatcher.PathToWatch = InteropCommandService.GetPackagesDestinationDirectory();
				_fsWatcher.EnableWatch(true);
			}
			catch (IOException ex)
			{
				InteropCommandService.LogDebug(
					"Error during start watching for download packages. Error text: " + ex.Message);

				isFailed = true;
			}
			catch (Exception ex)
			{
				InteropCommandService.LogDebug(
					"Error during start watching for download packages. Error text: " + ex.Message);
			}

			if (isFailed)
			{
				_dialogService.ShowDialog<InformationDialogModel>(
					new InformationDialogModel()
					{
						Title = Strings.dialogInvalidPackagesPathTitle,
						InformationText = Strings.dialogInvalidPackagesPathText,
					});
			}
		}

		public void StopWatchForDownloadPackages()
		{
			InteropCommandService.LogStack();

			try
			{
				_fsWatcher.EnableWatch(false);
			}
			catch (Exception ex)
			{
				InteropCommandService.LogDebug("Failed during stop watching for directories. Error text: " + ex.Message);
			}
		}
		
		#region IFsWatchable
		private void ShowInvalidPackagesMessageDialog()
		{
			InteropCommandService.LogStack();

			// Shows the invalid-packages dialog at most once until TryGetAndCheckComponentPackages
			// succeeds again and clears the flag.
			if (!_invalidPackagesDialogWasShownOnce)
			{
				_invalidPackagesDialogWasShownOnce = true;

				_dialogService.ShowDialog<InformationDialogModel>(
					new InformationDialogModel()
					{
						Title = Strings.dialogInvalidPackagesTitle,
						InformationText = Strings.dialogInvalidPackagesText,
					});
			}
		}

		/// <summary>
		/// Refreshes package lists on worker threads, then counts packages the service still
		/// reports as downloaded but whose file is gone from disk. Each such package is marked
		/// Failed and its path logged. Returns false when any were found, for example one missing
		/// file among ten packages; only an all-clear result resets the dialog flag so a later
		/// failure can show the dialog again.
		/// </summary>
		private async Task<bool> TryGetAndCheckComponentPackages()
		{
			InteropCommandService.LogStack();

			var invalidPackagesCount = 0;

			// The two refreshes are awaited one after the other so the current-package statuses
			// are applied to the freshly merged package lists.
			await GetDownloadPackagesRequestHandlerAsync();
			await GetCurrentPackageForEachComponentAsync();

			foreach (var componentInfo in Components)
			{
				// A package the service does not report as existing is skipped even if its file is
				// missing; only a reported package with no file on disk counts as invalid. The
				// query is lazy, so Count and ToList each run these checks.
				var invalidPackages = componentInfo.Packages.Where(
					package =>
					{
						var isDownload = InteropCommandService.IsDownloadPackageExist(package.PackageId);
						if (!isDownload)
						{
							return false;
						}

						var isFileMissing = !File.Exists(package.Name);
						if (isFileMissing)
						{
							return true;
						}
						
						return false;
					});

				invalidPackagesCount += invalidPackages.Count();
				invalidPackages.ToList().ForEach(package =>
				{
					package.Status = PackageStatus.Failed;
					InteropCommandService.LogDebug($"Failed package path: {package.Name}");
				});
			}

			if (invalidPackagesCount > 0)
			{
				return false;
			}

			_invalidPackagesDialogWasShownOnce = false;
			return true;
		}

		/// <summary>
		/// Created entries only refresh and re-check; unlike delete and rename, a failed check here
		/// shows no dialog. As async void, any exception after the await is not returned to the
		/// caller.
		/// </summary>
		public async void FsObjectCreated(object sender, FileSystemEventArgs e)
		{
			InteropCommandService.LogStack();

			var isCreated = e.ChangeType == WatcherChangeTypes.Created;
			if (isCreated)
			{
				await TryGetAndCheckComponentPackages();
			}
		}

		public async void FsObjectDeleted(object sender, FileSystemEventArgs e)
		{
			InteropCommandService.LogStack();

			var isDeleted = e.ChangeType == WatcherChangeTypes.Deleted;
			if (isDeleted)
			{
				// Delete and rename events both show the invalid-packages dialog when the re-check
				// finds a reported package whose file is gone.
				var isOk = await TryGetAndCheckComponentPackages();
				if (!isOk)
				{
					ShowInvalidPackagesMessageDialog();
				}
			}
		}

		public async void FsObjectRenamed(object sender, RenamedEventArgs e)
		{
			InteropCommandService.LogStack();

			// The ChangeType check filters out any other kind of change passed to this handler.
			var isRenamed = e.ChangeType == WatcherChangeTypes.Renamed;
			if (isRenamed)
			{
				var isOk = await TryGetAndCheckComponentPackages();
				if (!isOk)
				{
					ShowInvalidPackagesMessageDialog();
				}
			}
		}
		#endregion

		#region IRegisterable
		public void RegisterMeWith(EventAggregator ea)
		{
			// Throws for a null aggregator; otherwise wires each request event to its handler.
			// Replies such as the Exist events are triggered through the constructor's _ea, not
			// through the aggregator given here.
			if (ea == null)
			{
				throw new ArgumentNullException(typeof(EventAggregator).Name);
			}

			ea.Register<NeedCancelDownloadPackagesEvent>(CancelDownloadPackagesForComponents);
			ea.Register<NeedCancelRemovePackagesEvent>(CancelRemovePackagesForComponents);
			ea.Register<DownloadPackagesForNewCheckedComponentsEvent>(DownloadPackagesForNewCheckedComponents);
			ea.Register<RemovePackagesForNewUncheckedComponentsEvent>(RemovePackagesForNewUncheckedComponents);
			ea.Register<ComponentsNeedAcceptChangesEvent>(ComponentsAcceptChanges);
			ea.Register<ComponentsNeedRejectChangesEvent>(ComponentsRejectChanges);
			ea.Register<UpdateComponentsInfoEvent>(UpdateComponentsInfo);
		}
		#endregion

		#region Journal
		private void LogOperationToJournal(
			string eventName,
			string eventDescription,
			JournalStatus operationStatus)
		{
			InteropCommandService.LogStack();

			if (_operationJournal == null)
			{
				throw new ArgumentNullException(typeof(JournalViewModel).Name);
			}

			// The journal stores time as whole seconds since the Unix epoch in UTC;
			// Convert.ToInt64 rounds the fractional seconds to the nearest value, so 90.6 seconds
			// gives 91.
			var dt = new DateTime(1970, 1, 1, 0, 0, 0);
			var span = DateTime.UtcNow - dt;
			var ts = Convert.ToInt64(span.TotalSeconds);

			_operationJournal.AddEntry(new JournalEntry()
			{
				Status = operationStatus,
				DateAndTime = ts,
				EventName = eventName,
				EventDescription = eventDescription,
			});
		}

		private void LogException(string errorMessage)
		{
			InteropCommandService.LogStack();
			InteropCommandService.LogDebug(errorMessage);
		}

		private string CreateOperationErrorInfo(int retCode, string errorDescription)
		{
			InteropCommandService.LogStack();

			// Example: retCode 5 with description timeout yields the journalErrorCode text, a
			// space, 5, a comma and space, the journalErrorDescription text, a space and timeout.
			var resultInfo = new StringBuilder(512);
			resultInfo.Append(Strings.journalErrorCode);
			resultInfo.Append(" ");
			resultInfo.Append(retCode);
			resultInfo.Append(", ");
			resultInfo.Append(Strings.journalErrorDescription);
			resultInfo.Append(" ");
			resultInfo.Append(errorDescription);

			return resultInfo.ToString();
		}
		#endregion

		public async void Refresh()
		{
			InteropCommandService.LogStack();

			// Registered components are reloaded on a worker thread before the package check, so
			// newly registered components get their packages checked too.
			await GetRegisteredComponentsRequestHandlerAsync();

			var isOk = await TryGetAndCheckComponentPackages();
			if (!isOk)
			{
				ShowInvalidPackagesMessageDialog();
			}
		}

		public void StartOrStopDownload()
		{
			InteropCommandService.LogStack();

			// Only the Waiting status starts downloads; any other status is treated as a request
			// to stop this session's running tasks.
			if (_stateModel.DownloadTasksManager.StatusCurrentUser == DownloadStatusCurrentUser.Waiting)
			{
				RunDownloadRequestHandler();
			}
			else
			{
				StopDownloadRequestHandler();
			}
		}

		#region Fire events handlers
		protected void UpdateComponentsInfo(UpdateComponentsInfoEvent ev)
		{
			InteropCommandService.LogStack();

			// Sends the current component settings to the service; the reply is handled by
			// UpdateComponentsInfoResponseHandler, which queues the changed components.
			UpdateComponentsInfo();
		}

		protected void ComponentsAcceptChanges(ComponentsNeedAcceptChangesEvent ev)
		{
			InteropCommandService.LogStack();

			// Accept and reject act on the whole collection's edit state; neither touches the
			// snapshot in LastSavedComponents.
			Components.AcceptChanges();
		}

		protected void ComponentsRejectChanges(ComponentsNeedRejectChangesEvent ev)
		{
			InteropCommandService.LogStack();

			Components.RejectChanges();
		}

		protected void CancelDownloadPackagesForComponents(NeedCancelDownloadPackagesEvent ev)
		{
			InteropCommandService.LogStack();

			// Cancelling drops the pending components and tells listeners none remain, without
			// contacting the service.
			NewComponentsForDownloadPackages.Clear();
			_ea.Trigger(new NewComponentsForDownloadExistEvent() { IsExist = false });
		}

		protected void CancelRemovePackagesForComponents(NeedCancelRemovePackagesEvent ev)
		{
			InteropCommandService.LogStack();

			NewComponentsForRemovePackages.Clear();
			_ea.Trigger(new NewComponentsForRemoveExistEvent() { IsExist = false });
		}

		protected void DownloadPackagesForNewCheckedComponents(DownloadPackagesForNewCheckedComponentsEvent ev)
		{
			InteropCommandService.LogStack();

			var operationIsFailed = false;
			try
			{
				// Runs under the task lock; each newly checked component gets one start-download
				// request, and a task is recorded only when ExecuteCommand left a non-zero TaskId
				// on the context.
				if (NewComponentsForDownloadPackages.Count != 0)
				{
					lock (_downloadTaskLock)
					{
						foreach (var component in NewComponentsForDownloadPackages)
						{
							var opCtx = new OperationContext(
								OperationContextName.RunDownloadCtx,
								true,
								() =>
								{
									var runDownloadRequest = new StartDownloadCommandRequest()
									{
										ComponentId = component.ComponentId,
									};

									return SerializationHelper.SerializeObjectToXmlString(
										new DownloadServerCommandRequestTemplate<StartDownloadCommandRequest>()
										{
											RequestBody = runDownloadRequest,
										});
								},
								RunDownloadResponseHandler);

							_operationDispatcher.ExecuteCommand(opCtx);

							// A zero TaskId means no task was created, so neither a journal entry
							// nor a tracked task is added. The start time is whole seconds since
							// the Unix epoch, and the initiator is this session's, which
							// StopDownloadRequestHandler later matches on.
							if (opCtx.TaskId != 0)
							{
								var componentFullName = component.DisplayName + "/" + component.SchemaDisplayVersion;
								LogOperationToJournal(
									Strings.journalEventLoadUpdates,
									Strings.journalOpStart + " " + Strings.journalComponent + " " + componentFullName,
									JournalStatus.Information);

								_stateModel.DownloadTasksManager.AddTask(
									new DownloadTaskDomainModel()
									{
										TaskId = opCtx.TaskId,
										TaskStartTime = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds,
										Initiator = _stateModel.DownloadTasksManager.CurrentSessionTasksInitiator,
										ComponentId = component.ComponentId,
										ComponentFullName = componentFullName,
									});
							}
						}
					}
				}
			}
			catch (InvalidOperationException opEx)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpRequest + "RunDownloadForNewComponents. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpRequest + "RunDownloadForNewComponents. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
			finally
			{
				// The list is emptied and the empty state announced even when an exception stopped
				// the loop part way, so components after the failing one get no request and are no
				// longer pending.
				NewComponentsForDownloadPackages.Clear();
				_ea.Trigger(new NewComponentsForDownloadExistEvent() { IsExist = false });
			}

			if (operationIsFailed)
			{
				LogOperationToJournal(Strings.journalEventLoadUpdates, Strings.journalInternalError, JournalStatus.Information);
			}
		}

		protected void RemovePackagesForNewUncheckedComponents(RemovePackagesForNewUncheckedComponentsEvent ev)
		{
			InteropCommandService.LogStack();

			var operationIsFailed = false;
			try
			{
				if (NewComponentsForRemovePackages.Count != 0)
				{
					foreach (var component in NewComponentsForRemovePackages)
					{
						var componentFullName = component.DisplayName + "/" + component.SchemaDisplayVersion;
						// Every package that is not the component's Active one is deleted, so
						// Installed and Failed packages both go; a component with only its active
						// package, or with none, gets a success entry and is skipped.
						var packagesForDeletion = component.Packages.Where(
										package => package.Status != PackageStatus.Active);

						if (packagesForDeletion.Count() == 0)
						{
							LogOperationToJournal(
								Strings.journalEventDeletePackage,
								Strings.journalOpFinishSuccess + " " + Strings.journalComponent + " " + componentFullName + Environment.NewLine + Strings.journalNoPackagesForDeletion,
								JournalStatus.Information);

							continue;
						}

						foreach (var package in packagesForDeletion)
						{
							var opCtx = new OperationContext(
								OperationContextName.DeleteDownloadPackageCtx,
								true,
								() =>
								{
									var deletePackageRequest = new DeleteDownloadPackageCommandRequest()
									{
										PackageId = package.PackageId,
									};

									return SerializationHelper.SerializeObjectToXmlString(
										new DownloadServerCommandRequestTemplate<DeleteDownloadPackageCommandRequest>()
										{
											RequestBody = deletePackageRequest,
										});
								},
								DeletePackageResponseHandler);

							// Here the journal entry is written before the command runs, whereas
							// download starts are journaled only after a task id exists.
							LogOperationToJournal(
								Strings.journalEventDeletePackage,
								Strings.journalOpStart + " " + Strings.journalUpdatePackage + " " + package.Version + ", " + Strings.journalComponent + componentFullName,
								JournalStatus.Information);

							_operationDispatcher.ExecuteCommand(opCtx);
						}
					}
				}
			}
			catch (InvalidOperationException opEx)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpRequest + "RemovePackagesForNewComponents. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpRequest + "RemovePackagesForNewComponents. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
			finally
			{
				// As with downloads, the remove list is emptied and the empty state announced
				// whatever happened above.
				NewComponentsForRemovePackages.Clear();
				_ea.Trigger(new NewComponentsForRemoveExistEvent() { IsExist = false });
			}

			if (operationIsFailed)
			{
				LogOperationToJournal(Strings.journalEventDeletePackage, Strings.journalInternalError, JournalStatus.Information);
			}
		}
		#endregion

		protected void MakeComponentsBackupState()
		{
			InteropCommandService.LogStack();

			// The snapshot is rebuilt from scratch with one Copy per component, so at that moment
			// it has the same count and order as Components.
			LastSavedComponents.Clear();
			foreach (var componentDomainModel in Components)
			{
				LastSavedComponents.Add(componentDomainModel.Copy());
			}
		}

		protected void EnableAutoDownloadForAll(bool? enable)
		{
			InteropCommandService.LogStack();

			// Null, the indeterminate checkbox state, leaves every component as it is.
			if (enable != null)
			{
				foreach (var component in Components)
				{
					component.AutoDownload = enable.Value;
				}
			}
		}

		protected void ComponentChanged()
		{
			InteropCommandService.LogStack();

			// Same rule as the NeedDownloadAll getter but routed through its setter; for example 3
			// components with 2 flags set gives null. Setting true or false also passes through
			// EnableAutoDownloadForAll, which rewrites flags that already match.
			var trueCount = Components.Count(component => component.AutoDownload);
			if (trueCount == Components.Count)
			{
				NeedDownloadAll = true;
			}

			if (trueCount < Components.Count)
			{
				NeedDownloadAll = null;
			}

			if (trueCount == 0)
			{
				NeedDownloadAll = false;
			}
		}

		protected void OpenPackageLocation()
		{
			InteropCommandService.LogStack();

			// The selection is copied first so a change of SelectedPackage during the call does
			// not swap packages midway; the package's Name holds its file path, and its folder is
			// opened through Process.Start with any error only logged.
			var package = SelectedPackage;

			if (package != null)
			{
				try
				{
					System.Diagnostics.Process.Start(Path.GetDirectoryName(package.Name));
				}
				catch (Exception e)
				{
					InteropCommandService.LogDebug(e.Message);
				}
			}
		}

		protected void RollbackToPackageRequestHandler()
		{
			InteropCommandService.LogStack();

			var operationIsFailed = false;
			try
			{
				if (SelectedPackage != null)
				{
					// Only a result equal to false stops here; any other result goes on to build
					// and send the rollback request.
					var result = _dialogService.ShowDialog<ConfirmationDialogModel>(
						new ConfirmationDialogModel()
						{
							Title = Strings.dialogRollbackUpdatesTitle,
							InformationText = Strings.dialogRollbackUpdatesQuestion + " " + SelectedPackage.DisplayProductName + "?"
						});

					if (result == false)
					{
						return;
					}

					// The serializer lambda reads SelectedPackage when it runs rather than now, so
					// the request uses whatever package is selected at that time.
					var request = new OperationContext(
						OperationContextName.RollbackDownloadCtx,
						true,
						() =>
						{
							var rollbackToPackageRequest = new RollbackToDownloadPackageCommandRequest()
							{
								PackageId = SelectedPackage.PackageId,
							};

							return SerializationHelper.SerializeObjectToXmlString(
								new DownloadServerCommandRequestTemplate<RollbackToDownloadPackageCommandRequest>()
								{
									RequestBody = rollbackToPackageRequest,
								});
						},
						RollbackToPackageResponseHandler);

					LogOperationToJournal(
						Strings.journalEventRollback,
						Strings.journalOpStart,
						JournalStatus.Information);

					_operationDispatcher.ExecuteCommand(request);
				}
			}
			catch (InvalidOperationException opEx)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpRequest + "RollbackToPackage. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpRequest + "RollbackToPackage. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}

			if (operationIsFailed)
			{
				LogOperationToJournal(Strings.journalEventRollback, Strings.journalInternalError, JournalStatus.Information);
			}
		}

		protected void RollbackToPackageResponseHandler(IOperationResult operationResult)
		{
			InteropCommandService.LogStack();

			var operationCompleteWithErrors = false;
			var operationIsFailed = false;
			try
			{
				if (operationResult == null)
				{
					throw new ArgumentNullException(typeof(IOperationResult).Name);
				}

				var asyncOpResult = operationResult as AsyncOperationResult;
				if (asyncOpResult == null)
				{
					throw new ArgumentException(Strings.exceptionOpResultIsNotType + typeof(AsyncOperationResult).Name);
				}

				// Only Completed and Failed are acted on and any other status is ignored;
				// completion reloads the package lists and current packages so each component's
				// statuses are recomputed.
				switch (asyncOpResult.AsyncStatus)
				{
					case AsyncOperationStatus.Completed:
						LogOperationToJournal(Strings.journalEventRollback, Strings.journalOpFinishSuccess, JournalStatus.Information);

						GetDownloadPackagesRequestHandler();
						GetCurrentPackageForEachComponent();
						break;
					case AsyncOperationStatus.Failed:
						operationCompleteWithErrors = true;

						LogOperationToJournal(Strings.journalEventRollback, Strings.journalOpFinishError + Environment.NewLine + CreateOperationErrorInfo(asyncOpResult.ErrorCode, asyncOpResult.ErrorDescription), JournalStatus.Error);
						break;
				}
			}
			catch (InvalidOperationException opEx)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpResponse + "RollbackToPackage. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpResponse + "RollbackToPackage. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}

			// The error dialog is shown after the try so a failure in it is not reported as a
			// response-processing error; processing errors get a journal entry instead of a
			// dialog.
			if (operationCompleteWithErrors)
			{
				_dialogService.ShowDialog<InformationDialogModel>(
					new InformationDialogModel()
					{
						Title = Strings.dialogRollbackUpdatesError,
						InformationText = Strings.dialogRollbackUpdatesErrorInfo,
					});
			}

			if (operationIsFailed)
			{
				LogOperationToJournal(Strings.journalEventRollback, Strings.journalInternalError, JournalStatus.Information);
			}
		}

		protected void StopDownloadRequestHandler()
		{
			InteropCommandService.LogStack();

			var operationIsFailed = false;
			try
			{
				lock (_downloadTaskLock)
				{
					// Only Running tasks started by this session's initiator are cancelled; tasks
					// picked up from other initiators keep running. Their names are joined with
					// semicolons, such as A/1;B/2;, and the journal entry is written even when no
					// task matched.
					var componentsString = new StringBuilder(512);
					var tasksToDelete = new List<DownloadTaskDomainModel>();
					_stateModel.DownloadTasksManager.ForEachTask(task =>
					{
						if (task.TaskState == DownloadTaskState.Running
							&& task.Initiator == _stateModel.DownloadTasksManager.CurrentSessionTasksInitiator)
						{
							componentsString.Append(task.ComponentFullName);
							componentsString.Append(";");

							tasksToDelete.Add(task);
							InteropCommandService.CancelAsyncTask(task.TaskId);
						}
					});

					// Removal happens after ForEachTask finishes, so the task collection is not
					// changed while it is being walked.
					tasksToDelete.ForEach(task =>
					{
						_stateModel.DownloadTasksManager.RemoveTask(task.TaskId);
					});

					LogOperationToJournal(Strings.journalEventStopLoadUpdates, Strings.journalComponentList + " " + componentsString.ToString(), JournalStatus.Information);
				}
			}
			catch (InvalidOperationException opEx)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpRequest + "StopDownload. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpRequest + "StopDownload. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}

			if (operationIsFailed)
			{
				LogOperationToJournal(Strings.journalEventStopLoadUpdates, Strings.journalInternalError, JournalStatus.Information);
			}
		}

		protected void GetLastSuccessfulUpdateTimeRequestHandler()
		{
			InteropCommandService.LogStack();

			try
			{
				// The statistics queries log request failures but write no journal entry and show
				// no dialog.
				var opCtx = new OperationContext(
					OperationContextName.GetLastSucessUpdateTimeCtx,
					false,
					() =>
					{
						var getLastSuccessfullUpdateTimeCommand = new GetLastSuccessfullUpdateTimeCommandRequest();

						return SerializationHelper.SerializeObjectToXmlString(
							new DownloadServerCommandRequestTemplate<GetLastSuccessfullUpdateTimeCommandRequest>()
							{
								RequestBody = getLastSuccessfullUpdateTimeCommand,
							});
					},
					GetLastSuccessfulUpdateTimeResponseHandler);

				_operationDispatcher.ExecuteCommand(opCtx);
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "GetLastSuccessfulUpdateTime. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "GetLastSuccessfulUpdateTime. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}

		protected void GetLastSuccessfulUpdateTimeResponseHandler(IOperationResult operationResult)
		{
			InteropCommandService.LogStack();

			try
			{
				if (operationResult == null)
				{
					throw new ArgumentNullException(typeof(IOperationResult).Name);
				}

				var syncOpResult = operationResult as SyncOperationResult;
				if (syncOpResult == null)
				{
					throw new ArgumentException(Strings.exceptionOpResultIsNotType + typeof(SyncOperationResult).Name);
				}

				var response = SerializationHelper.DeserializeObjectFromXmlString<DownloadServerCommandResponseTemplate<GetLastSuccessfullUpdateTimeCommandResponse>>(syncOpResult.DtoResponseObjectXml);

				// Zero means no successful update yet and shows the not-downloaded label;
				// otherwise the value is seconds since the Unix epoch, and ToLocalTime treats this
				// unspecified-kind DateTime as UTC before formatting with the short g pattern.
				// Example: 3600 becomes one hour after the epoch in UTC, shown in local time.
				_stateModel.DownloadTasksManager.LastSuccessFullUpdateTime =
					(response.ResponseBody.LastSucessFullUpdateTime == 0)
					? Strings.lbStateNotDownloaded
					: (new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(response.ResponseBody.LastSucessFullUpdateTime)).ToLocalTime().ToString("g");
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpResponse + "GetDownloadActiveTasks. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpResponse + "GetDownloadActiveTasks. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}

		protected void GetDownloadActiveTasksRequestHandler()
		{
			InteropCommandService.LogStack();

			try
			{
				var opCtx = new OperationContext(
					OperationContextName.GetActiveDownloadTasksCtx,
					false,
					() =>
					{
						var getDownloadActiveTasksRequest = new GetActiveDownloadTasksCommandRequest();

						return SerializationHelper.SerializeObjectToXmlString(
							new DownloadServerCommandRequestTemplate<GetActiveDownloadTasksCommandRequest>()
							{
								RequestBody = getDownloadActiveTasksRequest,
							});
					},
					GetDownloadActiveTasksResponseHandler);

				_operationDispatcher.ExecuteCommand(opCtx);
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "GetDownloadActiveTasks. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "GetDownloadActiveTasks. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}

		protected void GetDownloadActiveTasksResponseHandler(IOperationResult operationResult)
		{
			InteropCommandService.LogStack();

			try
			{
				if (operationResult == null)
				{
					throw new ArgumentNullException(typeof(IOperationResult).Name);
				}

				var syncOpResult = operationResult as SyncOperationResult;
				if (syncOpResult == null)
				{
					throw new ArgumentException(Strings.exceptionOpResultIsNotType + typeof(SyncOperationResult).Name);
				}

				var response = SerializationHelper.DeserializeObjectFromXmlString<DownloadServerCommandResponseTemplate<GetActiveDownloadTasksCommandResponse>>(syncOpResult.DtoResponseObjectXml);
				var activeDownloadTasks = response.ResponseBody.ActiveDownloadTasks;

				lock (_downloadTaskLock)
				{
					// A stub holding only TaskId is collected for every task the service reports,
					// tracked or not; the stubs serve only the outdated-task comparison below.
					var allActiveTasks = new List<DownloadTaskDomainModel>();
					// Bind currently active task in storage
					if (activeDownloadTasks.Count != 0)
					{
						activeDownloadTasks.ForEach(activeDownloadTaskInfo =>
						{
							allActiveTasks.Add(new DownloadTaskDomainModel() { TaskId = activeDownloadTaskInfo.TaskId });

							// The return inside the ForEach lambda skips just this task, leaving
							// already-tracked tasks untouched.
							if (_stateModel.DownloadTasksManager.TaskIsAlreadyAssigned(activeDownloadTaskInfo.TaskId))
							{
								return;
							}

							// A task started elsewhere is attached with an empty request body and
							// RunDownloadResponseHandler, so its progress replies update the task
							// like one started here; it is recorded only when the dispatcher
							// accepts the assignment.
							var opCtx = new OperationContext(
								OperationContextName.AssignDownloadTaskCtx,
								false,
								() =>
								{
									return string.Empty;
								},
								RunDownloadResponseHandler);
							opCtx.TaskId = activeDownloadTaskInfo.TaskId;

							if (_operationDispatcher.AssignActiveDownloadTask(opCtx))
							{
								InteropCommandService.LogDebug("Task has been assigned. Task id: " + activeDownloadTaskInfo.TaskId);

								var componentInfo = Components.Where(comp => comp.ComponentId == activeDownloadTaskInfo.DownloadComponent.ComponentId).FirstOrDefault();
								// The display name falls back to the service's short name when the
								// component is not in Components, and an empty initiator is shown
								// as CLI.
								var componentFullName = (componentInfo != null) ? componentInfo.DisplayName + "/" + componentInfo.SchemaDisplayVersion : activeDownloadTaskInfo.DownloadComponent.ShortName;
								var initiatorName = string.IsNullOrEmpty(activeDownloadTaskInfo.Initiator)
										? "CLI"
										: activeDownloadTaskInfo.Initiator;

								_stateModel.DownloadTasksManager.AddTask(
									new DownloadTaskDomainModel()
									{
										TaskId = activeDownloadTaskInfo.TaskId,
										TaskStartTime = activeDownloadTaskInfo.TaskStartTime,
										Initiator = initiatorName,
										ComponentId = activeDownloadTaskInfo.DownloadComponent.ComponentId,
										ComponentFullName = componentFullName,
									});

							}
						});
					}

					// Tracked tasks the service no longer reports are dropped, except those of
					// this session's initiator, which stay for their own response handler to end.
					// Example: tracked 1, 2 and 3 with the service reporting only 2 removes 1 and
					// 3 unless they belong to this session.
					var outdatedTasks = _stateModel.DownloadTasksManager.DownloadTasks
						.Except(allActiveTasks, new DownloadTaskComparer())
						.Where(task => task.Initiator != _stateModel.DownloadTasksManager.CurrentSessionTasksInitiator).ToList();
					_stateModel.DownloadTasksManager.RemoveTasks(outdatedTasks);
				}
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpResponse + "GetDownloadActiveTasks. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpResponse + "GetDownloadActiveTasks. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}

		protected void RunDownloadRequestHandler()
		{
			InteropCommandService.LogStack();

			var operationIsFailed = false;
			try
			{
				lock (_downloadTaskLock)
				{
					// Starts one download per component whose AutoDownload is set, under the same
					// lock and with the same bookkeeping as
					// DownloadPackagesForNewCheckedComponents; components with the flag cleared
					// get no request.
					foreach (var component in Components.Where(c => c.AutoDownload))
					{
						var opCtx = new OperationContext(
							OperationContextName.RunDownloadCtx,
							true,
							() =>
							{
								var runDownloadRequest = new StartDownloadCommandRequest()
								{
									ComponentId = component.ComponentId,
								};

								return SerializationHelper.SerializeObjectToXmlString(
									new DownloadServerCommandRequestTemplate<StartDownloadCommandRequest>()
									{
										RequestBody = runDownloadRequest,
									});
							},
							RunDownloadResponseHandler);

						_operationDispatcher.ExecuteCommand(opCtx);

						if (opCtx.TaskId != 0)
						{
							var componentFullName = component.DisplayName + "/" + component.SchemaDisplayVersion;
							LogOperationToJournal(
								Strings.journalEventLoadUpdates,
								Strings.journalOpStart + " " + Strings.journalComponent + " " + componentFullName,
								JournalStatus.Information);

							_stateModel.DownloadTasksManager.AddTask(
								new DownloadTaskDomainModel()
								{
									TaskId = opCtx.TaskId,
									TaskStartTime = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds,
									Initiator = _stateModel.DownloadTasksManager.CurrentSessionTasksInitiator,
									ComponentId = component.ComponentId,
									ComponentFullName = componentFullName,
								});
						}
					}
				}
			}
			catch (InvalidOperationException opEx)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpRequest + "RunDownload. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpRequest + "RunDownload. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}

			if (operationIsFailed)
			{
				LogOperationToJournal(Strings.journalEventLoadUpdates, Strings.journalInternalError, JournalStatus.Information);
			}
		}

		protected void RunDownloadResponseHandler(IOperationResult operationResult)
		{
			InteropCommandService.LogStack();

			var operationIsFailed = false;
			long responseTaskId = 0;
			try
			{
				// A null result or one that is not an AsyncOperationResult is thrown and caught
				// below, marking the operation failed; the query handlers instead require a
				// SyncOperationResult.
				if (operationResult == null)
				{
					throw new ArgumentNullException(typeof(IOperationResult).Name);
				}

				var asyncOpResult = operationResult as AsyncOperationResult;
				if (asyncOpResult == null)
				{
					throw new ArgumentException(Strings.exceptionOpResultIsNotType + typeof(AsyncOperationResult).Name);
				}

				// A zero TaskId means the start itself failed: the error goes to the journal and
				// the return skips all task bookkeeping, including UpdateActiveTasksInfo at the
				// end.
				if (asyncOpResult.TaskId == 0)
				{
					LogOperationToJournal(Strings.journalEventLoadUpdates, Strings.journalOpFinishError + Environment.NewLine + CreateOperationErrorInfo(asyncOpResult.ErrorCode, asyncOpResult.ErrorDescription), JournalStatus.Error);

					return;
				}

				// Update DownloadTasks entry
				lock (_downloadTaskLock)
				{
					DownloadTaskDomainModel endedTaskInfo = null;
					var componentFullName = string.Empty;
					// Captured before the loop so the catch path below can mark the right task
					// Failed; if the exception comes before this assignment it stays 0.
					responseTaskId = asyncOpResult.TaskId;
					_stateModel.DownloadTasksManager.ForEachTask(task =>
					{
						if (task.TaskId == asyncOpResult.TaskId)
						{
							componentFullName = task.ComponentFullName;
							switch (asyncOpResult.AsyncStatus)
							{
								// Completed and Failed both pin the task at 100 percent and
								// remember it for removal after the loop, so the collection is not
								// changed while ForEachTask walks it.
								case AsyncOperationStatus.Completed:
									task.TaskState = DownloadTaskState.Completed;
									task.DownloadPercentage = 100;
									endedTaskInfo = task;
									LogOperationToJournal(Strings.journalEventLoadUpdates, Strings.journalOpFinishSuccess + " " + Strings.journalComponent + " " + componentFullName, JournalStatus.Information);
									break;
								case AsyncOperationStatus.Failed:
									task.TaskState = DownloadTaskState.Failed;
									task.DownloadPercentage = 100;
									endedTaskInfo = task;
									LogOperationToJournal(Strings.journalEventLoadUpdates, Strings.journalOpFinishError + " " + Strings.journalComponent + " " + componentFullName + Environment.NewLine + CreateOperationErrorInfo(asyncOpResult.ErrorCode, asyncOpResult.ErrorDescription), JournalStatus.Error);
									break;
								case AsyncOperationStatus.Partial:
									var response = SerializationHelper.DeserializeObjectFromXmlString<DownloadServerCommandResponseTemplate<StartDownloadCommandResponse>>(asyncOpResult.DtoResponseObjectXml);
									task.TaskState = DownloadTaskState.Running;
									task.CurrentBytes = response.InProgressData.CurrentValue;
									task.TotalBytes = response.InProgressData.MaxValue;
									// While running, progress is the byte ratio scaled by 90, so
									// it reaches at most 90 when current equals total and the full
									// 100 is set only when the task ends; a total of 0 shows 0
									// instead of dividing by zero.
									task.DownloadPercentage = (task.TotalBytes == 0) ? 0 : ((task.CurrentBytes / task.TotalBytes) * 90);
									break;
							}
						}
					});

					if (endedTaskInfo != null)
					{
						_stateModel.DownloadTasksManager.RemoveTask(endedTaskInfo.TaskId);
					}
				}
			}
			catch (InvalidOperationException opEx)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpResponse + "RunDownload. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpResponse + "RunDownload. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}

			if (operationIsFailed)
			{
				LogOperationToJournal(Strings.journalEventLoadUpdates, Strings.journalInternalError, JournalStatus.Information);

				// After a processing error the task stays tracked but is forced to Failed at 100
				// percent instead of being removed.
				lock (_downloadTaskLock)
				{
					_stateModel.DownloadTasksManager.ForEachTask(task =>
					{
						if (task.TaskId == responseTaskId)
						{
							task.TaskState = DownloadTaskState.Failed;
							task.DownloadPercentage = 100;
						}
					});
				}
			}

			// Reached on every path except the zero-TaskId return.
			_stateModel.DownloadTasksManager.UpdateActiveTasksInfo();
		}

		private async Task GetDownloadPackagesRequestHandlerAsync()
		{
			InteropCommandService.LogStack();

			// Task.Run moves the request and its reply handling off the calling thread; the await
			// completes once GetDownloadPackagesRequestHandler returns.
			await Task.Run(
				() =>
				{
					GetDownloadPackagesRequestHandler();
				});
		}

		protected void GetDownloadPackagesRequestHandler()
		{
			InteropCommandService.LogStack();

			try
			{
				var opCtx = new OperationContext(
					OperationContextName.GetComponentPackagesCtx,
					false,
					() =>
					{
						var getDownloadPackagesRequest = new GetDownloadPackagesCommandRequest();

						return SerializationHelper.SerializeObjectToXmlString(
							new DownloadServerCommandRequestTemplate<GetDownloadPackagesCommandRequest>()
							{
								RequestBody = getDownloadPackagesRequest,
							});
					},
					GetDownloadPackagesResponseHandler);

				// Read-only queries like this one log failures but write no journal entry.
				_operationDispatcher.ExecuteCommand(opCtx);
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "GetDownloadPackages. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "GetDownloadPackages. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}

		protected void GetDownloadPackagesResponseHandler(IOperationResult operationResult)
		{
			InteropCommandService.LogStack();

			try
			{
				if (operationResult == null)
				{
					throw new ArgumentNullException(typeof(IOperationResult).Name);
				}

				var syncOpResult = operationResult as SyncOperationResult;
				if (syncOpResult == null)
				{
					throw new ArgumentException(Strings.exceptionOpResultIsNotType + typeof(SyncOperationResult).Name);
				}

				var response = SerializationHelper.DeserializeObjectFromXmlString<DownloadServerCommandResponseTemplate<GetDownloadPackagesCommandResponse>>(syncOpResult.DtoResponseObjectXml);

				var actualPackages = new List<DownloadPackageInfoDomainModel>();
				// Packages are merged, not replaced: an entry already in the component's list is
				// reused unchanged, and a new one gets the size divided by 1024 (2048 becomes 2)
				// and Installed or Failed by whether its file exists. Packages for components not
				// in Components are logged as warnings and skipped.
				foreach (var packageInfo in response.ResponseBody.DownloadPackages)
				{
					var componentInfo = Components.FirstOrDefault(info => info.ComponentId == packageInfo.ComponentId);
					if (componentInfo != null)
					{
						InteropCommandService.LogInfo(string.Format("Package file name: {0}", packageInfo.FileName));

						var componentPackageInfo = componentInfo.Packages.FirstOrDefault(packInfo => packInfo.PackageId == packageInfo.PackageId);
						if (componentPackageInfo == null)
						{
							componentPackageInfo = new DownloadPackageInfoDomainModel
							{
								PackageId = packageInfo.PackageId,
								ComponentId = packageInfo.ComponentId,
								Name = packageInfo.FileName,
								Version = packageInfo.Version,
								DownloadDate = packageInfo.DownloadDate,
								Size = packageInfo.Size / 1024d,
								DisplayProductName = PathHelper.GetFileNameWithExtension(packageInfo.FileName),
								Status = File.Exists(packageInfo.FileName) ? PackageStatus.Installed : PackageStatus.Failed,
							};

							componentInfo.Packages.Add(componentPackageInfo);
						}

						actualPackages.Add(componentPackageInfo);
					}
					else
					{
						InteropCommandService.LogWarn($"Obtained package for non-existing component. Package file name: {packageInfo.FileName}, component Id: {packageInfo.ComponentId}");
					}
				}
				
				// Anything in a component's list that the service did not report, judged by
				// PackageEqualityComparer, is removed, so an empty reply empties every list;
				// ToList copies the difference first so removing does not disturb the enumeration.
				foreach (var componentInfo in Components)
				{
					foreach (var outdatedVersion in componentInfo.Packages.Except(actualPackages, new PackageEqualityComparer()).ToList())
					{
						InteropCommandService.LogDebug($"Diff: {outdatedVersion.Name}");
						componentInfo.Packages.Remove(outdatedVersion);
					}
				}
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpResponse + "GetDownloadPackages. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpResponse + "GetDownloadPackages. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}

		private async Task GetCurrentPackageForEachComponentAsync()
		{
			InteropCommandService.LogStack();

			await Task.Run(
				() =>
				{
					GetCurrentPackageForEachComponent();
				});
		}

		protected void GetCurrentPackageForEachComponent()
		{
			InteropCommandService.LogStack();

			// One request per component; each reply is handled separately by
			// GetCurrentPackageForComponentResponseHandler.
			foreach (var component in Components)
			{
				GetCurrentPackageForComponentRequestHandler(component.ComponentId);
			}
		}

		protected void GetCurrentPackageForComponentRequestHandler(uint componentId)
		{
			InteropCommandService.LogStack();

			try
			{
				var opCtx = new OperationContext(
					OperationContextName.GetComponentCurrentPackageCtx,
					false,
					() =>
					{
						var getCurrentPackageRequest = new GetCurrentDownloadPackageCommandRequest()
						{
							ComponentId = componentId,
						};

						return SerializationHelper.SerializeObjectToXmlString(
							new DownloadServerCommandRequestTemplate<GetCurrentDownloadPackageCommandRequest>()
							{
								RequestBody = getCurrentPackageRequest,
							});
					},
					GetCurrentPackageForComponentResponseHandler);

				_operationDispatcher.ExecuteCommand(opCtx);
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "GetCurrentPackageForComponent. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "GetCurrentPackageForComponent. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}

		protected void GetCurrentPackageForComponentResponseHandler(IOperationResult operationResult)
		{
			InteropCommandService.LogStack();

			try
			{
				if (operationResult == null)
				{
					throw new ArgumentNullException(typeof(IOperationResult).Name);
				}

				var syncOpResult = operationResult as SyncOperationResult;
				if (syncOpResult == null)
				{
					throw new ArgumentException(Strings.exceptionOpResultIsNotType + typeof(SyncOperationResult).Name);
				}

				var response = SerializationHelper.DeserializeObjectFromXmlString<DownloadServerCommandResponseTemplate<GetCurrentDownloadPackageCommandResponse>>(syncOpResult.DtoResponseObjectXml);
				var currentPackageInfo = response.ResponseBody.DownloadPackage;

				// A reply with no current package leaves the component's statuses as they are.
				if (currentPackageInfo != null)
				{
					var componentInfo = Components.FirstOrDefault(comp => comp.ComponentId == currentPackageInfo.ComponentId);
					if (componentInfo != null)
					{
						var componentPackageInfo = componentInfo.Packages.FirstOrDefault(package => package.PackageId == currentPackageInfo.PackageId);
						// The current package is added if missing, or its status refreshed, as
						// Active when its file exists and Failed otherwise; every other package
						// becomes Installed or Failed the same way. Example: packages 1, 2 and 3
						// with 2 current and all files present end as Installed, Active,
						// Installed.
						if (componentPackageInfo == null)
						{
							componentInfo.Packages.Add(new DownloadPackageInfoDomainModel
							{
								ComponentId = currentPackageInfo.ComponentId,
								PackageId = currentPackageInfo.PackageId,
								DisplayProductName = PathHelper.GetFileNameWithExtension(currentPackageInfo.FileName),
								DownloadDate = currentPackageInfo.DownloadDate,
								Name = currentPackageInfo.FileName,
								Size = currentPackageInfo.Size / 1024d,
								Status = File.Exists(currentPackageInfo.FileName) ? PackageStatus.Active : PackageStatus.Failed,
								Version = currentPackageInfo.Version,
							});
						}
						else
						{
							componentPackageInfo.Status = File.Exists(componentPackageInfo.Name) ? PackageStatus.Active : PackageStatus.Failed;
						}

						foreach (var package in componentInfo.Packages)
						{
							if (package.PackageId != currentPackageInfo.PackageId)
							{
								package.Status = File.Exists(package.Name) ? PackageStatus.Installed : PackageStatus.Failed;
							}
						}
					}
				}
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpResponse + "GetCurrentPackageForComponent. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpResponse + "GetCurrentPackageForComponent. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}

		protected void DeletePackageRequestHandler()
		{
			InteropCommandService.LogStack();

			var operationIsFailed = false;
			try
			{
				if (SelectedPackage != null)
				{
					// Same confirm-then-send flow as rollback, and the lambda likewise reads
					// SelectedPackage when it runs; the journal's component name stays empty if
					// the package's component is not in Components.
					var result = _dialogService.ShowDialog<ConfirmationDialogModel>(
						new ConfirmationDialogModel()
						{
							Title = Strings.dialogDeleteUpdatesTitle,
							InformationText = Strings.dialogDeleteUpdatesQuestion + " " + SelectedPackage.DisplayProductName + "?"
						});

					if (result == false)
					{
						return;
					}

					var opCtx = new OperationContext(
						OperationContextName.DeleteDownloadPackageCtx,
						true,
						() =>
						{
							var deletePackageRequest = new DeleteDownloadPackageCommandRequest()
							{
								PackageId = SelectedPackage.PackageId,
							};

							return SerializationHelper.SerializeObjectToXmlString(
								new DownloadServerCommandRequestTemplate<DeleteDownloadPackageCommandRequest>()
								{
									RequestBody = deletePackageRequest,
								});
						},
						DeletePackageResponseHandler);

					var componentFullName = string.Empty;
					var componentInfo = Components.FirstOrDefault(c => c.ComponentId == SelectedPackage.ComponentId);
					if (componentInfo != null)
					{
						componentFullName = componentInfo.DisplayName + "/" + componentInfo.SchemaDisplayVersion;
					}

					LogOperationToJournal(
						Strings.journalEventDeletePackage,
						Strings.journalOpStart + " " + Strings.journalUpdatePackage + SelectedPackage.Version + ", " + Strings.journalComponent + " " + componentFullName,
						JournalStatus.Information);
					
					_operationDispatcher.ExecuteCommand(opCtx);
				}
			}
			catch (InvalidOperationException opEx)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpRequest + "DeletePackage. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpRequest + "DeletePackage. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}

			if (operationIsFailed)
			{
				LogOperationToJournal(Strings.journalEventDeletePackage, Strings.journalInternalError, JournalStatus.Information);
			}
		}

		protected void DeletePackageResponseHandler(IOperationResult operationResult)
		{
			InteropCommandService.LogStack();

			var operationCompleteWithErrors = false;
			var operationIsFailed = false;
			try
			{
				if (operationResult == null)
				{
					throw new ArgumentNullException(typeof(IOperationResult).Name);
				}

				var asyncOpResult = operationResult as AsyncOperationResult;
				if (asyncOpResult == null)
				{
					throw new ArgumentException(Strings.exceptionOpResultIsNotType + typeof(AsyncOperationResult).Name);
				}

				// On completion both package lists are reloaded so the components follow what the
				// service now reports; on failure the error dialog follows after the try.
				switch (asyncOpResult.AsyncStatus)
				{
					case AsyncOperationStatus.Completed:
						LogOperationToJournal(Strings.journalEventDeletePackage, Strings.journalOpFinishSuccess, JournalStatus.Information);

						GetDownloadPackagesRequestHandler();
						GetCurrentPackageForEachComponent();
						break;
					case AsyncOperationStatus.Failed:
						operationCompleteWithErrors = true;

						LogOperationToJournal(Strings.journalEventDeletePackage, Strings.journalOpFinishError + Environment.NewLine + CreateOperationErrorInfo(asyncOpResult.ErrorCode, asyncOpResult.ErrorDescription), JournalStatus.Error);
						break;
				}
			}
			catch (InvalidOperationException opEx)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpResponse + "DeletePackage. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpResponse + "DeletePackage. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}

			if (operationCompleteWithErrors)
			{
				_dialogService.ShowDialog<InformationDialogModel>(
					new InformationDialogModel()
					{
						Title = Strings.dialogDeleteUpdatesError,
						InformationText = Strings.dialogDeleteUpdatesErrorInfo,
					});
			}

			if (operationIsFailed)
			{
				LogOperationToJournal(Strings.journalEventDeletePackage, Strings.journalInternalError, JournalStatus.Information);
			}

		}

		protected void RegisterComponentsRequestHandler()
		{
			InteropCommandService.LogStack();

			try
			{
				var opCtx = new OperationContext(
					OperationContextName.RegisterComponentsCtx,
					false,
					() =>
					{
						var components = new List<ComponentDto>();

						// The registration list is built from the locally available components,
						// not from Components: a match on suite, schema and short name keeps the
						// user's AutoDownload, and an unmatched one defaults to true.
						foreach (var availableComponent in ComponentNamesStorage.Instance.GetAvailableComponents())
						{
							var viewComponent = Components.FirstOrDefault(
								comp => (comp.SuiteShortName == availableComponent.SuiteShortName
									&& comp.SchemaShortVersion == availableComponent.SchemaShortVersion
									&& comp.ShortName == availableComponent.ShortName));

							var autoDownload = (viewComponent != null) ? viewComponent.AutoDownload : true;
							components.Add(new ComponentDto()
							{
								SuiteName = availableComponent.SuiteShortName,
								ShortName = availableComponent.ShortName,
								SchemaVersion = availableComponent.SchemaShortVersion,
								AutoDownload = autoDownload

							});
						}

						var registerComponentsRequest = new RegisterComponentsCommandRequest()
						{
							Components = components
						};

						return SerializationHelper.SerializeObjectToXmlString(
							new DownloadServerCommandRequestTemplate<RegisterComponentsCommandRequest>() { RequestBody = registerComponentsRequest });
					},
					RegisterComponentsResponseHandler);

				// The start entry is journaled before the command runs;
				// RegisterComponentsResponseHandler writes the finish or error entry.
				LogOperationToJournal(Strings.journalEventRegisterComponents, Strings.journalOpStart, JournalStatus.Information);

				_operationDispatcher.ExecuteCommand(opCtx);
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "RegisterComponents. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "RegisterComponents. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}

		protected void RegisterComponentsResponseHandler(IOperationResult operationResult)
		{
			InteropCommandService.LogStack();

			var operationIsFailed = false;
			try
			{
				if (operationResult == null)
				{
					throw new ArgumentNullException(typeof(IOperationResult).Name);
				}

				var syncOpResult = operationResult as SyncOperationResult;
				if (syncOpResult == null)
				{
					throw new ArgumentException(Strings.exceptionOpResultIsNotType + typeof(SyncOperationResult).Name);
				}

				var response = SerializationHelper.DeserializeObjectFromXmlString<DownloadServerCommandResponseTemplate<RegisterComponentsCommandResponse>>(syncOpResult.DtoResponseObjectXml);

				// A non-zero RetCode is a service-side failure and goes to the journal with its
				// code and description; no dialog is shown.
				if (response.RetCode != 0)
				{
					LogOperationToJournal(Strings.journalEventRegisterComponents, Strings.journalOpFinishError + Environment.NewLine + CreateOperationErrorInfo(response.RetCode, response.Description), JournalStatus.Error);
				}
				else
				{
					LogOperationToJournal(Strings.journalEventRegisterComponents, Strings.journalOpFinishSuccess, JournalStatus.Information);
				}
			}
			catch (InvalidOperationException opEx)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpResponse + "RegisterComponents. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				operationIsFailed = true;

				string errorMessage = Strings.exceptionProcessOpResponse + "RegisterComponents. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}

			if (operationIsFailed)
			{
				LogOperationToJournal(Strings.journalEventRegisterComponents, Strings.journalInternalError, JournalStatus.Information);
			}
		}

		private async Task GetRegisteredComponentsRequestHandlerAsync()
		{
			InteropCommandService.LogStack();

			await Task.Run(
				() =>
				{
					GetRegisteredComponentsRequestHandler();
				});
		}

		protected void GetRegisteredComponentsRequestHandler()
		{
			InteropCommandService.LogStack();

			try
			{
				var opCtx = new OperationContext(
					OperationContextName.GetRegisteredComponentsCtx,
					false,
					() =>
					{
						var getComponentsRequest = new GetRegisteredComponentsCommandRequest();

						return SerializationHelper.SerializeObjectToXmlString(
							new DownloadServerCommandRequestTemplate<GetRegisteredComponentsCommandRequest>()
							{
								RequestBody = getComponentsRequest
							});
					},
					GetRegisteredComponentsResponseHandler);

				_operationDispatcher.ExecuteCommand(opCtx);
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "GetRegisteredComponents. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "GetRegisteredComponents. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}

		protected void GetRegisteredComponentsResponseHandler(IOperationResult operationResult)
		{
			InteropCommandService.LogStack();

			try
			{
				if (operationResult == null)
				{
					throw new ArgumentNullException(typeof(IOperationResult).Name);
				}

				var syncOpResult = operationResult as SyncOperationResult;
				if (syncOpResult == null)
				{
					throw new ArgumentException(Strings.exceptionOpResultIsNotType + typeof(SyncOperationResult).Name);
				}

				var response = SerializationHelper.DeserializeObjectFromXmlString<DownloadServerCommandResponseTemplate<GetRegisteredComponentsCommandResponse>>(syncOpResult.DtoResponseObjectXml);

				// Components are only added or updated here, never removed: an unknown id is added
				// only when ComponentNamesStorage lists it as available, with display names looked
				// up there, and a known id just takes the server's AutoDownload.
				foreach (var componentInfo in response.ResponseBody.Components)
				{
					var existComponent =
						Components.Where(info => info.ComponentId == componentInfo.ComponentId).FirstOrDefault();

					if (existComponent == null)
					{
						if (ComponentNamesStorage.Instance.IsComponentAvailable(componentInfo.SuiteName, componentInfo.ShortName, componentInfo.SchemaVersion))
						{
							var componentDomainModel = new ComponentInfoDomainModel();
							// Assignments from the server are made inside an Untrack scope for the
							// component, which the using block closes before the next component is
							// handled.
							using (UntrackedContext<ComponentInfoDomainModel>.Untrack(componentDomainModel))
							{
								componentDomainModel.ComponentId = componentInfo.ComponentId;
								componentDomainModel.SuiteShortName = componentInfo.SuiteName;
								componentDomainModel.SuiteDisplayName = ComponentNamesStorage.Instance.GetSuiteDisplayName(componentInfo.SuiteName);
								componentDomainModel.ShortName = componentInfo.ShortName;
								componentDomainModel.DisplayName = ComponentNamesStorage.Instance.GetComponentDisplayName(componentInfo.SuiteName, componentInfo.ShortName);
								componentDomainModel.SchemaShortVersion = componentInfo.SchemaVersion;
								componentDomainModel.SchemaDisplayVersion = ComponentNamesStorage.Instance.GetSchemaDisplayName(componentInfo.SuiteName, componentInfo.ShortName, componentInfo.SchemaVersion);
								componentDomainModel.AutoDownload = componentInfo.AutoDownload;

								Components.Add(componentDomainModel);
							}
						}
					}
					else
					{
						using (UntrackedContext<ComponentInfoDomainModel>.Untrack(existComponent))
						{
							existComponent.AutoDownload = componentInfo.AutoDownload;
						}
					}
				}

				InteropCommandService.LogInfo("Create components state backup.");
				// The snapshot is refreshed after every successful merge so later
				// UpdateComponentsInfo diffs start from the server's state.
				MakeComponentsBackupState();
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpResponse + "GetRegisteredComponents. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpResponse + "GetRegisteredComponents. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "Semantically it makes sense")]
		protected void UpdateComponentsInfo()
		{
			InteropCommandService.LogStack();

			UpdateComponentsInfoRequestHandler();
		}

		protected void UpdateComponentsInfoRequestHandler()
		{
			InteropCommandService.LogStack();

			try
			{
				var opCtx = new OperationContext(
					OperationContextName.UpdateComponentsInfoCtx,
					false,
					() =>
					{
						var components = new List<ComponentDto>();

						// Every component is sent with its id and current AutoDownload, not only
						// the changed ones.
						foreach (var componentInfo in Components)
						{
							var component = new ComponentDto()
							{
								ComponentId = componentInfo.ComponentId,
								SuiteName = componentInfo.SuiteShortName,
								SchemaVersion = componentInfo.SchemaShortVersion,
								ShortName = componentInfo.ShortName,
								AutoDownload = componentInfo.AutoDownload
							};

							components.Add(component);
						}

						var updateComponentsInfoRequest = new UpdateComponentsInfoCommandRequest()
						{
							Components = components
						};

						return SerializationHelper.SerializeObjectToXmlString(
							new DownloadServerCommandRequestTemplate<UpdateComponentsInfoCommandRequest>() { RequestBody = updateComponentsInfoRequest });
					},
					UpdateComponentsInfoResponseHandler);

				_operationDispatcher.ExecuteCommand(opCtx);
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "UpdateComponentsInfo. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpRequest + "UpdateComponentsInfo. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}

		protected void UpdateComponentsInfoResponseHandler(IOperationResult operationResult)
		{
			InteropCommandService.LogStack();

			try
			{
				if (operationResult == null)
				{
					throw new ArgumentNullException(typeof(IOperationResult).Name);
				}

				// The reply content is not read beyond the null check. Components the
				// ComponentAutoDownloadComparer finds no match for in the snapshot count as
				// changed: an unchecked one moves from the download list to the remove list, a
				// checked one the other way, and ComponentId lookups keep each list free of
				// duplicates. Example: A switched off and B on gives remove A and download B.
				foreach (var diff in Components.Except(LastSavedComponents, new ComponentAutoDownloadComparer()))
				{
					if (diff.AutoDownload == false)
					{
						var forDelete = NewComponentsForDownloadPackages.Where(comp => comp.ComponentId == diff.ComponentId).FirstOrDefault();
						if (forDelete != null)
						{
							NewComponentsForDownloadPackages.Remove(forDelete);
						}

						var exist = NewComponentsForRemovePackages.Where(comp => comp.ComponentId == diff.ComponentId).FirstOrDefault();
						if (exist == null)
						{
							NewComponentsForRemovePackages.Add(diff);
						}
					}
					else
					{
						var delItem = NewComponentsForRemovePackages.Where(comp => comp.ComponentId == diff.ComponentId).FirstOrDefault();
						if (delItem != null)
						{
							NewComponentsForRemovePackages.Remove(delItem);
						}

						var exist = NewComponentsForDownloadPackages.Where(comp => comp.ComponentId == diff.ComponentId).FirstOrDefault();
						if (exist == null)
						{
							NewComponentsForDownloadPackages.Add(diff);
						}
					}
				}

				// Listeners hear only about non-empty lists here; the empty state is announced by
				// the cancel and execute handlers.
				if (NewComponentsForDownloadPackages.Count != 0)
				{
					_ea.Trigger(new NewComponentsForDownloadExistEvent() { IsExist = true });
				}

				if (NewComponentsForRemovePackages.Count != 0)
				{
					_ea.Trigger(new NewComponentsForRemoveExistEvent() { IsExist = true });
				}

				// The snapshot is taken last, so the next update does not queue the same change
				// twice.
				MakeComponentsBackupState();
			}
			catch (InvalidOperationException opEx)
			{
				string errorMessage = Strings.exceptionProcessOpResponse + "UpdateComponentsInfo. " + Strings.exceptionReason + opEx.Message;
				LogException(errorMessage);
			}
			catch (Exception ex)
			{
				string errorMessage = Strings.exceptionProcessOpResponse + "UpdateComponentsInfo. " + Strings.exceptionReason + ex.Message;
				LogException(errorMessage);
			}
		}
	}
}
