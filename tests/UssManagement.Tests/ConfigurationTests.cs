using UssManagement.Models;
using Xunit;

namespace UssManagement.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void SavedLocalServerSettingsLoadAgain()
        {
            var program = new Program();
            var configuration = program.NewConfiguration();
            configuration.ProxyParametersModel.DownloadSource = DownloadSourceOptions.LocalServer;
            configuration.ProxyParametersModel.SourceLocalServer = "https://127.0.0.1:8443";
            configuration.NetworkParametersModel.DownloadBlockSize = "4096";
            configuration.NetworkParametersModel.DownloadTimeout = "600";
            configuration.NetworkParametersModel.WaitTimeRetryDownload = "5";
            configuration.NetworkParametersModel.RetryDownloadCount = "3";
            configuration.NetworkParametersModel.StoreUpdatesCount = "10";
            configuration.NetworkParametersModel.DaysStorePerformedTasks = "30";
            configuration.ScheduleParametersModel.DownloadFrequency = TaskSchedulerOptions.daily;
            configuration.ScheduleParametersModel.Hour = 7;
            Assert.True(configuration.SaveConfigurationCommand.CanExecute(null));

            configuration.SaveConfigurationCommand.Execute(null);
            var loaded = program.NewConfiguration();

            Assert.Equal(DownloadSourceOptions.LocalServer, loaded.ProxyParametersModel.DownloadSource);
            Assert.Equal("https://127.0.0.1:8443", loaded.ProxyParametersModel.SourceLocalServer);
            Assert.Equal("4096", loaded.NetworkParametersModel.DownloadBlockSize);
            Assert.Equal("30", loaded.NetworkParametersModel.DaysStorePerformedTasks);
            Assert.Equal(TaskSchedulerOptions.daily, loaded.ScheduleParametersModel.DownloadFrequency);
            Assert.Equal(7, program.State.Hour);
            Assert.False(loaded.ProxyParametersModel.IsDirty);
        }
    }
}
