/*
 * Links one user to one audit category, pairing each foreign key with its navigation property.
 */
namespace TELTATRO.CloudApiKit.Domain.Auditing
{
    using Identity;

    public class UserAuditCategory : Entity
    {
        public string UserId { get; set; }
        public virtual User User { get; set; }
        public int AuditCategoryId { get; set; }
        public virtual AuditCategory AuditCategory { get; set; }
    }
}
