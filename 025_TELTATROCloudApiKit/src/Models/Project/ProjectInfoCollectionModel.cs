/*
 * Groups a project's display properties as a list of label and value entries under one id and
 * project id.
 */
using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.Project
{
   public class ProjectInfoCollectionModel
   {
      public int Id { get; set; }
      public int ProjectId { get; set; }
      public List<ProjectInfoProperty> ProjectProperties { get; set; }
   }
}
