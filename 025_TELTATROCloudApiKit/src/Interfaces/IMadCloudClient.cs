/*
 * Declares the contract for a client of a cloud service, covering connection settings, session and
 * login, project and source-control lookups, licenses, permissions, storage, analytics keys,
 * publish uploads and reviews. The interface sets no call order itself. Results come back in
 * several shapes: plain models, MadCloudResult wrappers, raw Stream values and a bare
 * HttpResponseMessage, so each member's return type decides how a caller reads it.
 */
using TELTATRO.CloudApiKit.Helpers;
using TELTATRO.CloudApiKit.Models;
using TELTATRO.CloudApiKit.Models.Analytics;
using TELTATRO.CloudApiKit.Models.Build;
using TELTATRO.CloudApiKit.Models.Common;
using TELTATRO.CloudApiKit.Models.Identity;
using TELTATRO.CloudApiKit.Models.License;
using TELTATRO.CloudApiKit.Models.Permissions;
using TELTATRO.CloudApiKit.Models.Project;
using TELTATRO.CloudApiKit.Models.Reporting;
using TELTATRO.CloudApiKit.Models.Review;
using TELTATRO.CloudApiKit.Models.SourceControl;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using TELTATRO.CloudApiKit.Enums;

namespace TELTATRO.CloudApiKit.Interfaces
{
	public interface IMadCloudClient
	{
		string Authority { get; }
		string Subdomain { get; }
		string ApiPath { get; }
		bool IsApiRunningLocally { get; }

		/// <summary>
		/// The bearerToken defaults to null, so a caller can initialize with just the API path and
		/// supply no token.
		/// </summary>
		void Initialize(string apiPath, string bearerToken = null);

		Task<bool> CanCheckSessionTokenAsync();

		Task<bool> CanCheckSessionTokenAsync(string username);

		Task<bool> AuthorizeAsync();

		/// <summary>
		/// Unlike the parameterless synchronous Login, this takes credentials and yields a Tuple of
		/// a bool and a string rather than a plain flag.
		/// </summary>
		Task<Tuple<bool, string>> LoginAsync(string username, string password);

		Task LogoutAsync();

		bool Login();

		bool ShowLoginDialog();

		string GetBearerToken();

		/// <summary>
		/// The branch defaults to "master", as it also does in GetLastCommit and UnprotectBranch,
		/// so omitting it targets that branch name; isNewProject defaults to false.
		/// </summary>
		Task<bool> ProjectGitCommited(int projectId, bool isNewProject = false, string branchName = "master");

		Task<GitLabProjectModel> GetGitProject(int gitProjectId);

		Task<CommitModel> GetLastCommit(int projectId, string branchName = "master");

		Task<CommitDetailsModel> GetCommitAsync(int projectId, string commitId);

		Task RefreshUserAsync();

		Task<UserModel> GetUser(string userId);

		Task<bool> SaveSshKey(string userId, string title, string key);

		Task<UserTokenModel> GetUserToken();

		Task<List<ProjectUserModel>> GetProjectUsers(int id);

		Task<ProjectInfoCollectionModel> GetProjectInfoCollection(int projectId);

		/// <summary>
		/// The id is a long here, while the provider's GetProjectDashboard takes an int; an int
		/// widens implicitly, so it can be passed straight through.
		/// </summary>
		Task<ProjectDashboardModel> GetProjectDashboard(long projectId);

		Task<List<ProjectSimplifiedModel>> GetProjectsSimplified(int licenseId);

		Task<List<ProjectTreeModel>> GetProjectTree(int projectId);

		/// <summary>
		/// Returns raw content as a Stream rather than a model, like GetStreamAsync.
		/// </summary>
		Task<Stream> GetProjectPathContent(int projectId, string projectPath);

		Task<MadCloudResult> GetAssureProjectsSameLicense(int projectId1, int projectId2);

		Task<ProjectModel> CreateProject(string name, string description, int licenseId, string avatarUrl = null, int? sourceControlProjectId = null);

		Task<bool> DeleteProject(int projectId);

		/// <summary>
		/// Paging here is driven by an opaque nextPageToken that defaults to null, unlike the page
		/// and perPage numbers used by GetAnalyticsKeysAsync and GetReviews.
		/// </summary>
		Task<CloudList<ProjectSimplifiedWithTeamAndUserModel>> GetProjectByUser(string userId, int licenseId, string nextPageToken = null);

