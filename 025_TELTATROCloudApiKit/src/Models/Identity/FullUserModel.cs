/*
 * Holds the models for bulk-adding users by email and name, the response that sorts submitted
 * users into four lists, and a user model extended with a license group type.
 */
using TELTATRO.CloudApiKit.Domain;

namespace TELTATRO.CloudApiKit.Models.Identity
{
    public class BulkUploadUserModel
    {
        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }
    }

    public class BulkUploadUsersResponse
    {
        public System.Collections.Generic.List<BulkUploadUserModel> NewUsers { get; set; }

        public System.Collections.Generic.List<BulkUploadUserModel> UsersAlreadyOnLicense { get; set; }

        public System.Collections.Generic.List<BulkUploadUserModel> InvalidEmailUsers { get; set; }

        public System.Collections.Generic.List<BulkUploadUserModel> UsersOverSeatLimit { get; set; }
    }

    /// <summary>
    /// Inherits every UserModel member, including the license role helpers, and adds only
    /// LicenseType.
    /// </summary>
    public class FullUserModel : UserModel
    {
        public LicenseGroupType LicenseType { get; set; }
    }
}
