/*
 * Records one publish event: the build that was published, the project user who published it, and
 * when.
 */
using TELTATRO.CloudApiKit.Models.Build;

using System;

namespace TELTATRO.CloudApiKit.Models.Project
{
   public class PublishEventModel
   {
      public int Id { get; set; }

      public BuildModel Build { get; set; }
      
      public ProjectUserModel PublishedBy { get; set; }
      
      public DateTime CreatedOn { get; set; }
   }
}
