/*
 * Reads disk usage for the folder that receives downloaded update packages and stores it in
 * gigabyte properties for display. UpdateDriveStatistics asks InteropCommandService for the
 * destination directory and falls back to the C:\ root when none is returned. It then fills total,
 * free and used space in that order. Nothing here runs on its own: a caller decides when to
 * refresh, and each call overwrites the previous figures.
 */
using System;
using System.IO;
using System.Linq;
using UssManagement.Helpers;

namespace UssManagement.Models
{
    public class DriveSpaceStatistics : DomainModelBase
    {
        private string _downloadDestDrive = @"C:\";

        private double _downloadDriveUsedSpace;
        private double _downloadDriveFreeSpace;
        private double _downloadDriveTotalSpace;        

        public string DownloadDestDrive
        {
            get { return _downloadDestDrive; }
            set { SetProperty(ref _downloadDestDrive, value, "DownloadDestDrive"); }
        }

        public double DownloadDriveUsedSpace
        {
            get
            {
                return _downloadDriveUsedSpace;
            }
            set
            {
                SetProperty(ref _downloadDriveUsedSpace, value, "DownloadDriveUsedSpace");
            }
        }

        public double DownloadDriveFreeSpace
        {
            get
            {
                return _downloadDriveFreeSpace;
            }
            set
            {
                SetProperty(ref _downloadDriveFreeSpace, value, "DownloadDriveFreeSpace");
            }
        }

        public double DownloadDriveTotalSpace
        {
            get
            {
                return _downloadDriveTotalSpace;
            }
            set
            {
                SetProperty(ref _downloadDriveTotalSpace, value, "DownloadDriveTotalSpace");
            }
        }

        public void UpdateDriveStatistics()
        {
            InteropCommandService.LogStack();
            
            // Divisor for converting byte counts: 2^30 = 1073741824, so a drive reporting
            // 536870912000 bytes shows as 500.0.
            var bytesInGb = Math.Pow(2, 30);
            // Every exception, including IO and access failures, is only logged. Properties
            // assigned before the failing step keep their new values, and the later ones keep the
            // values from the previous call.
            try
            {
                // if for some reason there is no folder for storing the updates created
                // should use the default destination - drive C
                var currDownloadDestDir = InteropCommandService.GetPackagesDestinationDirectory();
                // A null or empty answer is treated like a missing folder, and the same check
                // further down picks how used space is measured.
                this.DownloadDestDrive = string.IsNullOrEmpty(currDownloadDestDir) ? @"C:\" : currDownloadDestDir;

                var destDriveInfo = new DriveInfo(DownloadDestDrive);               

                this.DownloadDriveTotalSpace = destDriveInfo.TotalSize/bytesInGb;

                // used space: if there is no updates folder, compute it from the drive's occupied space
                // otherwise, sum up the files in the updates folder
                this.DownloadDriveFreeSpace = destDriveInfo.TotalFreeSpace/bytesInGb;
                // Used space means two different things here. With no folder it is the whole
                // drive's occupied space (total minus free). Otherwise it is only the combined
                // size of every file under the folder and its subfolders, so it can be far below
                // total minus free.
                this.DownloadDriveUsedSpace = string.IsNullOrEmpty(currDownloadDestDir) ?
                        (destDriveInfo.TotalSize - destDriveInfo.TotalFreeSpace) / bytesInGb :
                        Directory.GetFiles(currDownloadDestDir, "*", SearchOption.AllDirectories)
                            .Sum(t => (new FileInfo(t).Length))/bytesInGb;

            }
            catch (IOException e) { InteropCommandService.LogDebug(e.Message); }
            catch (Exception e) { InteropCommandService.LogDebug(e.Message); }
        }
    }


}
