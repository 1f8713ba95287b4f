namespace UssManagement
{
    /// <summary>
    /// Result of an operation, handed to the operation's response handler
    /// </summary>
    public interface IOperationResult
    {
    }

    /// <summary>
    /// Executes operations with their contexts
    /// </summary>
    public interface IOperationDispatcher
    {
        /// <summary>
        /// Sync contexts get their result before this returns. Async contexts get it later, from a
        /// callback thread.
        /// </summary>
        void ExecuteCommand(OperationContext operationContext);

        /// <summary>
        /// Returns true only if the callbacks were bound to context.TaskId. TaskId must be set
        /// before the call.
        /// </summary>
        bool AssignActiveDownloadTask(OperationContext context);
    }

    /// <summary>
    /// Internal names of the operations
    /// </summary>
    public enum OperationContextName
    {
        GetConfigurationCtx,
        SetConfigurationCtx,
        CheckConnectionCtx,
        RegisterComponentsCtx,
        GetRegisteredComponentsCtx,
        GetComponentPackagesCtx,
        GetComponentCurrentPackageCtx,
        UpdateComponentsInfoCtx,
        GetActiveDownloadTasksCtx,
        GetLastSucessUpdateTimeCtx,
        RunDownloadCtx,
        RollbackDownloadCtx,
        DeleteDownloadPackageCtx,
        AssignDownloadTaskCtx
    }

    /// <summary>
    /// Partial may repeat. Completed and Failed are final: the dispatcher stops forwarding results
    /// for that task after either one.
    /// </summary>
    public enum AsyncOperationStatus
    {
        Completed,
        Failed,
        Partial
    }

    /// <summary>
    /// Kind of operation result.
    /// </summary>
    public enum ContextProcessResultType
    {
        Sync,
        Async
    }

    /// <summary>
    /// Handler of a sync operation
    /// </summary>
    public delegate int SyncOpFunc(string requestXml, ref string responseXml);

    /// <summary>
    /// Handler of an async operation
    /// </summary>
    public delegate uint AsyncOpFunc(string requestXml,
        InteropCommandService.AsyncCommandCallbackCompleted callbackCompleted,
        InteropCommandService.AsyncCommandCallbackFailed callbackFailed,
        InteropCommandService.AsyncCommandCallbackNotify callbackNotify);
}
