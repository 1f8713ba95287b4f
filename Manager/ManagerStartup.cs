/*
 * Brings the program up and down in a fixed order. The native module is initialized first, then
 * each operation name is mapped to its interop handler, then the shared state, the journal and the
 * two view models are created and wired through one event aggregator. Start returns error text
 * instead of throwing and leaves the properties null, so Stop must only follow a successful Start.
 * Stop halts the statistics and folder watches before audit and logging are stopped and the module
 * is unloaded.
 */
using UssManagement.Events;
using UssManagement.Localization;
using UssManagement.Models;
using UssManagement.ViewModels;

namespace UssManagement
{
    /// <summary>
    /// Start and stop of the program, without WPF types: the WPF App calls it
    /// </summary>
    public class ManagerStartup
    {
        /// <summary>
        /// One interop service instance backs every registered handler and the final unload.
        /// </summary>
        private readonly InteropCommandService _interop = new InteropCommandService();

        public JournalViewModel Journal { get; private set; }

        public StateDomainModel State { get; private set; }

        public ConfigurationViewModel Configuration { get; private set; }

        public ComponentViewModel Components { get; private set; }

        /// <summary>
        /// Initializes the native module, registers the operations and creates the view models
        /// </summary>
        /// <returns>Error text if the native module was not initialized, else null</returns>
        public string Start(IDialogService dialogService)
        {
            // Filled by the native call through ref and read only when the result is nonzero.
            var errorDescription = string.Empty;
            var result = _interop.InitializeModule(ref errorDescription);
            // Any nonzero code is a failure: for example, result 5 gives
            // exceptionErrorAppInitialization formatted with 5 and the returned description.
            if (result != 0)
            {
                return string.Format(Strings.exceptionErrorAppInitialization, result, errorDescription);
            }

            // Nine operations are registered as sync handlers here and four below as async
            // handlers.
            OperationHandlerStorage.RegisterSyncContextHandler(OperationContextName.GetConfigurationCtx, _interop.GetConfiguration);
            OperationHandlerStorage.RegisterSyncContextHandler(OperationContextName.SetConfigurationCtx, _interop.SetConfiguration);
            OperationHandlerStorage.RegisterSyncContextHandler(OperationContextName.RegisterComponentsCtx, _interop.RegisterComponents);
            OperationHandlerStorage.RegisterSyncContextHandler(OperationContextName.GetRegisteredComponentsCtx, _interop.GetRegisteredComponents);
            OperationHandlerStorage.RegisterSyncContextHandler(OperationContextName.GetComponentPackagesCtx, _interop.GetComponentDownloadPackages);
            OperationHandlerStorage.RegisterSyncContextHandler(OperationContextName.GetComponentCurrentPackageCtx, _interop.GetComponentCurrentPackage);
            OperationHandlerStorage.RegisterSyncContextHandler(OperationContextName.UpdateComponentsInfoCtx, _interop.UpdateComponentsInfo);
            OperationHandlerStorage.RegisterSyncContextHandler(OperationContextName.GetActiveDownloadTasksCtx, _interop.GetActiveDownloadTasks);
            OperationHandlerStorage.RegisterSyncContextHandler(OperationContextName.GetLastSucessUpdateTimeCtx, _interop.GetLastSuccessfulUpdateTime);
            OperationHandlerStorage.RegisterAsyncContextHandler(OperationContextName.RunDownloadCtx, _interop.RunDownload);
            OperationHandlerStorage.RegisterAsyncContextHandler(OperationContextName.CheckConnectionCtx, _interop.CheckConnection);
            OperationHandlerStorage.RegisterAsyncContextHandler(OperationContextName.RollbackDownloadCtx, _interop.RollbackDownload);
            OperationHandlerStorage.RegisterAsyncContextHandler(OperationContextName.DeleteDownloadPackageCtx, _interop.DeleteDownloadPackage);

            // Both view models share this aggregator and the same State and Journal instances.
            var ea = new EventAggregator();
            Journal = new JournalViewModel(dialogService);
            State = new StateDomainModel();
            Configuration = new ConfigurationViewModel(State, Journal, ea, dialogService);
            Components = new ComponentViewModel(State, Journal, ea, dialogService);
            ea.Register(Configuration);
            ea.Register(Components);

            // The statistics subscription and the packages folder watch begin only once both view
            // models exist and are registered.
            Components.CreateStatisticsSubscribtion();
            Components.StartWatchForDownloadPackages();
            return null;
        }

        /// <summary>
        /// Stops the statistics and the packages folder watch, then unloads the native module
        /// </summary>
        public void Stop()
        {
            State.StopWatchStatistics();
            Components.StopWatchForDownloadPackages();
            _interop.StopAuditAndLogging();
            _interop.UnloadModule();
        }
    }
}
