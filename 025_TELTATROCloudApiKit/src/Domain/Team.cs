/*
 * Team inside a license, with a name, description, initials and avatar. Members are held in Users,
 * and project links go through ProjectTeam rows. CreatedById is nullable, so a team can have no
 * recorded creator.
 */
using System.Collections.Generic;
using TELTATRO.CloudApiKit.Domain.Identity;
using TELTATRO.CloudApiKit.Domain.Licenses;
using TELTATRO.CloudApiKit.Domain.Projects;

namespace TELTATRO.CloudApiKit.Domain
{
    public class Team : Entity
    {
        public string Name { get; set; }
        public int LicenseId { get; set; }
        public string Description { get; set; }
        public Avatar Avatar { get; set; }
        public License License { get; set; }
        public ICollection<User> Users { get; set; }
        public ICollection<ProjectTeam> TeamProjects { get; set; }
        public User CreatedBy { get; set; }
        public int? CreatedById { get; set; }
        public string Initials { get; set; }
    }
}
