/*
 * Models reviews of files. ReviewFileModel holds a file's license, project, commit, branch and
 * path, along with its status, author, reviewers, counts and the package it may belong to.
 * ReviewsPageModel carries one page of reviews with a flag for when all pages are loaded.
 * ReviewFileUserModel ties one reviewer to a review with a status.
 */
using System;
using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.Review
{
   public class ReviewFileModel
   {
      public int Id { get; set; }
      public int LicenseId { get; set; }
      public int? ProjectId { get; set; }
      public string CommitId { get; set; }
      public string Path { get; set; }
      public string BranchName { get; set; }
      public ReviewFileStatuses Status { get; set; }
      public string AuthorUserId { get; set; }
      public int? ReviewPackageId { get; set; }
      public List<ReviewFileUserModel> Reviewers { get; set; }
      /// <summary>
      /// Not derived from Reviewers; the two can differ if only one of them is set.
      /// </summary>
      public int TotalReviewers { get; set; }
      public DateTime? CreatedOn { get; set; }
      public bool IsDirty { get; set; }
      public int? Changes { get; set; }
      public int? Annotations { get; set; }
      public int FeatureSetVersion { get; set; }
      public string Name { get; set; }
      public int? SourceBuildId { get; set; }
      public bool IsDeleted { get; set; }
      public string ReviewPackageName { get; set; }
      public string ReviewPackageDescription { get; set; }
   }

   public class ReviewsPageModel
   {
      /// <summary>
      /// True once no further pages remain, so callers can stop requesting more.
      /// </summary>
      public bool AllPagesLoaded { get; set; }
      public IList<ReviewFileModel> Reviews { get; set; }
   }

   public class ReviewFileUserModel
   {
      public int Id { get; set; }
      public int ReviewId { get; set; }
      public ReviewFileModel Review { get; set; }
      public string UserId { get; set; }
      public ReviewFileReviewerStatuses Status { get; set; }
      public DateTime? UpdatedOn { get; set; }
   }
}
