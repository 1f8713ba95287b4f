using System.IO;
using UssManagement.Localization;

namespace UssManagement.Helpers
{
    /// <summary>
    /// Object that handles the changes in a watched directory
    /// </summary>
    public interface IFsWatchable
    {
        void FsObjectCreated(object sender, FileSystemEventArgs e);

        void FsObjectDeleted(object sender, FileSystemEventArgs e);

        void FsObjectRenamed(object sender, RenamedEventArgs e);
    }

    /// <summary>
    /// Watches a directory and hands its changes to the watchable object
    /// </summary>
    public class FsWatcherHelper<T> where T : IFsWatchable
    {
        private readonly T _watchable;
        private FileSystemWatcher _watcher;

        public FsWatcherHelper(T watchable)
        {
            _watchable = watchable;
        }

        public string PathToWatch { get; set; }

        public void EnableWatch(bool enable)
        {
            if (_watcher != null)
            {
                _watcher.Dispose();
                _watcher = null;
            }

            if (!enable)
            {
                return;
            }

            if (!Directory.Exists(PathToWatch))
            {
                throw new DirectoryNotFoundException(Strings.exceptionPathForWatchNotSet + " " + PathToWatch);
            }

            _watcher = new FileSystemWatcher(PathToWatch) { IncludeSubdirectories = true };
            _watcher.Created += _watchable.FsObjectCreated;
            _watcher.Deleted += _watchable.FsObjectDeleted;
            _watcher.Renamed += _watchable.FsObjectRenamed;
            _watcher.EnableRaisingEvents = true;
        }
    }
}
