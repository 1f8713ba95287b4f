/*
 * Tests the journal's size cap and its confirmed clearing, the XML wire format of command requests
 * and responses, and the refusal of an operation with no registered handler. The journal test
 * supplies its own dialog service. The other two call the helpers directly, without a Program.
 */
using System;
using System.Linq;
using UssManagement.Helpers;
using UssManagement.Localization;
using UssManagement.Models;
using UssManagement.ViewModels;
using Xunit;

namespace UssManagement.Tests
{
    public class JournalAndDispatchTests
    {
        [Fact]
        public void JournalKeepsTheNewestHundredEntriesAndClearsOnConfirmation()
        {
            var dialogs = new TestDialogService();
            var journal = new JournalViewModel(dialogs);
            // Of 105 entries the newest 100 stay, newest first: event 104 down to event 5. Events
            // 0 to 4 are dropped.
            for (var i = 0; i < 105; i++)
            {
                journal.AddEntry(new JournalEntry { EventName = "event " + i });
            }

            Assert.Equal(100, journal.Entries.Count);
            Assert.Equal("event 104", journal.Entries.First().EventName);
            Assert.Equal("event 5", journal.Entries.Last().EventName);

            // Clearing asks first, and a false answer keeps all 100 entries.
            dialogs.Answer = false;
            journal.ClearAllCommand.Execute(null);
            Assert.Equal(100, journal.Entries.Count);
            dialogs.Answer = true;
            journal.ClearAllCommand.Execute(null);
            Assert.Empty(journal.Entries);
            Assert.Equal(Strings.journalDialogClearTitle, dialogs.Shown.Last().Title);
        }

        [Fact]
        public void RequestsAndResponsesHaveTheServiceWireFormat()
        {
            // The template wraps the body in ondemand_download and command_data, and ComponentId
            // is written as component_id.
            var request = SerializationHelper.SerializeObjectToXmlString(new DownloadServerCommandRequestTemplate<StartDownloadCommandRequest>
            {
                RequestBody = new StartDownloadCommandRequest { ComponentId = 5 }
            });
            // ret_code and description are attributes of op_res, and the body sits inside data.
            var response = SerializationHelper.DeserializeObjectFromXmlString<DownloadServerCommandResponseTemplate<CheckConnectionCommandResponse>>(
                "<op_res ret_code=\"3\" description=\"no\"><data><connection>true</connection></data></op_res>");

            Assert.Equal("<ondemand_download><command_data><component_id>5</component_id></command_data></ondemand_download>", request);
            Assert.Equal(3, response.RetCode);
            Assert.Equal("no", response.Description);
            Assert.True(response.ResponseBody.Connection);
        }

        [Fact]
        public void UnregisteredOperationIsRefused()
        {
            var responseXml = string.Empty;
            // AssignDownloadTaskCtx has no handler for ExecutSync, so the call throws with the
            // operation's name appended to the message.
            var context = new OperationContext(OperationContextName.AssignDownloadTaskCtx, false, () => string.Empty, null);

            var error = Assert.Throws<InvalidOperationException>(() => OperationHandlerStorage.ExecutSync(context, ref responseXml));

            Assert.Equal(Strings.exceptionHandlerForOperationNotRegistered + "AssignDownloadTaskCtx", error.Message);
        }
    }
}
