using System;
using System.Windows;

namespace UssManagement
{
    /// <summary>
    /// Provides current operation's context
    /// </summary>
    public sealed class OperationContext
    {
        /// <summary>
        /// Field that contains an internal name of this operation
        /// </summary>
        private OperationContextName _operationContextName;

        /// <summary>
        /// Field that contains if operation is async or not
        /// </summary>
        private Boolean _isAsync;

        /// <summary>
        /// Field that contains request property's value resolver as a delegate
        /// </summary>
        private Func<string> _requestHandler;

        /// <summary>
        /// Field that contains response property's value handler as a delegate
        /// </summary>
        private Action<IOperationResult> _responseHandler;

        private long _taskId;
        /// <summary>
        /// Field that contains taskId for async operation
        /// </summary>
        public long TaskId
        {
            get
            {
                return _taskId;
            }

            set
            {
                _taskId = value;
            }
        }

        /// <summary>
        /// Base ctor for new instances
        /// </summary>
        /// <param name="operationContextName">Name that identify opeartion context</param>
        /// <param name="isAsync">Indicate if operation mode is async or not</param>
        /// <param name="requestHandler">Delegate that resolve request string</param>
        /// <param name="responseHandler">Delegate that resolve response result</param>
        public OperationContext(OperationContextName operationContextName, Boolean isAsync, Func<string> requestHandler, Action<IOperationResult> responseHandler)
        {
            // None of the arguments are checked for null here; a null request handler only fails
            // when GetRequestXml is called.
            _operationContextName = operationContextName;
            _isAsync = isAsync;
            _requestHandler = requestHandler;
            _responseHandler = responseHandler;
        }

        /// <summary>
        /// Returns internal name of this operation context
        /// </summary>
        /// <returns>Internal operation type flag</returns>
        public OperationContextName GetOperationContextName()
        {
            return _operationContextName;
        }

        /// <summary>
        /// Returns request parameter for operation context
        /// </summary>
        /// <returns>Request parameter as a xml string</returns>
        public string GetRequestXml()
        {
            // The delegate runs on every call, so the XML is rebuilt each time rather than cached
            // from construction.
            return _requestHandler();
        }

        /// <summary>
        /// Returns async mode flag for context operation
        /// </summary>
        /// <returns>True - if operation must be performed asynchronously, Fasle - syncronously</returns>
        public bool IsAsync()
        {
            return _isAsync;
        }

        /// <summary>
        /// Process response body from operation and gives it to the clieient's thread handler
        /// </summary>
        /// <param name="operationResult">Operation response body</param>
        /// <param name="processResultType">How to process result</param>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        public void ProcessResult(IOperationResult operationResult, ContextProcessResultType processResultType = ContextProcessResultType.Async)
        {
            // The dispatcher stays null when no WPF Application exists, and the handler then runs
            // on the calling thread.
            System.Windows.Threading.Dispatcher dispatcher = null;

            Application app = Application.Current;
            if (app != null)
            {
                dispatcher = app.Dispatcher;
            }

            // With no response handler the result is dropped silently.
            if (_responseHandler != null)
            {
                // In case where _responseHandler executes in ust thread
                if (dispatcher == null || dispatcher.CheckAccess())
                {
                    // Already on the dispatcher thread, or no dispatcher at all, so the handler
                    // runs inline and processResultType is ignored.
                    _responseHandler(operationResult);
                    return;
                }

                // Invoke blocks this thread until the handler finishes on the dispatcher thread. A
                // processResultType other than Sync or Async never calls the handler.
                if (processResultType == ContextProcessResultType.Sync)
                {
                    dispatcher.Invoke(new Action(() => _responseHandler(operationResult)));
                }
                else if (processResultType == ContextProcessResultType.Async)
                {
                    // BeginInvoke queues the handler and returns at once, so it runs later with
                    // the captured operationResult.
                    dispatcher.BeginInvoke(new Action(() => _responseHandler(operationResult)));
                }
            }
        }
    }
}
