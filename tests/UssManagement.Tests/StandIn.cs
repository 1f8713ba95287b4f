/*
 * Supplies what every test builds on. StandIn starts the manager once per run, then gives each
 * Program a new home folder and re-initializes the module there. TestDispatcher runs operations
 * through OperationHandlerStorage: sync results go straight to the context's handler, while async
 * results from the module's callbacks queue until RunUntil delivers them on the test thread.
 * Program joins one state, journal, aggregator, dialog service and dispatcher for the view models
 * it creates. Parallel tests are disabled because the home folder is a process-wide environment
 * variable and the dispatcher's collections are static.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UssManagement.Events;
using UssManagement.Models;
using UssManagement.ViewModels;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UssManagement.Tests
{
    /// <summary>
    /// The stand-in for SNS.ds_proxy.dll with the program started once on it, then a new folder for each test
    /// </summary>
    public static class StandIn
    {
        /// <summary>
        /// Null until the first UseNewHome. The started manager is then kept for the rest of the
        /// run, and StartupTests reads its Components.
        /// </summary>
        public static ManagerStartup Started;

        public static string UseNewHome()
        {
            // The first call starts the manager on a folder of its own, and Start must return
            // null.
            if (Started == null)
            {
                SetNewHome();
                Started = new ManagerStartup();
                Assert.Null(Started.Start(new TestDialogService()));
            }

            // Every call, the first included, then switches to a fresh folder and re-initializes
            // the module there, expecting 0. This way each Program works in a folder no other test
            // used.
            var home = SetNewHome();
            var error = string.Empty;
            Assert.Equal(0, new InteropCommandService().InitializeModule(ref error));
            return home;
        }

        private static string SetNewHome()
        {
            // A GUID without hyphens makes each folder name unique under the temp path. The
            // environment variable is process-wide.
            var home = Path.Combine(Path.GetTempPath(), "uss-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("SNS_DS_PROXY_HOME", home);
            return home;
        }
    }

    /// <summary>
    /// Operation dispatcher of the tests: runs each operation through OperationHandlerStorage and hands its result
    /// to the context's response handler on the test's thread, as the WPF dispatcher does on the UI thread
    /// (OperationContext.ProcessResult names WPF types, which Mono can't load).
    /// </summary>
    public class TestDispatcher : IOperationDispatcher
    {
        /// <summary>
        /// The context's private response handler, reached by reflection so that results can be
        /// delivered without OperationContext.ProcessResult.
        /// </summary>
        private static readonly FieldInfo ResponseHandler = typeof(OperationContext).GetField("_responseHandler", BindingFlags.NonPublic | BindingFlags.Instance);
        /// <summary>
        /// Async contexts by task id, awaiting their callbacks. Locking this dictionary guards it
        /// and the id assignment alike.
        /// </summary>
        private static readonly Dictionary<long, OperationContext> Running = new Dictionary<long, OperationContext>();
        /// <summary>
        /// Results from the module's callbacks, possibly added on other threads, wait here until
        /// RunUntil takes them.
        /// </summary>
        private static readonly BlockingCollection<Tuple<OperationContext, IOperationResult>> Results = new BlockingCollection<Tuple<OperationContext, IOperationResult>>();
        /// <summary>
        /// The callbacks sit in static fields, so the delegates passed to the module stay
        /// referenced for the whole run.
        /// </summary>
        private static readonly InteropCommandService.AsyncCommandCallbackCompleted Completed = (id, xml) => Enqueue(id, AsyncOperationStatus.Completed, 0, string.Empty, xml);
        private static readonly InteropCommandService.AsyncCommandCallbackFailed Failed = (id, code, description) => Enqueue(id, AsyncOperationStatus.Failed, code, description, string.Empty);
        /// <summary>
        /// Notifications become Partial results, which leave the context registered for later
        /// progress and completion.
        /// </summary>
        private static readonly InteropCommandService.AsyncCommandCallbackNotify Notify = (id, xml) => Enqueue(id, AsyncOperationStatus.Partial, 0, string.Empty, xml);

        public void ExecuteCommand(OperationContext context)
        {
            // Starting and registering under one lock means a callback can't miss its context,
            // because Enqueue takes the same lock.
            if (context.IsAsync())
            {
                lock (Running)
                {
                    context.TaskId = OperationHandlerStorage.ExecuteAsync(context, Completed, Failed, Notify);
                    Running[context.TaskId] = context;
                }
            }
            else
            {
                // Sync operations are handled at once on the calling thread, with the return code
                // as HResult.
                var responseXml = string.Empty;
                var result = OperationHandlerStorage.ExecutSync(context, ref responseXml);
                Handle(context, new SyncOperationResult { HResult = result, DtoResponseObjectXml = responseXml });
            }
        }

        public bool AssignActiveDownloadTask(OperationContext context)
        {
            lock (Running)
            {
                // Reattaches the callbacks to a download already running in the module. The
                // context is registered for results only when that succeeds.
                var assigned = InteropCommandService.AssignActiveDownloadTask(context.TaskId, Completed, Failed, Notify);
                if (assigned)
                {
                    Running[context.TaskId] = context;
                }

                return assigned;
            }
        }

        /// <summary>
        /// Hands the results of the async operations to their handlers until the condition holds
        /// </summary>
        public static void RunUntil(Func<bool> condition)
        {
            // The test fails after 30 seconds. Each wait for a result lasts at most 50 ms, so the
            // condition is rechecked often.
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < deadline, "timed out");
                Tuple<OperationContext, IOperationResult> result;
                if (Results.TryTake(out result, 50))
                {
                    // Handlers run here, on the test thread, one result at a time.
                    Handle(result.Item1, result.Item2);
                }
            }
        }

        private static void Handle(OperationContext context, IOperationResult result)
        {
            ((Action<IOperationResult>)ResponseHandler.GetValue(context))(result);
        }

        /// <summary>
        /// Callbacks for ids not in Running are dropped. Completed and Failed results unregister
        /// their task; Partial ones keep it.
        /// </summary>
        private static void Enqueue(long taskId, AsyncOperationStatus status, int errorCode, string description, string xml)
        {
            lock (Running)
            {
                OperationContext context;
                if (Running.TryGetValue(taskId, out context))
                {
                    if (status != AsyncOperationStatus.Partial)
                    {
                        Running.Remove(taskId);
                    }

                    Results.Add(Tuple.Create(context, (IOperationResult)new AsyncOperationResult
                    {
                        AsyncStatus = status,
                        TaskId = taskId,
                        ErrorCode = errorCode,
                        ErrorDescription = description,
                        DtoResponseObjectXml = xml
                    }));
                }
            }
        }
    }

    /// <summary>
    /// Dialog service of the tests: answers each question with Answer and keeps what it was shown
    /// </summary>
    public class TestDialogService : IDialogService
    {
        /// <summary>
        /// Defaults to true, so confirmations go ahead unless a test sets false.
        /// </summary>
        public bool Answer = true;

        /// <summary>
        /// Every dialog in the order it was shown, questions included.
        /// </summary>
        public readonly List<DialogModelBase> Shown = new List<DialogModelBase>();

        public bool ShowDialog<T>(T dialogModel) where T : DialogModelBase
        {
            Shown.Add(dialogModel);
            return Answer;
        }
    }

    /// <summary>
    /// The view models as the program joins them, on a new stand-in folder, with the tests' dispatcher
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the new home and module
        /// re-initialization come before any view model is built.
        /// </summary>
        public readonly string Home = StandIn.UseNewHome();
        public readonly EventAggregator Aggregator = new EventAggregator();
        public readonly TestDialogService Dialogs = new TestDialogService();
        public readonly TestDispatcher Dispatcher = new TestDispatcher();
        public readonly JournalViewModel Journal;
        /// <summary>
        /// Every view model this Program creates shares this state, so components and configuration
        /// see the same download manager.
        /// </summary>
        public readonly StateDomainModel State = new StateDomainModel();

        public Program()
        {
            Journal = new JournalViewModel(Dialogs);
        }

        public ConfigurationViewModel NewConfiguration()
        {
            // Each view model gets the shared dispatcher, is registered with the shared aggregator
            // and then loads its data.
            var configuration = new ConfigurationViewModel(State, Journal, Aggregator, Dialogs);
            configuration.SetOperationDispatcher(Dispatcher);
            Aggregator.Register(configuration);
            configuration.GetConfigurationCommand.Execute(null);
            return configuration;
        }

        public ComponentsProbe NewComponents()
        {
            var components = new ComponentsProbe(State, Journal, Aggregator, Dialogs);
            components.SetOperationDispatcher(Dispatcher);
            Aggregator.Register(components);
            // The tests read Components right after this returns, without pumping the dispatcher.
            components.Refresh();
            return components;
        }
    }

    /// <summary>
    /// ComponentViewModel with its statistics requests reachable
    /// </summary>
    public class ComponentsProbe : ComponentViewModel
    {
        public ComponentsProbe(StateDomainModel stateModel, JournalViewModel operationJournal, EventAggregator ea, IDialogService dialogService)
            : base(stateModel, operationJournal, ea, dialogService)
        {
        }

        /// <summary>
        /// Hides the base Refresh and runs the component, package and current-package requests, in
        /// that order.
        /// </summary>
        public new void Refresh()
        {
            GetRegisteredComponentsRequestHandler();
            GetDownloadPackagesRequestHandler();
            GetCurrentPackageForEachComponent();
        }

        /// <summary>
        /// Queries the active tasks and the last successful update time into the shared State's
        /// download manager.
        /// </summary>
        public void UpdateStatistics()
        {
            GetDownloadActiveTasksRequestHandler();
            GetLastSuccessfulUpdateTimeRequestHandler();
        }
    }
}
