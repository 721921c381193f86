namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// The licence state of a plug-in, as the host and the plug-in's transporter read it.
    /// </summary>
    public interface IPluginLicenseController
    {
        /// <summary>
        /// True while the plug-in runs without a licence, in its trial.
        /// </summary>
        bool InTrial { get; }
    }
}
