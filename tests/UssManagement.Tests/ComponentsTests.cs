/*
 * Tests the components view model against the program's native module. Each test builds a fresh
 * Program with a new home folder, a shared state, a journal and dialogs, then drives commands on
 * it. Async results are pumped with TestDispatcher.RunUntil until the download tasks drain.
 * Refresh then re-queries components, packages and current packages, so checks on packages always
 * follow a Refresh. Journal entries are newest first, so First is the latest operation's record.
 */
using System;
using System.IO;
using System.Linq;
using UssManagement.Localization;
using UssManagement.Models;
using Xunit;

namespace UssManagement.Tests
{
    public class ComponentsTests
    {
        /// <summary>
        /// Starts a download for every component whose AutoDownload is set and pumps results until
        /// the manager reports no tasks. It then refreshes so the new packages appear in
        /// Components. Calling it twice gives each component two packages, the first of which shows
        /// as Installed.
        /// </summary>
        private static void Download(Program program, ComponentsProbe components)
        {
            components.RunDownloadCommand.Execute(null);
            // Without this wait, Refresh would run before the completion results reach their
            // handlers.
            TestDispatcher.RunUntil(() => program.State.DownloadTasksManager.AllTasksCount == 0);
            components.Refresh();
        }

        [Fact]
        public void KnownComponentsAreRegisteredAndListed()
        {
            var program = new Program();
            var components = program.NewComponents();

            // Assert.Equal compares the sequences element by element, so the order of the names is
            // checked too.
            Assert.Equal(new[] { "Государственные сигнатуры", "Конфигурация обновлений", "Сетевые сигнатуры" },
                components.Components.Select(c => c.DisplayName));
            Assert.All(components.Components, c => Assert.Equal("8.4", c.SchemaDisplayVersion));
            Assert.All(components.Components, c => Assert.Equal("Secret Net Studio", c.SuiteDisplayName));
            // All three components start checked, so NeedDownloadAll reads true. It reads null
            // when the choices are mixed and, when set to false, unchecks every component.
            Assert.Equal(true, components.NeedDownloadAll);
        }

        [Fact]
        public void SaveOffersToRemoveOrDownloadPackagesOfChangedComponents()
        {
            var program = new Program();
            var components = program.NewComponents();
            var configuration = program.NewConfiguration();

            // Unchecking one component makes the choices mixed, so NeedDownloadAll becomes null
            // and the configuration reports unsaved component changes.
            components.Components[0].AutoDownload = false;
            Assert.True(configuration.ComponentsDirty);
            Assert.Null(components.NeedDownloadAll);
            // Saving with a newly unchecked component only offers to remove its packages.
            // Afterwards the component list is no longer dirty.
            configuration.SaveConfigurationCommand.Execute(null);

            Assert.True(configuration.NewComponentsForRemoveExist);
            Assert.Same(components.Components[0], components.NewComponentsForRemovePackages.Single());
            Assert.False(components.Components.IsDirty);
            // Cancelling the offer empties the pending list without deleting anything.
            configuration.CancelRemovePackagesForComponentsCommand.Execute(null);
            Assert.False(configuration.NewComponentsForRemoveExist);
            Assert.Empty(components.NewComponentsForRemovePackages);

            // Re-checking and saving offers a download for the component. Accepting queues exactly
            // one task, for component 0.
            components.Components[0].AutoDownload = true;
            configuration.SaveConfigurationCommand.Execute(null);
            Assert.True(configuration.NewComponentsForDownloadExist);
            configuration.DownloadPackagesForNewCheckedComponentsCommand.Execute(null);
            Assert.False(configuration.NewComponentsForDownloadExist);
            Assert.Equal(components.Components[0].ComponentId, program.State.DownloadTasksManager.DownloadTasks.Single().ComponentId);
            // Draining the task here keeps its late results out of the static queue that later
            // tests pump.
            TestDispatcher.RunUntil(() => program.State.DownloadTasksManager.AllTasksCount == 0);
        }

