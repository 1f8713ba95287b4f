/*
 * Converts PNG bytes to a frozen BitmapImage for binding; any value that is not a byte array gives
 * null, and converting back is not supported.
 */
using System;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace UssManagement.Converters
{
    /// <summary>
    /// Turns an image of the Images resource (PNG bytes) into a BitmapImage
    /// </summary>
    public class ImageResourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var imageBytes = value as byte[];
            if (imageBytes == null)
                return null;

            var image = new BitmapImage();
            image.BeginInit();
            // OnLoad reads the whole stream during EndInit, so the image no longer needs the
            // stream afterwards.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = new MemoryStream(imageBytes);
            image.EndInit();
            // Freezing makes the image read-only and usable from threads other than the one that
            // created it.
            image.Freeze();
            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
