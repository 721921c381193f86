/*
 * Joins one project to one team, holding both ids and both full models.
 */
using TELTATRO.CloudApiKit.Models.Team;

namespace TELTATRO.CloudApiKit.Models.Project
{
   public class ProjectTeamModel
   {
      public int ProjectId { get; set; }
      
      public ProjectModel Project { get; set; }
      
      public int TeamId { get; set; }
      
      public TeamModel Team { get; set; }
   }
}
