/*
 * Carries only a project status, the value a project is to be changed to.
 */
using TELTATRO.CloudApiKit.Domain.Projects;

namespace TELTATRO.CloudApiKit.Models.Project
{
   public class ChangeProjectStatusModel
   {
      public ProjectStatus Status { get; set; }
   }
}
