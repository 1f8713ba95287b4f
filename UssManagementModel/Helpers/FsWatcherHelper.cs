using System;
using System.IO;
using System.Threading;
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

            // The watcher raises its events on pool threads: hand them on to the thread that enabled the watch
            var context = SynchronizationContext.Current;
            _watcher = new FileSystemWatcher(PathToWatch) { IncludeSubdirectories = true };
            _watcher.Created += (sender, e) => HandOn(context, () => _watchable.FsObjectCreated(sender, e));
            _watcher.Deleted += (sender, e) => HandOn(context, () => _watchable.FsObjectDeleted(sender, e));
            _watcher.Renamed += (sender, e) => HandOn(context, () => _watchable.FsObjectRenamed(sender, e));
            _watcher.EnableRaisingEvents = true;
        }

        private static void HandOn(SynchronizationContext context, Action action)
        {
            if (context == null)
            {
                action();
                return;
            }

            context.Post(state => action(), null);
        }
    }
}
