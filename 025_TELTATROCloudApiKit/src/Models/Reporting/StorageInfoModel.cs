using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.Reporting
{
    /// <summary>
    /// Storage used by a licence, in bytes, and by each of its projects.
    /// </summary>
    public class StorageInfoModel
    {
        public int LicenseId { get; set; }

        public long TotalAzureFilesSize { get; set; }

        public List<StorageInfoItemModel> Projects { get; set; }
    }

    /// <summary>
    /// Storage used by one project, in bytes.
    /// </summary>
    public class StorageInfoItemModel
    {
        public int ProjectId { get; set; }

        public string Name { get; set; }

        public long TotalAzureFilesSize { get; set; }
    }
}
