using System;
using System.Collections.Generic;

namespace UssManagement
{
    /// <summary>
    /// All state is static, so every instance shares one lock, one table of pending async tasks and
    /// one set of callback delegates. The delegates are held in static fields so the ones handed to
    /// unmanaged code stay reachable for as long as the class is loaded.
    /// </summary>
    public class OperationDispatcher : IOperationDispatcher
    {
        /// <summary>
        /// Object for sync
        /// </summary>
        private static Object _locker = new Object();

        /// <summary>
        /// Implementation for unmanaged call done callback
        /// </summary>
        /// <param name="taskId">Id of the completed task</param>
        /// <param name="responseXml">Xml response body</param>
        private static void AsyncOperationCompleted(long taskId, string responseXml)
        {
			// Final callback for a task. An id that is not in the table is ignored, so a late or
			// repeated callback is dropped.
			InteropCommandService.LogStack();
            InteropCommandService.LogDebug(string.Format("Async completed callback was called for taskId: {0}", taskId));
            lock (_locker)
            {
                if (_performingAsyncOperations.ContainsKey(taskId))
                {
                    // The result is handled while _locker is held. A handler that starts another
                    // operation on the same thread re-enters the lock, because Monitor is
                    // reentrant.
                    _performingAsyncOperations[taskId].ProcessResult(BuildAsyncOperationResult(AsyncOperationStatus.Completed, taskId, 0, "", responseXml));
                    // Removing the entry after the final result means no further callbacks for
                    // this id reach the context.
                    _performingAsyncOperations.Remove(taskId);
                }
            }
        }

        /// <summary>
        /// Implementation for unmanaged call failed callback
        /// </summary>
        /// <param name="taskId">Id of the failed task</param>
        /// <param name="errorCode">Error code</param>
        /// <param name="errorDescription">Error description</param>
        private static void AsyncOperationFailed(Int64 taskId, Int32 errorCode, string errorDescription)
        {
			// Final callback for a failed task. It follows the same rules as the completed
			// callback: unknown ids are ignored and the entry is removed.
			InteropCommandService.LogStack();
            InteropCommandService.LogDebug(string.Format("Async failed callback was called for taskId: {0}", taskId));
            lock (_locker)
            {
                if (_performingAsyncOperations.ContainsKey(taskId))
                {
                    _performingAsyncOperations[taskId].ProcessResult(BuildAsyncOperationResult(AsyncOperationStatus.Failed, taskId, errorCode, errorDescription));
                    _performingAsyncOperations.Remove(taskId);
                }
            }
        }

        /// <summary>
        /// Implementation for unmanaged call notify callback
        /// </summary>
        /// <param name="taskId">Id of the task in progress</param>
        /// <param name="interimResponseXml">Interim xml response body</param>
        private static void AsyncOperationNotify(long taskId, string interimResponseXml)
        {
			// Progress callback. It can arrive many times, so the entry stays in the table until a
			// completed or failed callback arrives.
			InteropCommandService.LogStack();
            InteropCommandService.LogDebug(string.Format("Async notify callback was called for taskId: {0}", taskId));
            lock (_locker)
            {
                if (_performingAsyncOperations.ContainsKey(taskId))
                {
                    _performingAsyncOperations[taskId].ProcessResult(BuildAsyncOperationResult(AsyncOperationStatus.Partial, taskId, 0, "", interimResponseXml));
                }
            }
        }

        /// <summary>
        /// Builds OperationResult object from unmanaged callback data
        /// </summary>
        /// <returns>OperationResult object wich contains unmanaged callback data</returns>
        private static AsyncOperationResult BuildAsyncOperationResult(AsyncOperationStatus status, long taskId, int errorCode, string errorDescription, string responseXml = "")
        {
			InteropCommandService.LogStack();
            return new AsyncOperationResult()
            {
                AsyncStatus = status,
                TaskId = taskId,
                ErrorCode = errorCode,
                ErrorDescription = errorDescription,
                DtoResponseObjectXml = responseXml
            };
        }

