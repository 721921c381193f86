/*
 * Links a user id to a project id, along with that user's project dashboard settings string.
 */
using TELTATRO.CloudApiKit.Models.Identity;

namespace TELTATRO.CloudApiKit.Models.Project
{
   public class ProjectUserModel
   {
      public string UserId { get; set; }
   
      public int ProjectId { get; set; }
      
      public string ProjectDashBoardSettings { get; set; }
   }
}
