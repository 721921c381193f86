using System;
using System.Linq;
using System.Threading.Tasks;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// Base of the importers that turn sources into project files. An importer writes into a
    /// temporary project (TemporaryProject) that its controller later copies into the project
    /// (Project); it records what it writes (OutputUrls, the topics in TopicUrls) and never takes
    /// a name the project's own files hold (NonOverwritableFiles, paths from the project folder).
    /// </summary>
    public abstract partial class ImporterBase : Controller, IImporter
    {
        protected CatapultProject mProject;
        protected CatapultProject mTemporaryProject;
        protected CssStylesheet mPrimaryCss;
        protected bool mFailed;

        public CatapultProject Project
        {
            get { return mProject; }
            set { mProject = value; }
        }

        public CatapultProject TemporaryProject
        {
            get { return mTemporaryProject; }
            set { mTemporaryProject = value; }
        }

        /// <summary>
        /// The stylesheet the imported topics link to.
        /// </summary>
        public CssStylesheet PrimaryCss
        {
            get { return mPrimaryCss; }
            set { mPrimaryCss = value; }
        }

        public bool Failed => mFailed;

        public UrlList OutputUrls { get; } = new UrlList();

        public UrlList TopicUrls { get; } = new UrlList();

        /// <summary>
        /// The sources to import.
        /// </summary>
        public UrlList SourceUrls { get; set; }

        /// <summary>
        /// Paths (from the project folder, "Content/a.htm") of the project's files that the
        /// import must leave as they are.
        /// </summary>
        public StringList NonOverwritableFiles { get; set; } = new StringList();

        public abstract Task<bool> ImportAsync();

        public virtual void CleanUp()
        {
        }

        protected void ThrowOnAborted()
        {
            ExecContext.ThrowOnAborted();
        }

        protected void IncProgress(int by)
        {
            ExecContext.IncProgress(by);
        }

        /// <summary>
        /// The url, or the first "name_1.ext", "name_2.ext", ... that the import has not yet
        /// written and that is not one of the project's files it must leave.
        /// </summary>
        protected Url GetUniqueFilename(IUrl url)
        {
            Url candidate = url.ToUrl();
            for (int i = 1; IsTaken(candidate); i++)
            {
                candidate = url.ToUrl().Clone();
                candidate.Name = url.NameWithoutExtension + "_" + i + (string.IsNullOrEmpty(url.Extension) ? string.Empty : "." + url.Extension);
            }
            return candidate;
        }

        private bool IsTaken(Url url)
        {
            if (OutputUrls.IndexOfNormalized(url) >= 0)
                return true;
            if (NonOverwritableFiles == null || TemporaryProject?.BaseUrl == null)
                return false;
            string path = url.ToRelative(TemporaryProject.BaseUrl).ToUrl().OriginalString;
            return NonOverwritableFiles.Any(file => string.Equals(file.Replace('\\', '/'), path, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Gives the project the current user's primary target as its default target, or its
        /// first target when the user has none.
        /// </summary>
        protected void SetProjectDefaultTarget()
        {
            string target = Project.LoadCurrentUser().PrimaryTarget;
            if (string.IsNullOrEmpty(target))
            {
                var targets = Project.CollectTargets();
                targets.MakeRootFrom(Project.BaseUrl);
                target = targets.FirstOrDefault()?.ToString();
            }
            if (!string.IsNullOrEmpty(target))
                Project.SetProjectProperty("DefaultTarget", target);
        }
    }
}