        /// <summary>
        /// Implements executing of the async operation 
        /// </summary>
        /// <param name="context">Operation context</param>
        private static void ExecuteAsyncOperation(OperationContext context)
        {
			// Start and registration happen under the same lock the callbacks take. A callback
			// from another thread therefore waits until the context is in the table, instead of
			// finding no entry and being dropped.
			InteropCommandService.LogStack();
            lock (_locker)
            {
                long taskId = OperationHandlerStorage.ExecuteAsync(context, _callbackCompleted, _callbackFailed, _callbackNotify);
                context.TaskId = taskId;

                // A task id of 0 means the task was not created. The context still gets a Failed
                // result, with TaskId 0 and error code -1, and is never added to the table.
                if (taskId != 0)
                {
                    InteropCommandService.LogDebug(string.Format("Task with id: {0} was created.", taskId));
                    _performingAsyncOperations.Add(taskId, context);
                }
                else
                {
                    InteropCommandService.LogDebug("Something goes wrong during async task creation.");
                    context.ProcessResult(BuildAsyncOperationResult(AsyncOperationStatus.Failed, taskId, -1, "Error during async task creation"));
                }
            }
        }

        /// <summary>
        /// Implements executing of the sync operation 
        /// </summary>
        /// <param name="context">Operation context</param>
        private static void ExecuteSyncOperation(OperationContext context)
        {
			// The handler runs before this method returns, so a caller sees the response as soon
			// as ExecuteCommand ends.
			InteropCommandService.LogStack();

            // Starts empty. ExecutSync may leave it unchanged, and then the handler receives an
            // empty body.
            string responseXml = string.Empty;
            int result = OperationHandlerStorage.ExecutSync(context, ref responseXml);

            SyncOperationResult operationResult = new SyncOperationResult()
            {
                HResult = result,
                DtoResponseObjectXml = responseXml
            };

            context.ProcessResult(operationResult);
        }

        /// <summary>
        /// Dictionary of async operations with records (taskId, operationContext) 
        /// </summary>
        private static Dictionary<long, OperationContext> _performingAsyncOperations = new Dictionary<long, OperationContext>();

        /// <summary>
        /// Delegate to unmanaged callback function
        /// </summary>
        private static InteropCommandService.AsyncCommandCallbackCompleted _callbackCompleted = AsyncOperationCompleted;

        /// <summary>
        /// Delegate to unmanaged callback function
        /// </summary>
		private static InteropCommandService.AsyncCommandCallbackFailed _callbackFailed = AsyncOperationFailed;

        /// <summary>
        /// Delegate to unmanaged callback function
        /// </summary>
		private static InteropCommandService.AsyncCommandCallbackNotify _callbackNotify = AsyncOperationNotify;

        /// <summary>
        /// Binds the callbacks to a task that already runs in the service, using context.TaskId,
        /// which the caller must set first. Dictionary.Add throws if the id is already in the
        /// table, so callers check first whether the task is assigned.
        /// </summary>
        public bool AssignActiveDownloadTask(OperationContext context)
        {
			InteropCommandService.LogStack();
            lock (_locker)
            {
                bool result = InteropCommandService.AssignActiveDownloadTask(context.TaskId, _callbackCompleted, _callbackFailed, _callbackNotify);
                if(result)
                {
                    _performingAsyncOperations.Add(context.TaskId, context);
                }

                return result;
            }
        }

        /// <summary>
        /// Implements executing of the operation with context parameters
        /// </summary>
        /// <param name="operationContext">Operation context</param>
        public void ExecuteCommand(OperationContext operationContext)
        {
			InteropCommandService.LogStack();

            if (operationContext.IsAsync())
            {
                ExecuteAsyncOperation(operationContext);
            }
            else
            {
                ExecuteSyncOperation(operationContext);
            }
        }
    }
}
