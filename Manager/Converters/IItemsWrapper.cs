using System.Collections.Generic;
using UssManagement.Models;

namespace UssManagement.Converters
{
    /// <summary>
    /// Wraps the packages of a component into one item
    /// </summary>
    public interface IItemsWrapper
    {
        IEnumerable<DownloadPackageInfoDomainModel> Packages { get; set; }
    }
}
