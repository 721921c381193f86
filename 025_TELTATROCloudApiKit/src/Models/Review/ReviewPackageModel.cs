/*
 * Models a review package: a named set of review files on one commit and branch of a project, with
 * reviewers, source, status, author and totals. ReviewPackageUserModel ties one reviewer to a
 * package with a status.
 */
using System;
using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.Review
{
   public class ReviewPackageModel
   {
      public int Id { get; set; }
      public string Name { get; set; }
      public string Description { get; set; }
      public int LicenseId { get; set; }
      public int ProjectId { get; set; }
      public string CommitId { get; set; }
      public string BranchName { get; set; }
      public List<ReviewPackageUserModel> Reviewers { get; set; }
      public List<ReviewFileModel> ReviewFiles { get; set; }
      public ReviewPackageSource Source { get; set; }
      public ReviewPackageStatuses Status { get; set; }
      public string AuthorUserId { get; set; }
      public int? SourceBuildId { get; set; }
      public DateTime? CreatedOn { get; set; }

      public bool IsDeleted { get; set; }
      /// <summary>
      /// TotalReviewers and TotalReviewFiles are plain fields, not counts of the lists, so they can
      /// disagree with them.
      /// </summary>
      public int TotalReviewers { get; set; }
      public int TotalReviewFiles { get; set; }
      public string TocPath { get; set; }
   }

   public class ReviewPackageUserModel
   {
      public int Id { get; set; }
      public int ReviewPackageId { get; set; }
      public ReviewPackageModel ReviewPackage { get; set; }
      public string UserId { get; set; }
      public ReviewPackageReviewerStatuses Status { get; set; }
   }
}
