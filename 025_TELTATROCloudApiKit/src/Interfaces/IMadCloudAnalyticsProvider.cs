/*
 * Async contract for creating, reading, updating and deleting analytics keys under a license. Keys
 * are looked up by integer id, or by output key GUID in one method, and deletion returns a
 * boolean.
 */
namespace TELTATRO.CloudApiKit.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using TELTATRO.CloudApiKit.Models.Analytics;

    public interface IMadCloudAnalyticsProvider
    {
        Task<AnalyticsKeyBaseModel> CreateAnalyticsKeyAsync(
            int licenseId,
            string name,
            string description);

        Task<AnalyticsKeyBaseModel> UpdateAnalyticsKeyAsync(
            int id,
            string newName,
            string description);

        Task<List<AnalyticsKeyBaseModel>> GetAnalyticsKeysAsync(int licenseId);

        Task<AnalyticsKeyBaseModel> GetAnalyticsKeyByIdAsync(int id);

        Task<AnalyticsKeyBaseModel> GetAnalyticsKeyByOutputKeyAsync(Guid outputKey);

        Task<bool> DeleteAnalyticsKeyAsync(int id);
    }
}
