/*
 * Carries a package sequence through IItemsWrapper, and its implicit parameterless constructor
 * lets BoxingPackagesConverter create it by name.
 */
using System.Collections.Generic;
using UssManagement.Helpers;
using UssManagement.Models;

namespace UssManagement.Converters
{
    class PackagesWrapper : DomainModelBase, IItemsWrapper
    {
        public IEnumerable<DownloadPackageInfoDomainModel> Packages
        {
            get;
            set;
        }
    }
}
