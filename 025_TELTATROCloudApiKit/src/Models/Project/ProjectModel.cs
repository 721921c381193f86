/*
 * Defines the core project shapes. ProjectModel and ProjectSimplifiedModel hold the same identity,
 * appearance, vanity, license and status fields, and the simplified one adds an optional access
 * flag. Link classes join a project id to a team or a user. ProjectSimplifiedWithTeamAndUserModel
 * extends the simplified view with those team and user links.
 */
using TELTATRO.CloudApiKit.Domain.Projects;
using TELTATRO.CloudApiKit.Models.Identity;
using TELTATRO.CloudApiKit.Models.Team;

using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.Project
{
   public class ProjectModel
   {
      public int Id { get; set; }
      
      public string Name { get; set; }
      
      public string Initials { get; set; }
      
      public string Description { get; set; }
      
      public string AvatarUrl { get; set; }
      
      public string Color { get; set; }
      
      public string VanityContainerName { get; set; }
      
      public string VanityDomain { get; set; }
      
      public int? SourceControlProjectId { get; set; }
      
      public int LicenseId { get; set; }
      
      public bool IsDeleted { get; set; }
      
      public ProjectStatus Status { get; set; }

      /// <summary>
      /// A settable string kept alongside Status; no code here keeps the two in step.
      /// </summary>
      public string StatusDisplay { get; set; }
   }

   public class ProjectSimplifiedModel
   {
      public int Id { get; set; }
      
      public string Name { get; set; }
      
      public string Initials { get; set; }
      
      public string Description { get; set; }
      
      public string AvatarUrl { get; set; }
      
      public string Color { get; set; }
      
      public string VanityContainerName { get; set; }
      
      public string VanityDomain { get; set; }
      
      public int? SourceControlProjectId { get; set; }
      
      public int LicenseId { get; set; }
      
      public bool IsDeleted { get; set; }
      
      public ProjectStatus Status { get; set; }

      public string StatusDisplay { get; set; }
      
      /// <summary>
      /// Nullable, so readers must handle null as well as true and false.
      /// </summary>
      public bool? UserHasAccess { get; set; }
   }

   public class ProjectSimplifiedTeamModel
   {
      public int ProjectId { get; set; }
      
      public int TeamId { get; set; }
      
      public TeamModel Team { get; set; }
   }

   /// <summary>
   /// Keyed by a string UserId and holding a UserSimplifiedModel, unlike team links, which use int
   /// ids.
   /// </summary>
   public class ProjectSimplifiedUserModel
   {
      public int ProjectId { get; set; }
      
      public string UserId { get; set; }
      
      public UserSimplifiedModel User { get; set; }
   }

   /// <summary>
   /// Inherits every ProjectSimplifiedModel field, so it can be used wherever that type is
   /// expected.
   /// </summary>
   public class ProjectSimplifiedWithTeamAndUserModel : ProjectSimplifiedModel
   {
      public ICollection<ProjectSimplifiedTeamModel> ProjectTeams { get; set; }
      
      public ICollection<ProjectSimplifiedUserModel> ProjectUsers { get; set; }
   }
}
