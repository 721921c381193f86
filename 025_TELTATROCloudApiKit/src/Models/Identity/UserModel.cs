/*
 * Holds user profile data plus two helpers that answer which central roles a user holds on a given
 * license. GetLicenseRoles filters CentralRoles by license id and drops duplicate role types, and
 * HasLicenseRole searches that result. FullName and PhoneNumber are derived and left out of JSON.
 */
using System.Collections.Generic;
using System.Linq;
using TELTATRO.CloudApiKit.Domain;
using TELTATRO.CloudApiKit.Models.Permissions;
using Newtonsoft.Json;

namespace TELTATRO.CloudApiKit.Models.Identity
{
    public class UserModel
    {
        public string Id { get; set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>
        /// Null names interpolate as empty, so with both missing the result is a single space.
        /// </summary>
        [JsonIgnore]
        public string FullName => $"{FirstName} {LastName}";

        [JsonIgnore]
        public string PhoneNumber
        {
            get
            {
                // Returns an empty string, not null, when there is no list or it is empty;
                // otherwise the first entry's Value, which may itself be null.
                if (PhoneNumbers == null || PhoneNumbers.Count == 0)
                    return string.Empty;

                return PhoneNumbers[0].Value;
            }
        }

        public string Email { get; set; }

        public AvatarModel Avatar { get; set; }

        public byte[] AvatarImage { get; set; }

        public string Biography { get; set; }

        public string Location { get; set; }

        public string Title { get; set; }

        public string Department { get; set; }

        public string SeconderyEmail { get; set; }

        public UserOnlineStatusType OnlineStatus { get; set; }

        public IList<IdentityUserRole> Roles { get; set; }

        public IList<PhoneNumberModel> PhoneNumbers { get; set; }

        public IList<CentralRoleModel> CentralRoles { get; set; }

        public override string ToString()
        {
            return UserName;
        }

        public string Initials { get; set; }

        public List<CentralRoleType> GetLicenseRoles(int licenseId)
        {
            // Throws ArgumentNullException when CentralRoles is null. Roles with no LicenseId are
            // skipped, and grouping by Type keeps each role type once, so two roles of the same
            // type on license 5 yield that type once.
            return CentralRoles.AsQueryable()
                .Where(r => r.LicenseId != null && r.LicenseId.Value == licenseId)
                .GroupBy(r => r.Type)
                .Select(r => r.Key)
                .ToList();
        }

        public bool HasLicenseRole(int licenseId, CentralRoleType roleType)
        {
            // Rebuilds the role list on every call.
            return GetLicenseRoles(licenseId).Contains(roleType);
        }
    }

    public class IdentityUserRole
    {
        private string UserId { get; set; }

        private string RoleId { get; set; }
    }
}
