using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using UssManagement.Localization;

namespace UssManagement
{
    /// <summary>
    /// Provides access to SNS.ds_proxy.dll entries
    /// </summary>
    public class InteropCommandService
    {
        /// <summary>
        /// Native methods provided by SNS.ds_proxy.dll
        /// </summary>
        private const string dll_proxy_name = "SNS.ds_proxy.dll";

        /// <summary>
        /// Every import uses Cdecl and Unicode, and these must match the native exports or the
        /// stack and strings are corrupted. The library is loaded by name on the first call, and if
        /// it is missing that call throws DllNotFoundException. The async entries return at once.
        /// They report through the callbacks, and callbackNotify may be null.
        /// </summary>
        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U4)]
        private static extern uint run_download([MarshalAs(UnmanagedType.LPWStr)] string requestXml,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackCompleted callbackCompleted,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackFailed callbackFailed,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackNotify callbackNotify = null);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U4)]
        private static extern uint check_connection([MarshalAs(UnmanagedType.LPWStr)] string requestXml,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackCompleted callbackCompleted,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackFailed callbackFailed,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackNotify callbackNotify = null);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U4)]
        private static extern uint rollback_to_download_package([MarshalAs(UnmanagedType.LPWStr)] string requestXml,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackCompleted callbackCompleted,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackFailed callbackFailed,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackNotify callbackNotify = null);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U4)]
        private static extern uint delete_download_package([MarshalAs(UnmanagedType.LPWStr)] string requestXml,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackCompleted callbackCompleted,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackFailed callbackFailed,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackNotify callbackNotify = null);

        /// <summary>
        /// Synchronous entries write a string pointer into responseXml. That pointer belongs to the
        /// library and must be released with free_string, which GetXmlResponseFromPtr does.
        /// </summary>
        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int set_configuration([MarshalAs(UnmanagedType.LPWStr)] string requestXml, ref IntPtr responseXml);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int get_configuration([MarshalAs(UnmanagedType.LPWStr)] string requestXml, ref IntPtr responseXml);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int check_protection_from_admin_gui();

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int register_components([MarshalAs(UnmanagedType.LPWStr)] string requestXml, ref IntPtr responseXml);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int get_registered_components([MarshalAs(UnmanagedType.LPWStr)] string requestXml, ref IntPtr responseXml);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int get_component_download_packages([MarshalAs(UnmanagedType.LPWStr)] string requestXml, ref IntPtr responseXml);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int update_components_info([MarshalAs(UnmanagedType.LPWStr)] string requestXml, ref IntPtr responseXml);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int get_component_current_package([MarshalAs(UnmanagedType.LPWStr)] string requestXml, ref IntPtr responseXml);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int get_active_download_tasks([MarshalAs(UnmanagedType.LPWStr)] string requestXml, ref IntPtr responseXml);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int get_last_successful_update_time([MarshalAs(UnmanagedType.LPWStr)] string requestXml, ref IntPtr responseXml);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int initialize_module(ref IntPtr errorDescription);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void unload_module();

        /// <summary>
        /// With no MarshalAs, the bool return is marshaled as a 4-byte Win32 BOOL, so the native
        /// function must return an int-sized value.
        /// </summary>
        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool is_module_unloaded();

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void stop_audit_and_logging();

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void get_packages_destination_directory(ref IntPtr directoryName);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool is_package_exist(long packageId);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void get_current_tasks_initiator(ref IntPtr initiator);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int initialize_localization();

        /// <summary>
        /// strLogLevel has no MarshalAs, but CharSet.Unicode marshals it as a wide string like the
        /// message. The levels passed from this class are TRACE, DEBUG, INFO, WARN, ERROR and
        /// FATAL.
        /// </summary>
        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void add_message_to_log(string strLogLevel, [MarshalAs(UnmanagedType.LPWStr)] string message);

        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void cancel_async_task([MarshalAs(UnmanagedType.I8)] long taskId);

        /// <summary>
        /// Only pointers handed out by this library may be passed here.
        /// </summary>
        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void free_string([In] IntPtr stringPtr);

        /// <summary>
        /// The bool return is marshaled as a 4-byte BOOL here as well.
        /// </summary>
        [DllImport(dll_proxy_name, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern bool assign_active_download_task(long taskId,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackCompleted callbackCompleted,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackFailed callbackFailed,
            [MarshalAs(UnmanagedType.FunctionPtr)] AsyncCommandCallbackNotify callbackNotify = null);

        /// <summary>
        /// Safety capture xml response string from IntPtr and frees memory
        /// </summary>
        /// <param name="ptr">IntPtr that contains pointer to the string</param>
        /// <returns>Xml response string</returns>
        private static string GetXmlResponseFromPtr(IntPtr ptr)
        {
            // The text is copied into a managed string before the buffer is freed; swapping these
            // two lines would read released memory. A zero pointer gives null.
            string responseXml = Marshal.PtrToStringUni(ptr);
            free_string(ptr);

            return responseXml;
        }

        /// <summary>
        /// Marks messages from managed code in the shared native log; no separator follows, so
        /// "Started" is logged as "[Managed]:Started".
        /// </summary>
        private static readonly string LoggerPrefix = "[Managed]:";

        /// <summary>
        /// The marshaler builds a native thunk for each delegate instance. Native code holding that
        /// pointer does not keep the delegate alive. So the caller must keep every delegate passed
        /// to the async calls referenced until its last callback has run. String arguments arrive
        /// as managed copies.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public delegate void AsyncCommandCallbackCompleted(long taskId, [MarshalAs(UnmanagedType.LPWStr)] string responseXml);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public delegate void AsyncCommandCallbackFailed(long taskId, [MarshalAs(UnmanagedType.I4)] int errorCode, [MarshalAs(UnmanagedType.LPWStr)] string errorDescription);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public delegate void AsyncCommandCallbackNotify(long taskId, [MarshalAs(UnmanagedType.LPWStr)] string interimResponseXml);

        /// <summary>
        /// Implements managed wrapp for unmanaged call run_download
        /// </summary>
        /// <param name="requestXml">Xml input requset body</param>
        /// <param name="callback">Callback for service feedback</param>
        /// <returns>Assigned taskId</returns>
        public uint RunDownload(string requestXml, AsyncCommandCallbackCompleted callbackCompleted, AsyncCommandCallbackFailed callbackFailed, AsyncCommandCallbackNotify callbackNotify)
        {
            // The native uint result is returned unchanged. Outcomes arrive later through the
            // callbacks, which identify the task by a long taskId.
            return run_download(requestXml, callbackCompleted, callbackFailed, callbackNotify);
        }

        /// <summary>
        /// Implements managed wrapp for unmanaged call check_connection
        /// </summary>
        /// <param name="requestXml">Xml input requset body</param>
        /// <param name="callback">Callback for service feedback</param>
        /// <returns>Assigned taskId</returns>
        public uint CheckConnection(string requestXml, AsyncCommandCallbackCompleted callbackCompleted, AsyncCommandCallbackFailed callbackFailed, AsyncCommandCallbackNotify callbackNotify)
        {
            return check_connection(requestXml, callbackCompleted, callbackFailed);
        }

        /// <summary>
        /// Implements managed wrapp for unmanaged call rollback_download
        /// </summary>
        /// <param name="requestXml">Xml input requset body</param>
        /// <param name="callback">Callback for service feedback</param>
        /// <returns>Assigned taskId</returns>
        public uint RollbackDownload(string requestXml, AsyncCommandCallbackCompleted callbackCompleted, AsyncCommandCallbackFailed callbackFailed, AsyncCommandCallbackNotify callbackNotify)
        {
            return rollback_to_download_package(requestXml, callbackCompleted, callbackFailed, callbackNotify);
        }

        /// <summary>
        /// Implements managed wrapp for unmanaged call delete_download_package
        /// </summary>
        /// <param name="requestXml">Xml input requset body</param>
        /// <param name="callback">Callback for service feedback</param>
        /// <returns>Assigned taskId</returns>
        public uint DeleteDownloadPackage(string requestXml, AsyncCommandCallbackCompleted callbackCompleted, AsyncCommandCallbackFailed callbackFailed, AsyncCommandCallbackNotify callbackNotify)
        {
            return delete_download_package(requestXml, callbackCompleted, callbackFailed, callbackNotify);
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call set_configuration
        /// </summary>
        /// <param name="requestXml">Xml input request body</param>
        /// <param name="responseXml">Xml input response body</param>
        /// <returns>Operation's hresult</returns>
        public int SetConfiguration(string requestXml, ref string responseXml)
        {
            // The pointer starts at zero, and the native call fills it in. The response is read
            // and freed whatever the result code is, so responseXml is always overwritten, with
            // null when nothing was returned.
            IntPtr responsePtr = new IntPtr();

            int result = set_configuration(requestXml, ref responsePtr);

            responseXml = GetXmlResponseFromPtr(responsePtr);
            return result;
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call get_configuration
        /// </summary>
        /// <param name="requestXml">Xml input request body</param>
        /// <param name="responseXml">Xml input response body</param>
        /// <returns>Operation's hresult</returns>
        public int GetConfiguration(string requestXml, ref string responseXml)
        {
            IntPtr responsePtr = new IntPtr();

            int result = get_configuration(requestXml, ref responsePtr);

            responseXml = GetXmlResponseFromPtr(responsePtr);
            return result;
        }

        /// <summary>
        /// The native int is returned unchanged, and no string is allocated.
        /// </summary>
        public int CheckProtectionFromAdminGUI()
        {
            return check_protection_from_admin_gui();
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call register_components
        /// </summary>
        /// <param name="requestXml">Xml input request body</param>
        /// <param name="responseXml">Xml input response body</param>
        /// <returns>Operation's hresult</returns>
        public int RegisterComponents(string requestXml, ref string responseXml)
        {
            IntPtr responsePtr = new IntPtr();

            int result = register_components(requestXml, ref responsePtr);

            responseXml = GetXmlResponseFromPtr(responsePtr);
            return result;
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call get_registered_components
        /// </summary>
        /// <param name="requestXml">Xml input request body</param>
        /// <param name="responseXml">Xml input response body</param>
        /// <returns>Operation's hresult</returns>
        public int GetRegisteredComponents(string requestXml, ref string responseXml)
        {
            IntPtr responsePtr = new IntPtr();

            int result = get_registered_components(requestXml, ref responsePtr);

            responseXml = GetXmlResponseFromPtr(responsePtr);
            return result;
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call get_component_download_packages
        /// </summary>
        /// <param name="requestXml">Xml input request body</param>
        /// <param name="responseXml">Xml input response body</param>
        /// <returns>Operation's hresult</returns>
        public int GetComponentDownloadPackages(string requestXml, ref string responseXml)
        {
            IntPtr responsePtr = new IntPtr();

            int result = get_component_download_packages(requestXml, ref responsePtr);

            responseXml = GetXmlResponseFromPtr(responsePtr);
            return result;
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call update_components_info
        /// </summary>
        /// <param name="requestXml">Xml input request body</param>
        /// <param name="responseXml">Xml input response body</param>
        /// <returns>Operation's hresult</returns>
        public int UpdateComponentsInfo(string requestXml, ref string responseXml)
        {
            IntPtr responsePtr = new IntPtr();

            int result = update_components_info(requestXml, ref responsePtr);

            responseXml = GetXmlResponseFromPtr(responsePtr);
            return result;
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call get_component_current_package
        /// </summary>
        /// <param name="requestXml">Xml input request body</param>
        /// <param name="responseXml">Xml input response body</param>
        /// <returns>Operation's hresult</returns>
        public int GetComponentCurrentPackage(string requestXml, ref string responseXml)
        {
            IntPtr responsePtr = new IntPtr();

            int result = get_component_current_package(requestXml, ref responsePtr);

            responseXml = GetXmlResponseFromPtr(responsePtr);
            return result;
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call get_active_download_tasks
        /// </summary>
        /// <param name="requestXml">Xml input request body</param>
        /// <param name="responseXml">Xml input response body</param>
        /// <returns>Operation's hresult</returns>
        public int GetActiveDownloadTasks(string requestXml, ref string responseXml)
        {
            IntPtr responsePtr = new IntPtr();

            int result = get_active_download_tasks(requestXml, ref responsePtr);

            responseXml = GetXmlResponseFromPtr(responsePtr);
            return result;
        }

        /// <summary>
        /// Follows the same read-then-free sequence as the other synchronous wrappers.
        /// </summary>
        public int GetLastSuccessfulUpdateTime(string requestXml, ref string responseXml)
        {
            IntPtr responsePtr = new IntPtr();

            int result = get_last_successful_update_time(requestXml, ref responsePtr);

            responseXml = GetXmlResponseFromPtr(responsePtr);
            return result;
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call assign_active_download_task
        /// </summary>
        /// <param name="taskId">Id of active download task</param>
        /// <param name="callback">Callback for service feedback</param>
        /// <returns></returns>
        public static bool AssignActiveDownloadTask(long taskId, AsyncCommandCallbackCompleted callbackCompleted, AsyncCommandCallbackFailed callbackFailed, AsyncCommandCallbackNotify callbackNotify)
        {
            // Static, so it can be called without an instance. The native bool is returned
            // unchanged.
            return assign_active_download_task(taskId, callbackCompleted, callbackFailed, callbackNotify);
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call cancel_async_task
        /// </summary>
        /// <param name="commandIId">Id of the async task</param>
        public static void CancelAsyncTask(long commandId)
        {
            cancel_async_task(commandId);
        }

        /// <summary>
        /// Implements dumping of current stack trace to the log
        /// </summary>
        public static void LogStack()
        {
            // Frame 0 is LogStack itself, so frame 1 is the method that called it. Passing true
            // asks for file and line, which are only available when symbol files are present;
            // without them the file is null and the line is 0.
            StackFrame frame = new StackTrace(true).GetFrame(1);
            string result = string.Empty;
            if (frame != null)
            {
                MethodBase method = frame.GetMethod();
                string nameSpace = method.ReflectedType.Namespace;
                string typeName = method.ReflectedType.Name;
                string methodName = method.Name;
                string stackElement = string.Join(".", new System.Collections.Generic.List<string>() { nameSpace, typeName, methodName });
                // Path.GetFileName(null) returns null, and Concat writes a null element as empty
                // text.
                string fileName = Path.GetFileName(frame.GetFileName());

                // An example result is "[Managed]: --->
                // UssManagement.Models.DriveSpaceStatistics.UpdateDriveStatistics, file:
                // DriveSpaceStatistics.cs, line: n".
                result = string.Concat(new System.Collections.Generic.List<string>()
                {
                    LoggerPrefix, " ---> ",
                    stackElement, ", ",
                    "file: ", fileName, ", ",
                    "line: ", frame.GetFileLineNumber().ToString()
                });
                // Always logged at DEBUG. Nothing is logged when there is no calling frame.
                add_message_to_log("DEBUG", result);
            }
        }

        /// <summary>
        /// Extended implementation for add_message_to_log unmanaged call with Trace log leve
        /// </summary>
        /// <param name="message"></param>
        public static void LogTrace(string message)
        {
            // The prefix is joined directly to the message, as in "[Managed]:text".
            add_message_to_log("TRACE", string.Format("{0}{1}", LoggerPrefix, message));
        }

        /// <summary>
        /// Extended implementation for add_message_to_log unmanaged call with Debug log leve
        /// </summary>
        /// <param name="message"></param>
        public static void LogDebug(string message)
        {
            add_message_to_log("DEBUG", string.Format("{0}{1}", LoggerPrefix, message));
        }

        /// <summary>
        /// Extended implementation for add_message_to_log unmanaged call with Info log leve
        /// </summary>
        /// <param name="message"></param>
        public static void LogInfo(string message)
        {
            add_message_to_log("INFO", string.Format("{0}{1}", LoggerPrefix, message));
        }

        /// <summary>
        /// Extended implementation for add_message_to_log unmanaged call with Warn log leve
        /// </summary>
        /// <param name="message"></param>
        public static void LogWarn(string message)
        {
            add_message_to_log("WARN", string.Format("{0}{1}", LoggerPrefix, message));
        }

        /// <summary>
        /// Extended implementation for add_message_to_log unmanaged call with Error log leve
        /// </summary>
        /// <param name="message"></param>
        public static void LogError(string message)
        {
            add_message_to_log("ERROR", string.Format("{0}{1}", LoggerPrefix, message));
        }

        /// <summary>
        /// Extended implementation for add_message_to_log unmanaged call with Fatal log leve
        /// </summary>
        /// <param name="message"></param>
        public static void LogFatal(string message)
        {
            add_message_to_log("FATAL", string.Format("{0}{1}", LoggerPrefix, message));
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call initialize_module
        /// </summary>
        /// <param name="errorDescription">Description of the occured error</param>
        /// <returns></returns>
        public int InitializeModule(ref string errorDescription)
        {
            // errorDescription is overwritten on success too, and is null when the module returns
            // no text.
            IntPtr errorPtr = new IntPtr();

            int result = initialize_module(ref errorPtr);

            // The error text is freed through the same free_string path as XML responses.
            errorDescription = GetXmlResponseFromPtr(errorPtr);
            return result;
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call unload_module
        /// </summary>
        public void UnloadModule()
        {
            unload_module();
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call is_module_unloaded
        /// </summary>
        /// <returns></returns>
        public bool IsModuleUnloaded()
        {
            return is_module_unloaded();
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call stop_audit_and_logging
        /// </summary>
        public void StopAuditAndLogging()
        {
            stop_audit_and_logging();
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call initialize_localization
        /// </summary>
        /// <returns>Operation's HRESULT</returns>
        public int InitializeLocalization()
        {
            // The native int is returned unchanged.
            return initialize_localization();
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call get_packages_destination_directory
        /// </summary>
        /// <returns>Xml string with destination dirs</returns>
        public static string GetPackagesDestinationDirectory()
        {
            IntPtr destDirPtr = new IntPtr();

            get_packages_destination_directory(ref destDirPtr);
            
            // Returns null when the native side leaves the pointer at zero. UpdateDriveStatistics
            // treats null or empty as drive C.
            return GetXmlResponseFromPtr(destDirPtr);
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call is_package_exist
        /// </summary>
        /// <param name="packageId"></param>
        /// <returns>True if the package exists</returns>
        public static bool IsDownloadPackageExist(long packageId)
        {
            // The native result is returned unchanged.
            return is_package_exist(packageId);
        }

        /// <summary>
        /// Implements managed wrapper for unmanaged call get_current_tasks_initiator
        /// </summary>
        /// <returns>Xml with initiator tasks body</returns>
        public static string GetCurrentTasksInitiator()
        {
            IntPtr initiatorPtr = new IntPtr();

            get_current_tasks_initiator(ref initiatorPtr);

            // Read and freed like the XML responses.
            return GetXmlResponseFromPtr(initiatorPtr);
        }
    }
}