		Task<ProjectSimplifiedModel> GetProjectByRemoteUrlAsync(string remoteUrl);

		Task<List<LicenseModel>> GetLicensesCurrentUser();

		Task<List<LicenseSimpleModel>> GetLicensesCurrentUserSimple();

		Task<List<LicenseUserModel>> GetLicenseUsers(int licenseId);

		Task<LicenseSimpleModel> GetLicenseById(int licenseId);

		Task RefreshLicenseStatus();

		Task<List<PermissionCategoryModel>> GetUserPermissionCategories();

		Task<List<PermissionModel>> GetUserPermissionsForLicense(string userId, int licenseId);

		Task<List<PermissionModel>> GetUserPermissionsForProject(string userId, int projectId);

		Task<StorageInfoModel> GetStorageInfoForLicense(int licenseId);

		Task<StorageInfoItemModel> GetStorageInfoForProject(int licenseId, int projectId);

		Task<BranchModel> UnprotectBranch(int projectId, string branch = "master");

		/// <summary>
		/// Analytics keys can be looked up either by a Guid output key or by an int id.
		/// </summary>
		Task<AnalyticsKeyBaseModel> GetAnalyticsKeyByOutputKeyAsync(Guid outputKey);

		Task<AnalyticsKeyBaseModel> GetAnalyticsKeyByIdAsync(int id);

		/// <summary>
		/// With the defaults, a call asks for page 0 with 20 items per page, and the page comes
		/// wrapped in a MadCloudResult.
		/// </summary>
		Task<MadCloudResult<PageModel<AnalyticsKeyBaseModel>>> GetAnalyticsKeysAsync(int licenseId, int page = 0, int perPage = 20);

		Task<AnalyticsKeyBaseModel> CreateAnalyticsKeyAsync(int licenseId, string name, string description);

		Task<AnalyticsKeyBaseModel> UpdateAnalyticsKeyAsync(int id, string newName, string description);

		Task<bool> DeleteAnalyticsKeyAsync(int id);

		/// <summary>
		/// The upload size is a long byte count. The branch, commit and build id default to null,
		/// and supportsDesktopProgress defaults to false.
		/// </summary>
		Task<MadCloudResult<SasAuthTokenModel>> RequestSasAuthTokenAsync(int projectId, string targetPath, long bytes, string startupFileName, string branchName = null, string commitId = null, int? buildId = null, bool supportsDesktopProgress = false);

		Task<BuildProgressResponseModel> SendUploadProgressAsync(int buildId, double progress);

		Task<MadCloudResult> PublishUploadCompleteAsync(int projectId, int buildId, PublishResult result);

		Task<MadCloudResult<List<ReviewFileModel>>> CreateReviewPackageByLicense(int licenseId, int projectId, List<string> paths, List<string> reviewers, string branchName, string name, string description, string tocPath);

		/// <summary>
		/// This is the only review call that returns a bare HttpResponseMessage instead of a
		/// MadCloudResult or model.
		/// </summary>
		Task<HttpResponseMessage> UpdateReviewStatus(int reviewId, ReviewFileStatuses status);

		/// <summary>
		/// All filters are optional: status lists, reviewer status, project and path default to
		/// null, paging defaults to page 0 of 20, isReviewer to true and getDirty to false.
		/// </summary>
		Task<ReviewsPageModel> GetReviews(int licenseId, CloudReviewAuthor authorType, List<ReviewFileStatuses> status = null, ReviewFileReviewerStatuses? reviewerStatus = null, int? projectId = null, string path = null, int page = 0, int perPage = 20, bool isReviewer = true, bool getDirty = false);

		Task<MadCloudResult<string>> CloseReview(int reviewId);

		/// <summary>
		/// Despite its name, the review parameter is an int id, matching CloseReview and
		/// GetCollabFile.
		/// </summary>
		Task<MadCloudResult<string>> DownloadReview(int review);

		Task<MadCloudResult<GitLabRepositoryFileModel>> GetCollabFile(int reviewId);

		Task<Stream> GetStreamAsync(string path);
	}
}
