/*
 * Defines the higher-level cloud provider used by the application, split into a review-focused
 * interface and a full provider that adds that interface to IMadCloudAnalyticsProvider. Compared
 * with the client contract, these members often take whole models, Url or IUrl paths and Windows
 * Forms owner windows. They also return IList collections instead of paged models. The provider
 * also exposes login state, a permissions map, project binding, database setup and cloning.
 */
using TELTATRO.AppKit;
using TELTATRO.CloudApiKit.Enums;
using TELTATRO.CloudApiKit.Helpers;
using TELTATRO.CloudApiKit.Models.Analytics;
using TELTATRO.CloudApiKit.Models.Identity;
using TELTATRO.CloudApiKit.Models.License;
using TELTATRO.CloudApiKit.Models.Permissions;
using TELTATRO.CloudApiKit.Models.Project;
using TELTATRO.CloudApiKit.Models.Review;
using TELTATRO.CloudApiKit.Models.SourceControl;
using TELTATRO.CloudApiKit.ViewModels;
using TELTATRO.CommonInterfacesKit.SourceControl;
using TELTATRO.CoreKit;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TELTATRO.CloudApiKit.Interfaces
{
	public interface IMadCloudReviewProvider
	{
		/// <summary>
		/// Takes the same parameters in the same order as the client's
		/// CreateReviewPackageByLicense.
		/// </summary>
		Task<MadCloudResult<List<ReviewFileModel>>> CreateReviewPackage(
			int licenseId,
			int projectId,
			List<string> paths,
			List<string> reviewers,
			string branchName,
			string name,
			string description,
			string tocPath);

		/// <summary>
		/// Takes the whole ReviewFileModel, where the client call takes only a review id.
		/// </summary>
		Task<HttpResponseMessage> UpdateReviewStatus(ReviewFileModel review, ReviewFileStatuses status);

		/// <summary>
		/// Uses the same filter defaults as the client's GetReviews but returns a flat IList
		/// instead of a ReviewsPageModel.
		/// </summary>
		Task<IList<ReviewFileModel>> GetReviews(
			int licenseId,
			CloudReviewAuthor authorLookup,
			List<ReviewFileStatuses> status = null,
			ReviewFileReviewerStatuses? reviewerStatus = null,
			int? projectId = null,
			string path = null,
			int page = 0,
			int perPage = 20,
			bool isReviewer = true,
			bool getDirty = false);

		/// <summary>
		/// Yields UserModel entries, whereas the client's GetLicenseUsers yields LicenseUserModel.
		/// </summary>
		Task<IList<UserModel>> GetLicenseUsers(int licenseId);

		Task<ProjectDashboardModel> GetProjectDashboard(int projectId);

		Task<UserModel> GetUser(string userId);

		string GetBearerToken();

		/// <summary>
		/// Checks a project against a UrlDictionary of files.
		/// </summary>
		Task<bool> IsLatestSourceFiles(int projectId, UrlDictionary filesMap);

		Task<List<ProjectUserModel>> GetProjectUsers(int projectId);

		/// <summary>
		/// Synchronous check keyed by a content path and a branch name.
		/// </summary>
		bool IsFileUpForReview(string topicContentPath, string branchName);

		Task<MadCloudResult<string>> CloseReviewFile(ReviewFileModel review);

		Task<MadCloudResult<string>> DownloadReviewFile(ReviewFileModel review);

		/// <summary>
		/// LoadReview, SaveReview and DeleteReview all address a stored review by Url. Only
		/// SaveReview reports its outcome, as a bool.
		/// </summary>
		ReviewFileModel LoadReview(Url path);

		bool SaveReview(ReviewFileModel review, Url path);

		Task<GitLabRepositoryFileModel> GetCollabFile(int reviewId);

		void DeleteReview(Url path);

		/// <summary>
		/// Takes a list in the same shape GetReviews returns.
		/// </summary>
		void RefreshReviewMap(IList<ReviewFileModel> reviews);
	}

	public interface IMadCloudProvider : IMadCloudReviewProvider, IMadCloudAnalyticsProvider
	{
		Url HostPath { get; }
		bool IsLoggedIn { get; }
		ViewModels.MadCloudModel MadCloudModel { get; }

		/// <summary>
		/// Takes only the API path, while InitializeAsync also takes a username and password.
		/// </summary>
		void Initialize(string apiPath);

		Task InitializeAsync(string apiPath, string username, string password);

		/// <summary>
		/// Nullable, so callers must handle the case where no license id is set.
		/// </summary>
		int? CurrentProjectLicenseId { get; }

		/// <summary>
		/// The push and pull checks take a Windows Forms owner window. The project id defaults to
		/// null.
		/// </summary>
		CloudPermissionStatus CanPushToRemote(IWin32Window owner, int? projectID = null);

		CloudPermissionStatus CanPullFromRemote(IWin32Window owner, int? projectID = null);

		void SaveAuthentication(IUrl workingDirectory);

		void ClearProject();

		void OpenAnalyticsPage(int licenseId);

		Task<Tuple<bool, string>> LoginAsync(string username, string password);

		Task LogoutAsync();

		bool Login();

		bool ShowLoginDialog();

		Task<ProjectSimplifiedModel> GetProjectBySourceUrlAsync(IUrl projectUrl, IResponder responder);

		UserModel GetCurrentUserModel();

		Task<List<LicenseSimpleModel>> GetActiveUserLicenses();

		Task<List<LicenseSimpleModel>> GetAllUserLicenses();

		Task<List<PermissionModel>> GetUserPermissionsForLicense(int licenseId);

		/// <summary>
		/// Permission categories keyed by int in a ConcurrentDictionary, which supports concurrent
		/// reads and writes.
		/// </summary>
		ConcurrentDictionary<int, PermissionCategoryModel> PermissionsMap { get; }

		/// <summary>
		/// Returns the content as a byte array, where the client's GetStreamAsync returns a Stream.
		/// </summary>
		Task<byte[]> GetBinaryDataAsync(string path);

		Task InitRemoteIfBoundAndMissingAsync(int? projectId = null);

		Task<IDistributedProvider> InitDatabaseAndAssignWorkdirAsync(IResponder responder, int id, IUrl workdir);

		Task RefreshAsync();

		Task<List<ProjectSimplifiedWithTeamAndUserModel>> GetUserProjects(int licenseId);

		Task<List<PermissionModel>> GetUserPermissionsForProject(int projectID);

		Task<bool> TryGetProjectIsDualBoundAsync(int projectId);

		Task<CommitDetailsModel> GetCommitAsync(int projectId, string commitId);

		Task<ISourceControlProject> TryGetSourceControlProjectAsync(int projectId);

		Task<List<ProjectSimplifiedModel>> GetProjectsSimplified(int licenseId);

		/// <summary>
		/// Takes the credentials directly. The branch defaults to null.
		/// </summary>
		Task<bool> CloneProject(IResponder responder, IImportMadCloudModel cloudModel, IUrl destinationFolder, string user, string password, int currentProjectId, string branchName = null);
	}
}
