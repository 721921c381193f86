/*
 * Holds stored statistics for one project: build counts, target count, file sizes and counts by
 * kind, total storage, team and member counts, timestamps and a simplified view of the project.
 */
using TELTATRO.CloudApiKit.Models.Build;

using System;

namespace TELTATRO.CloudApiKit.Models.Project
{
   public class ProjectInfoModel
   {
      public int Id { get; set; }
      
      public int ProjectId { get; set; }
      
      public int TotalBuilds { get; set; }

      public int TotalStoredBuilds { get; set; }

      public int TotalLiveBuilds { get; set; }

      public int TotalTargets { get; set; }
      
      /// <summary>
      /// Sizes are long so that totals beyond the int range fit, while counts stay int.
      /// </summary>
      public long TotalGitFilesSize { get; set; }
      
      public long TotalAzureFilesSize { get; set; }

      public long TotalBuildsSize { get; set; }
      
      public long ResourceFileSize { get; set; }
      
      public int ResourceFileCount { get; set; }
      
      public long TopicFileSize { get; set; }
      
      public int TopicFileCount { get; set; }
      
      public long ProjectFileSize { get; set; }
      
      public int ProjectFileCount { get; set; }
      
      public long TotalSourceFileSize { get; set; }

      public int TotalSourceFileCount { get; set; }

      /// <summary>
      /// Set directly; nothing here computes it from the other size fields, so it can differ from
      /// their sum.
      /// </summary>
      public long TotalProjectStorage { get; set; }
      
      public int TotalFilesCount { get; set; }
      
      public int TotalTeamsCount { get; set; }
      
      public int TotalMembers { get; set; }
      
      /// <summary>
      /// CreatedOn and UpdatedOn are plain DateTime values with no time zone handling in this
      /// class.
      /// </summary>
      public DateTime CreatedOn { get; set; }
      
      public DateTime UpdatedOn { get; set; }
      
      public ProjectSimplifiedModel Project { get; set; }
   }
}
