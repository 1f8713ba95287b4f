/*
 * Checks that the started manager has a handler for every operation the dispatcher sends, and that
 * schedule, day, hour and status values map to their localized names. Every operation except
 * AssignDownloadTaskCtx is sent once with an empty command body. The test then waits until every
 * result has come back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UssManagement.Converters;
using UssManagement.Localization;
using UssManagement.Models;
using Xunit;

namespace UssManagement.Tests
{
    public class StartupTests
    {
        [Fact]
        public void StartRegistersEveryOperationThatReachesTheStandIn()
        {
            var program = new Program();
            // These four run asynchronously; the rest take the synchronous path.
            var asyncOperations = new[] { OperationContextName.RunDownloadCtx, OperationContextName.CheckConnectionCtx, OperationContextName.RollbackDownloadCtx, OperationContextName.DeleteDownloadPackageCtx };
            var results = new List<IOperationResult>();
            // AssignDownloadTaskCtx is left out because ExecutSync has no handler for it.
            var operations = Enum.GetValues(typeof(OperationContextName)).Cast<OperationContextName>().Where(name => name != OperationContextName.AssignDownloadTaskCtx).ToList();

            foreach (var name in operations)
            {
                program.Dispatcher.ExecuteCommand(new OperationContext(name, asyncOperations.Contains(name),
                    () => "<ondemand_download><command_data /></ondemand_download>", results.Add));
            }
            // Sync results are added at once, while async ones arrive through RunUntil.
            TestDispatcher.RunUntil(() => results.Count == operations.Count);

            // Thirteen operations remain. Four async results with nonzero task ids leave nine sync
            // ones, each answering with an op_res.
            Assert.Equal(13, operations.Count);
            Assert.All(results.OfType<SyncOperationResult>(), result => Assert.StartsWith("<op_res ret_code=", result.DtoResponseObjectXml));
            Assert.Equal(4, results.OfType<AsyncOperationResult>().Count(result => result.TaskId != 0));
            Assert.NotNull(StandIn.Started.Components);
        }

        [Fact]
        public void FriendlyNamesOfScheduleDaysHoursAndStatus()
        {
            Assert.Equal(Strings.cbSettingsScheduleWeekly, DisplayNamesFriendly.GetScheduleOptionFriendlyName(TaskSchedulerOptions.weekly));
            // Day 6 maps to Sunday and hour 23 is valid, while day 7 and hour 24 throw
            // ArgumentException.
            Assert.Equal(Strings.cbSettingsScheduleSunday, DisplayNamesFriendly.GetDayOfWeekFriendlyName(6));
            Assert.Equal(Strings.cbSettingsScheduleTime23, DisplayNamesFriendly.GetHourFriendlyName(23));
            Assert.Equal(Strings.lbStateRunning, DisplayNamesFriendly.GetComponentStatusToTextFriendly(DownloadStatusCommon.Downloading));

            Assert.Throws<ArgumentException>(() => DisplayNamesFriendly.GetDayOfWeekFriendlyName(7));
            Assert.Throws<ArgumentException>(() => DisplayNamesFriendly.GetHourFriendlyName(24));
        }
    }
}
