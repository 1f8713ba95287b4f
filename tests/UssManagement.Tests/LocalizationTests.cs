/*
 * Checks that two strings come from the localized resource with their expected text.
 */
using UssManagement.Localization;
using Xunit;

namespace UssManagement.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void StringsComeFromTheResource()
        {
            Assert.Equal("Сохранить", Strings.btnSettingsSave);
            Assert.Equal("ГБ", Strings.lbStateGb);
        }
    }
}
