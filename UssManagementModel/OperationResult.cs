/*
 * Result objects passed to operation response handlers: async results carry status, task id, error
 * details and XML; sync results carry the native return code and XML.
 */
namespace UssManagement
{
    public class AsyncOperationResult : IOperationResult
    {
        public AsyncOperationStatus AsyncStatus { get; set; }

        public long TaskId { get; set; }

        public string DtoResponseObjectXml { get; set; }

        /// <summary>
        /// Zero for completed and partial results; -1 when creating the async task returned id 0.
        /// </summary>
        public int ErrorCode { get; set; }

        public string ErrorDescription { get; set; }
    }

    public class SyncOperationResult : IOperationResult
    {
        public int HResult { get; set; }

        public string DtoResponseObjectXml { get; set; }
    }
}
