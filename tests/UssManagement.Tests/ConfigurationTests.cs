/*
 * Tests the configuration view model's load, save and cancel cycle and the validation of its
 * network and proxy models. Each test gets a fresh Program. NewConfiguration runs
 * GetConfigurationCommand, so a second call reads back what an earlier save wrote to
 * configuration.xml under the home folder. Tests that save use FillNetworkParameters, which sets
 * the same valid network values each time.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UssManagement.Localization;
using UssManagement.Models;
using UssManagement.ViewModels;
using Xunit;

namespace UssManagement.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// Every value passes validation. The block size 4096 is later read back to show that a
        /// reload or a cancel restored it.
        /// </summary>
        private static void FillNetworkParameters(ConfigurationViewModel configuration)
        {
            configuration.NetworkParametersModel.DownloadBlockSize = "4096";
            configuration.NetworkParametersModel.DownloadTimeout = "600";
            configuration.NetworkParametersModel.WaitTimeRetryDownload = "5";
            configuration.NetworkParametersModel.RetryDownloadCount = "3";
            configuration.NetworkParametersModel.StoreUpdatesCount = "10";
            configuration.NetworkParametersModel.DaysStorePerformedTasks = "30";
        }

        [Fact]
        public void SavedLocalServerSettingsLoadAgain()
        {
            var program = new Program();
            var configuration = program.NewConfiguration();
            configuration.ProxyParametersModel.DownloadSource = DownloadSourceOptions.LocalServer;
            configuration.ProxyParametersModel.SourceLocalServer = "https://127.0.0.1:8443";
            FillNetworkParameters(configuration);
            configuration.ScheduleParametersModel.DownloadFrequency = TaskSchedulerOptions.daily;
            configuration.ScheduleParametersModel.Hour = 7;
            // CanExecute confirms that the filled values pass validation before the save.
            Assert.True(configuration.SaveConfigurationCommand.CanExecute(null));

            configuration.SaveConfigurationCommand.Execute(null);
            // A new view model loads from the saved file, so every value checked below went
            // through a save and a reload.
            var loaded = program.NewConfiguration();

            Assert.Equal(DownloadSourceOptions.LocalServer, loaded.ProxyParametersModel.DownloadSource);
            Assert.Equal("https://127.0.0.1:8443", loaded.ProxyParametersModel.SourceLocalServer);
            Assert.Equal("4096", loaded.NetworkParametersModel.DownloadBlockSize);
            Assert.Equal("30", loaded.NetworkParametersModel.DaysStorePerformedTasks);
            Assert.Equal(TaskSchedulerOptions.daily, loaded.ScheduleParametersModel.DownloadFrequency);
            // The loaded hour is read back through the shared State model.
            Assert.Equal(7, program.State.Hour);
            // A freshly loaded model is not dirty.
            Assert.False(loaded.ProxyParametersModel.IsDirty);
            Assert.Equal(Strings.journalOpFinishSuccess, program.Journal.Entries.First().EventDescription);

            var file = Path.Combine(program.Home, "configuration.xml");
            // Editing the saved file by hand changes what the next load reads. The address scheme
            // comes back as written, http as well as https.
            File.WriteAllText(file, File.ReadAllText(file).Replace("https://", "http://"));
            Assert.Equal("http://127.0.0.1:8443", program.NewConfiguration().ProxyParametersModel.SourceLocalServer);
        }

        [Fact]
        public void SavedDirectorySourceLoadsAgain()
        {
            var program = new Program();
            var configuration = program.NewConfiguration();
            configuration.ProxyParametersModel.DownloadSource = DownloadSourceOptions.FromDirectory;
            configuration.ProxyParametersModel.SourceFromDirectory = program.Home;
            FillNetworkParameters(configuration);

            configuration.SaveConfigurationCommand.Execute(null);
            var loaded = program.NewConfiguration();

            Assert.Equal(DownloadSourceOptions.FromDirectory, loaded.ProxyParametersModel.DownloadSource);
            Assert.Equal(program.Home, loaded.ProxyParametersModel.SourceFromDirectory);
            // With a directory as the source, CheckConnectionCommand can't run.
            Assert.False(loaded.CheckConnectionCommand.CanExecute(null));
        }

        [Fact]
        public void CancelRestoresTheLoadedSettings()
        {
            var program = new Program();
            var configuration = program.NewConfiguration();
            FillNetworkParameters(configuration);
            // The save gives Cancel something to restore. The later block size and source revert
            // to the saved 4096 and to KbServer, the source that was never changed.
            configuration.SaveConfigurationCommand.Execute(null);

            configuration.NetworkParametersModel.DownloadBlockSize = "8192";
            configuration.ProxyParametersModel.DownloadSource = DownloadSourceOptions.LocalServer;
            Assert.True(configuration.NetworkParametersModel.IsDirty);
            configuration.CancelChangeConfigurationCommand.Execute(null);

            Assert.Equal("4096", configuration.NetworkParametersModel.DownloadBlockSize);
            Assert.Equal(DownloadSourceOptions.KbServer, configuration.ProxyParametersModel.DownloadSource);
            Assert.False(configuration.NetworkParametersModel.IsDirty);
        }

        [Fact]
        public void CheckConnectionShowsAndJournalsTheAnswer()
        {
            var program = new Program();
            var configuration = program.NewConfiguration();
            // Port 0 lets the system pick a free port. The first check finds this socket listening
            // and succeeds; after Stop the same address fails.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            configuration.ProxyParametersModel.DownloadSource = DownloadSourceOptions.LocalServer;
            configuration.ProxyParametersModel.SourceLocalServer = "https://127.0.0.1:" + port;

            configuration.CheckConnectionCommand.Execute(null);
            // Each check answers with a dialog, so the count of shown dialogs marks when each
            // result has been handled.
            TestDispatcher.RunUntil(() => program.Dialogs.Shown.Count == 1);
            listener.Stop();
            configuration.CheckConnectionCommand.Execute(null);
            TestDispatcher.RunUntil(() => program.Dialogs.Shown.Count == 2);

            // The failure text starts with the fail string and carries more after it.
            Assert.Equal(Strings.journalTestConnectionSuccess, program.Dialogs.Shown[0].InformationText);
            Assert.StartsWith(Strings.journalTestConnectionFail, program.Dialogs.Shown[1].InformationText);
            Assert.Equal(Strings.journalEventCheckConnection, program.Journal.Entries.First().EventName);
        }

        [Fact]
        public void NetworkAndProxyValuesAreValidated()
        {
            // The indexer returns the error for a property name, or an empty string when the value
            // is valid. Here "12a" has a bad character, 100 is out of range and 10485760 is
            // accepted.
            var network = new NetworkParametersDomainModel { DownloadBlockSize = "12a" };
            Assert.Equal(Strings.validationNotValidCharacter, network["DownloadBlockSize"]);
            network.DownloadBlockSize = "100";
            Assert.Equal(Strings.validationOutOfRange, network["DownloadBlockSize"]);
            Assert.False(network.IsValid);
            network.DownloadBlockSize = "10485760";
            Assert.Equal(string.Empty, network["DownloadBlockSize"]);
            Assert.True(network.IsValid);

            // Port 70000 passes while the proxy type isn't manual. Once the proxy is manually
            // defined, the same value is out of range.
            var proxy = new ProxyParametersDomainModel { Port = "70000" };
            Assert.Equal(string.Empty, proxy["Port"]);
            proxy.Type = ProxyOptions.manual_defined;
            Assert.Equal(Strings.validationOutOfRange, proxy["Port"]);
            proxy.DownloadSource = DownloadSourceOptions.LocalServer;
            // This address is rejected for its format, which makes the whole proxy model invalid.
            proxy.SourceLocalServer = "http://server";
            Assert.Equal(Strings.validationInvalidAddressFormat, proxy["SourceLocalServer"]);
            Assert.False(proxy.IsValidModel());
            // Two DTOs whose passwords differ only in letter case are not equal.
            Assert.NotEqual(new ProxySettingsDto { Password = "secret" }, new ProxySettingsDto { Password = "Secret" });
        }

        [Fact]
        public void InvalidSettingsCanNotBeSaved()
        {
            var program = new Program();
            var configuration = program.NewConfiguration();
            // A retry count of zero fails validation, which disables saving.
            configuration.NetworkParametersModel.RetryDownloadCount = "0";
            Assert.NotEmpty(configuration.NetworkParametersModel["RetryDownloadCount"]);

            Assert.False(configuration.SaveConfigurationCommand.CanExecute(null));
        }
    }
}