        [Fact]
        public void DownloadReportsProgressAndEndsWithThePackage()
        {
            var program = new Program();
            var components = program.NewComponents();
            var manager = program.State.DownloadTasksManager;
            // Only component 0 stays checked, so RunDownloadCommand queues a single task.
            components.Components[1].AutoDownload = false;
            components.Components[2].AutoDownload = false;

            components.RunDownloadCommand.Execute(null);
            var task = manager.DownloadTasks.Single();
            Assert.Equal(DownloadStatusCurrentUser.Downloading, manager.StatusCurrentUser);
            // Progress arrives as Partial notifications. The first value above zero seen here must
            // be at most 90.
            TestDispatcher.RunUntil(() => task.DownloadPercentage > 0);
            Assert.True(task.DownloadPercentage <= 90);
            TestDispatcher.RunUntil(() => manager.AllTasksCount == 0);
            components.Refresh();

            Assert.Equal(DownloadTaskState.Completed, task.TaskState);
            Assert.StartsWith(Strings.journalOpFinishSuccess, program.Journal.Entries.First().EventDescription);
            var package = components.Components[0].Packages.Single();
            Assert.Equal(PackageStatus.Active, package.Status);
            // Package.Name is a path on disk, as the File.Exists check relies on.
            Assert.True(File.Exists(package.Name));
            // Component 1 was unchecked, so it gets no package.
            Assert.Empty(components.Components[1].Packages);
        }

        [Fact]
        public void StopCancelsTheUsersDownloads()
        {
            var program = new Program();
            var components = program.NewComponents();

            components.RunDownloadCommand.Execute(null);
            // One task per checked component: three components give three tasks.
            Assert.Equal(3, program.State.DownloadTasksManager.AllTasksCount);
            // Stopping removes the user's tasks from the manager at once, with no RunUntil, and
            // journals a stop event.
            components.StopDownloadCommand.Execute(null);

            Assert.Equal(0, program.State.DownloadTasksManager.AllTasksCount);
            Assert.Equal(Strings.journalEventStopLoadUpdates, program.Journal.Entries.First().EventName);
            // The half-second pause lets any late work settle before Refresh, which must then find
            // no package for any component.
            System.Threading.Thread.Sleep(500);
            components.Refresh();
            Assert.All(components.Components, c => Assert.Empty(c.Packages));
        }

        [Fact]
        public void RollbackAndDeleteRefreshThePackages()
        {
            var program = new Program();
            var components = program.NewComponents();
            Download(program, components);
            Download(program, components);
            // This is component 0's live collection. The same reference is later checked for
            // Count, so deleting updates it in place.
            var packages = components.Components[0].Packages;
            var older = packages.First();
            var newer = packages.Last();
            Assert.Equal(PackageStatus.Installed, older.Status);

            // Rollback acts on SelectedPackage. Once its result is handled, the older package
            // becomes Active and the newer one drops to Installed.
            components.SelectedPackage = older;
            components.RollbackToPackageCommand.Execute(null);
            TestDispatcher.RunUntil(() => older.Status == PackageStatus.Active);
            Assert.Equal(PackageStatus.Installed, newer.Status);

            // DeletePackageCommand asks for confirmation first, and a false answer leaves both
            // packages.
            program.Dialogs.Answer = false;
            components.SelectedPackage = newer;
            components.DeletePackageCommand.Execute(null);
            Assert.Equal(2, packages.Count);
            program.Dialogs.Answer = true;
            components.DeletePackageCommand.Execute(null);
            // With a true answer the delete completes asynchronously, so the count is polled until
            // the package leaves the collection and its file is gone.
            TestDispatcher.RunUntil(() => packages.Count == 1);
            Assert.False(File.Exists(newer.Name));
        }

        [Fact]
        public void DeletingAMissingPackageFails()
        {
            var program = new Program();
            var components = program.NewComponents();
            // The fresh home has no packages, so id 42 matches none. After the confirmation dialog
            // (index 0), an error dialog (index 1) follows, and the newest journal entry has Error
            // status.
            components.SelectedPackage = new DownloadPackageInfoDomainModel { PackageId = 42 };

            components.DeletePackageCommand.Execute(null);
            TestDispatcher.RunUntil(() => program.Dialogs.Shown.Count == 2);

            Assert.Equal(Strings.dialogDeleteUpdatesError, program.Dialogs.Shown[1].Title);
            Assert.Equal(JournalStatus.Error, program.Journal.Entries.First().Status);
        }

        [Fact]
        public void StatisticsPickUpDownloadsStartedElsewhere()
        {
            var program = new Program();
            var components = program.NewComponents();
            // Downloads started through a second Program's view model must still show in the first
            // program's statistics.
            var elsewhere = new Program().NewComponents();
            components.UpdateStatistics();
            // Before any successful download, LastSuccessFullUpdateTime holds the not-downloaded
            // label rather than a time.
            Assert.Equal(Strings.lbStateNotDownloaded, program.State.DownloadTasksManager.LastSuccessFullUpdateTime);

            elsewhere.RunDownloadCommand.Execute(null);
            components.UpdateStatistics();
            // Only UpdateStatistics brought the three tasks into this manager; none were started
            // through components.
            Assert.Equal(3, program.State.DownloadTasksManager.AllTasksCount);
            // The wait drains the other program's tasks too, because Running and Results are
            // static in TestDispatcher.
            TestDispatcher.RunUntil(() => program.State.DownloadTasksManager.AllTasksCount == 0);
            components.UpdateStatistics();

            Assert.NotEqual(Strings.lbStateNotDownloaded, program.State.DownloadTasksManager.LastSuccessFullUpdateTime);
        }

