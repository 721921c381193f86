namespace TELTATRO.CloudApiKit.Domain.SourceControl
{
    /// <summary>
    /// Values match GitLab access levels and GitLabAccessLevel, without a None member.
    /// </summary>
    public enum AccessLevel
    {
        /// <summary>
        /// Gitlab uses this number for the Author role of a Gitlab.Member
        /// </summary>
        Guest = 10,

        /// <summary>
        /// No Gitlab Mapping, this is used for consistency between the src & destination projects.
        /// </summary>
        Reporter = 20,

        /// <summary>
        /// Gitlab uses this number for the Contributor role of a Gitlab.Member
        /// </summary>
        Developer = 30,

        /// <summary>
        /// Gitlab uses this number for the Editor role of a Gitlab.Member
        /// </summary>
        Master = 40,

        /// <summary>
        /// Gitlab uses this number for the Admin role of a Gitlab.Member
        /// </summary>
        Owner = 50
    }

    /// <summary>
    /// Several members share a value, Failed and NotImplemented are both 404, so converting a value
    /// back gives one member name for both.
    /// </summary>
    public enum ErrorCodes
    {
        /// <summary>
        /// 200 OK
        /// </summary>
        Success,

        /// <summary>
        /// 404 Not Found
        /// </summary>
        Failed = 404,

        /// <summary>
        /// 400 Bad Request
        /// </summary>
        Unauthorized = 400,

        /// <summary>
        /// 401 Unauthorized
        /// </summary>
        Undefined = 401,

        /// <summary>
        /// 403 Forbidden
        /// </summary>
        Denied = 403,

        /// <summary>
        /// 404 Not Found
        /// </summary>
        NotImplemented = 404
    }
}
