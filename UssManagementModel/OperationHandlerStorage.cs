using System;
using System.Collections.Generic;
using UssManagement.Localization;

namespace UssManagement
{
    /// <summary>
    /// Provides access to storage of command wrappers for unmanaged calls
    /// </summary>
    public static class OperationHandlerStorage
    {
        /// <summary>
        /// Registers command for execution
        /// </summary>
        /// <param name="contextName">Context name of the command</param>
        /// <param name="operation">Handler of the command</param>
        public static void RegisterSyncContextHandler(OperationContextName contextName, SyncOpFunc operation)
        {
			InteropCommandService.LogStack();
            // Dictionary.Add throws ArgumentException when the same name is registered twice. Sync
            // and async names live in separate dictionaries, so one name can hold one handler of
            // each kind.
            _syncOperations.Add(contextName, operation);
        }

        /// <summary>
        /// Registers async command for execution
        /// </summary>
        /// <param name="contextName">Context name of the command</param>
        /// <param name="operation">Handler of the command</param>
        public static void RegisterAsyncContextHandler(OperationContextName contextName, AsyncOpFunc operation)
        {
			InteropCommandService.LogStack();
            _asyncOperations.Add(contextName, operation);
        }

        /// <summary>
        /// Returns sync command by context name
        /// </summary>
        /// <param name="contextName">Context name of the command</param>
        /// <returns>Command handler function</returns>
        private static SyncOpFunc ResolveSyncContext(OperationContextName contextName)
        {
			InteropCommandService.LogStack();
            // A name that was never registered fails here with InvalidOperationException, with the
            // name appended to the message.
            if (!_syncOperations.ContainsKey(contextName))
            {
                throw new InvalidOperationException(Strings.exceptionHandlerForOperationNotRegistered + contextName.ToString());
            }

            return _syncOperations[contextName];
        }

        /// <summary>
        /// Returns async command by context name
        /// </summary>
        /// <param name="contextName">Context name of the command</param>
        /// <returns>Command handler function</returns>
        private static AsyncOpFunc ResolveAsyncContext(OperationContextName contextName)
        {
			InteropCommandService.LogStack();
            if (!_asyncOperations.ContainsKey(contextName))
            {
                throw new InvalidOperationException(Strings.exceptionHandlerForOperationNotRegistered + contextName.ToString());
            }

            return _asyncOperations[contextName];
        }

        /// <summary>
        /// Implements execution of the unmanaged async command handler
        /// </summary>
        /// <param name="context">Context of the requested async command</param>
        /// <param name="callbackCompleted">Callback that invokes by unmanaged handler at success execution</param>
        /// <param name="callbackFailed">Callback that invokes by unmanaged handler when some error was return</param>
        /// <param name="callbackNotify">Callback that invokes by unmanaged handler during each progress step</param>
        /// <returns></returns>
        public static uint ExecuteAsync(OperationContext context,
            InteropCommandService.AsyncCommandCallbackCompleted callbackCompleted,
            InteropCommandService.AsyncCommandCallbackFailed callbackFailed,
			InteropCommandService.AsyncCommandCallbackNotify callbackNotify)
        {
			InteropCommandService.LogStack();
            // The handler is resolved before the request XML is built, so an unregistered name
            // throws without calling the context's request delegate. The handler's uint is
            // returned unchanged.
            return ResolveAsyncContext(context.GetOperationContextName())(context.GetRequestXml(), callbackCompleted, callbackFailed, callbackNotify);
        }

        /// <summary>
        /// Implements execution of the unmanaged sync command handler
        /// </summary>
        /// <param name="context">Context of the requested sync command</param>
        /// <param name="responseXml">Sync command response body</param>
        /// <returns></returns>
        public static int ExecutSync(OperationContext context, ref string responseXml)
        {
			InteropCommandService.LogStack();
            // The handler fills responseXml through the ref parameter, and its int result passes
            // straight back to the caller.
            return ResolveSyncContext(context.GetOperationContextName())(context.GetRequestXml(), ref responseXml);
        }

        /// <summary>
        /// Dictionary of registered commands
        /// </summary>
        private static Dictionary<OperationContextName, SyncOpFunc> _syncOperations = new Dictionary<OperationContextName, SyncOpFunc>();

        /// <summary>
        /// Dictionary of registered commands
        /// </summary>
        private static Dictionary<OperationContextName, AsyncOpFunc> _asyncOperations = new Dictionary<OperationContextName, AsyncOpFunc>();
    }
}