        [Fact]
        public void DeletedPackageFileShowsTheInvalidPackagesDialog()
        {
            var program = new Program();
            var components = program.NewComponents();
            Download(program, components);
            // Watching starts after the download. Deleting the file while the watch runs must
            // raise one invalid-packages dialog and mark the package Failed.
            components.StartWatchForDownloadPackages();

            File.Delete(components.Components[0].Packages.Single().Name);
            TestDispatcher.RunUntil(() => program.Dialogs.Shown.Any());
            components.StopWatchForDownloadPackages();

            Assert.Equal(Strings.dialogInvalidPackagesTitle, program.Dialogs.Shown.Single().Title);
            Assert.Equal(PackageStatus.Failed, components.Components[0].Packages.Single().Status);
        }

        [Fact]
        public void MissingPackagesFolderIsReported()
        {
            var program = new Program();
            var components = program.NewComponents();
            // With the packages folder gone, StartWatchForDownloadPackages shows its single dialog
            // at once, with no RunUntil.
            Directory.Delete(Path.Combine(program.Home, "packages"));

            components.StartWatchForDownloadPackages();

            Assert.Equal(Strings.dialogInvalidPackagesPathTitle, program.Dialogs.Shown.Single().Title);
        }

        [Fact]
        public void RemovingPackagesOfAnUncheckedComponentKeepsItsActivePackage()
        {
            var program = new Program();
            var components = program.NewComponents();
            var configuration = program.NewConfiguration();
            Download(program, components);
            Download(program, components);

            // After two downloads component 0 has two packages. Unchecking it and saving makes it
            // a removal candidate.
            components.Components[0].AutoDownload = false;
            configuration.SaveConfigurationCommand.Execute(null);
            // LastSavedComponents is a snapshot: the removal shrinks the live list to one, yet the
            // saved entry still lists two packages, sorted or not.
            var saved = components.LastSavedComponents[0];
            configuration.RemovePackagesForNewUncheckedComponentsCommand.Execute(null);
            // Removal keeps the unchecked component's Active package. Component 1, still checked,
            // keeps both of its packages.
            TestDispatcher.RunUntil(() => components.Components[0].Packages.Count == 1);
            Assert.Equal(2, saved.Packages.Count);
            Assert.Equal(2, saved.PackagesSorted.Count);

            Assert.Equal(PackageStatus.Active, components.Components[0].Packages.Single().Status);
            Assert.Equal(2, components.Components[1].Packages.Count);
            Assert.False(configuration.NewComponentsForRemoveExist);
        }

        [Fact]
        public void CancelRestoresTheComponentChoices()
        {
            var program = new Program();
            var components = program.NewComponents();
            var configuration = program.NewConfiguration();

            // Setting NeedDownloadAll to false unchecks every component. Cancelling reloads the
            // saved choices, all checked, and clears the dirty flag.
            components.NeedDownloadAll = false;
            Assert.All(components.Components, c => Assert.False(c.AutoDownload));
            configuration.CancelChangeConfigurationCommand.Execute(null);

            Assert.All(components.Components, c => Assert.True(c.AutoDownload));
            Assert.False(configuration.ComponentsDirty);
        }

        [Fact]
        public void StatisticsMeasureThePackagesFolder()
        {
            var program = new Program();
            var components = program.NewComponents();
            Download(program, components);

            // The measurement finishes asynchronously, so the used space is polled until it is
            // non-zero.
            program.State.UpdateStatisticsImmediately();
            TestDispatcher.RunUntil(() => program.State.DriveStatistics.DownloadDriveUsedSpace > 0);

            // DownloadDestDrive holds the packages folder path under the program's home.
            Assert.Equal(Path.Combine(program.Home, "packages"), program.State.DriveStatistics.DownloadDestDrive);
            // The expected used space is 3 × 65536 / 2^30 = 0.00018310546875, compared to 12
            // decimal places.
            Assert.Equal(3 * 65536 / Math.Pow(2, 30), program.State.DriveStatistics.DownloadDriveUsedSpace, 12);
            // Free space can't exceed total space on the measured drive.
            Assert.True(program.State.DriveStatistics.DownloadDriveTotalSpace >= program.State.DriveStatistics.DownloadDriveFreeSpace);
        }
    }
}
