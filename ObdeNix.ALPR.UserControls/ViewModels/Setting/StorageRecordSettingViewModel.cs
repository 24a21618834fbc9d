/*
 * Lists the machine's drives as Partition records of root path, drive type, free space and total
 * space; DriveInfo reports bytes, which are divided by 2^30 to give gigabytes.
 */
using System.Collections.Generic;
using System.IO;

namespace ObdeNix.ALPR.UserControls.ViewModels.Setting
{
    public class Partition
    {
        public string PartitionRootPath { get; set; }

        public DriveType DriveType { get; set; }

        public double FreeSpaceGB { get; set; }

        public double TotalSpaceGB { get; set; }
    }

    public class StorageRecordSettingViewModel
    {
        /// <summary>
        /// 1024³ bytes, so 536870912 free bytes give 0.5 GB.
        /// </summary>
        private const double GB = 1024d * 1024 * 1024;

        public static StorageRecordSettingViewModel Instance { get; } = new StorageRecordSettingViewModel();

        /// <summary>
        /// The machine's ready drives, removable ones only when asked.
        /// </summary>
        public List<Partition> GetPartitions(bool includeRemovable)
        {
            var partitions = new List<Partition>();
            foreach (var drive in DriveInfo.GetDrives())
            {
                // IsReady is checked first because an empty card reader or disc drive throws when
                // its sizes are read.
                if (drive.IsReady && (includeRemovable || drive.DriveType != DriveType.Removable))
                {
                    // AvailableFreeSpace is the space free to the current user, which may be less
                    // than the drive's total free space.
                    partitions.Add(new Partition
                    {
                        PartitionRootPath = drive.RootDirectory.FullName,
                        DriveType = drive.DriveType,
                        FreeSpaceGB = drive.AvailableFreeSpace / GB,
                        TotalSpaceGB = drive.TotalSize / GB
                    });
                }
            }
            return partitions;
        }
    }
}
