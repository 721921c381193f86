using System.Threading.Tasks;

namespace TELTATRO.PublishingKit
{
    /// <summary>
    /// A transporter whose destination is licensed: while its plug-in is in trial it warns once
    /// per publish, and it counts the files it lets through (UploadFileCount) for the trial's
    /// limit, which each destination applies in Accepts.
    /// </summary>
    public abstract partial class LicensedFileTransporter : FileTransporter
    {
        protected int UploadFileCount { get; set; }

        public override async Task InitializeAsync(string user, string password)
        {
            await base.InitializeAsync(user, password);
            UploadFileCount = 0;
            if (Publisher != null && PluginLicenseController != null && PluginLicenseController.InTrial)
                LogWarning("The destination's plug-in is not licensed and runs in its trial, which publishes only part of the output.", TrialWarningErrorID);
        }
    }
}
