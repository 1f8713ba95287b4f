/*
 * Turns a bound package sequence into a one-item list holding a wrapper whose type comes from the
 * converter parameter, so an items control shows the whole set as a single entry. It returns null
 * when the value is not enumerable, the parameter is not a Type, or that type lacks IItemsWrapper,
 * and converting back is not supported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace UssManagement.Converters
{
    public class BoxingPackagesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var packages = value as System.Collections.IEnumerable;
            var packageType = parameter as Type;

            if( packages == null || packageType == null)
                return null;
                

            if (packageType.GetInterfaces().Any(x => x == typeof(IItemsWrapper)))
            {

                // The wrapper type is created by name from its own assembly, which needs a public
                // parameterless constructor.
                var wrapper = (IItemsWrapper)packageType.Assembly.CreateInstance(packageType.FullName);
                // The value must be a sequence of DownloadPackageInfoDomainModel here, or this
                // cast throws.
                wrapper.Packages = (IEnumerable<Models.DownloadPackageInfoDomainModel>)value;

                return new List<IItemsWrapper>() { wrapper };
            }
                
            else
                return null;
           
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
