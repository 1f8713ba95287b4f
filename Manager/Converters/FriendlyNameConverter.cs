using System;
using System.Windows.Data;
using UssManagement.Models;

namespace UssManagement.Converters
{
    /// <summary>
    /// Display text of a value: schedule option, download status, day of week or hour (parameter "Day" or "Hour"
    /// for a number), and date and time for unix seconds
    /// </summary>
    public class FriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value)
            {
                case TaskSchedulerOptions option:
                    return DisplayNamesFriendly.GetScheduleOptionFriendlyName(option);
                case DownloadStatusCommon status:
                    return DisplayNamesFriendly.GetComponentStatusToTextFriendly(status);
                case ushort number:
                    return "Hour".Equals(parameter) ? DisplayNamesFriendly.GetHourFriendlyName(number) : DisplayNamesFriendly.GetDayOfWeekFriendlyName(number);
                case long unixSeconds:
                    return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixSeconds).ToLocalTime().ToString("g");
                default:
                    return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
