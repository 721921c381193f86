namespace TELTATRO.CloudApiKit.Domain
{
    /// <summary>
    /// Represents the exit codes for the output target process
    /// </summary>
    public enum BuildCode
    {
        #region generic results

        /// <summary>
        /// Zero is the process success exit code; everything else is a failure or warning state.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The error code returned if the outputtarget build failed.
        /// </summary>
        BuildTargetFailed = 1,

        /// <summary>
        /// The error code returned if a later publish failed (CHM local files)
        /// </summary>
        PublishTargetFailed = 2,

        /// <summary>
        /// The error code returned if the build outputtarget completed with compile warnings.
        /// </summary>
        CompletedWithWarnings = 3,

        /// <summary>
        /// The error code returned if an outputtarget build was terminated as a result of compile errors.
        /// </summary>
        CompilerReportedErrors = 4,

        /// <summary>
        /// Build was aborted due to conditions which prevented import of required source files.
        /// </summary>
        FailedImportFiles = 5,

        /// <summary>
        /// Build was aborted due to a failure in loading a reference file.</summary>
        FailedFileLoad = 6,

        /// <summary>
        /// Build can not complete due to locating a missing linked file.
        /// </summary>
        MissingLinkedFile = 7,

        #endregion

        #region license states

        /// <summary>
        /// The error code returned if Flare is not permitted to run because it is linked to an un-licensed copy of Flare
        /// </summary>
        UnlicensedFlare = 2000,

        /// <summary>
        /// The error code returned if Flare is not permitted to run because it has not yet been activated.
        /// </summary>
        FlareNotActivated = 2001,

        /// <summary>
        /// The error code returned if Flare is not permitted to run because the user failed to enter a valid license/activation code.
        /// </summary>
        InvalidActivationCode = 2002,

        /// <summary>
        /// The error code returned if Flare is not permitted to run because it is no longer licensed..
        /// </summary>
        LicenseExpired = 2003,

        /// <summary>
        /// The error code returned if Flare is not permitted to run because the evaluation period has expired.
        /// </summary>
        EvaluationExpired = 2004,

        /// <summary>
        /// The error code returned if Flare is not permitted to run because the trial period has expired.
        /// </summary>
        TrialExpired = 2005,

        /// <summary>
        /// The error code returned if Flare was not allowed to run because the project file does not exist and no command was provided for creating a new project.
        /// </summary>
        ProjectFileDoesNotExist = 2006,

        /// <summary>
        /// The error code returned if Flare was not allowed to run because the batch command file was not found.
        /// </summary>
        BatchFileDoesNotExist = 2007,

        /// <summary>
        /// The error code returned if Flare was not allowed to run because it does not have permission to communicate with the servers which provide licensing authorization.
        /// </summary>
        SessionRequestFailed = 2008,

        /// <summary>
        /// The error code returned if Flare is not permitted to run because the SaaS server was not available.
        /// </summary>
        SessionTimeout = 2009,

        #endregion

        #region other stuff

        /// <summary>
        /// Codes are grouped by range: below 100 build results, 2000s licence and startup, 3000s
        /// project export.
        /// </summary>
        TargetNotFound = 2010,

        #endregion

        #region export project specific

        /// <summary>
        /// Nothing selected to export!
        /// </summary>
        MissingExportProjectFiles = 3001,

        ExportProjectFileOptionsError = 3002,

        ExportProjectFailed = 3003,

        ExportProjectDestinationNameNotSet = 3004,

        ExportProjectDestinationPathNotSet = 3005,

        ExportProjectTemplateNameNotSet = 3006,

        ExportProjectTemplateFolderNotSet = 3007,

        ExportProjectTargetPathNotSet = 3008,

        ExportProjectTargetPathNotFound = 3009,

        ExportProjectConditionalExpressionNotSet = 3010,

        ExportProjectFileTagExpressionNotSet = 3011,

        ExportProjectManualSelectionNoFiles = 3012

        #endregion
    }
}
