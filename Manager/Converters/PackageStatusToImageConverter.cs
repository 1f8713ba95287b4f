/*
 * Chooses a status icon for a package: Active, Installed and Failed each pass a different image
 * resource to ImageResourceConverter for conversion to a BitmapImage, and any other status yields
 * null, so no image is shown. Converting back is not supported.
 */
using System;
using System.Text;
using System.Windows.Data;
using UssManagement.Localization.Images;
using UssManagement.Models;

namespace UssManagement.Converters
{
    public class PackageStatusToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This unboxing cast throws if the bound value is null or is not a PackageStatus.
            PackageStatus status = (PackageStatus)value;
            // A new converter is made on each call, and the same culture is passed on to it.
            ImageResourceConverter conv = new ImageResourceConverter();

            switch (status)
            {
                case PackageStatus.Active:
                    return conv.Convert(Images.update_status_active, typeof(System.Windows.Media.Imaging.BitmapImage), null, culture);
                case PackageStatus.Installed:
                    return conv.Convert(Images.update_status_reserved, typeof(System.Windows.Media.Imaging.BitmapImage), null, culture);
                case PackageStatus.Failed:
                    return conv.Convert(Images.update_status_invalid, typeof(System.Windows.Media.Imaging.BitmapImage), null, culture);
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
