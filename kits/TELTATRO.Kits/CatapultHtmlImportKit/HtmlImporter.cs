using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.HtmlKit;

namespace TELTATRO.CatapultHtmlImportKit
{
    /// <summary>
    /// Base of the importers whose sources are HTML pages. ImportAsync loads each source
    /// (SourceUrls, then, with Settings.ImportLinkedHtmlFiles, the pages they link to) into an
    /// HtmlDocument, gives it a topic file in the temporary project's content folder (below
    /// Settings.ImportFolder), copies the resources it uses into the images folder (or
    /// Settings.ResourceFolder) with the topic's links pointing at the copies, saves the topic as
    /// XHTML, and then lets the derived importer post-process the topics. mSourceToTargetMap maps
    /// each source (as NormalizeTopicLinkAsync gives it) to its topic.
    /// </summary>
    public abstract class HtmlImporter : ImporterBase
    {
        protected Dictionary<Url, Url> mSourceToTargetMap = new Dictionary<Url, Url>();

        public CatapultImportHtmlFile Settings { get; set; } = new CatapultImportHtmlFile();

        /// <summary>
        /// Whether the topics keep the folders the sources have below their common folder (else
        /// all topics go side by side).
        /// </summary>
        protected virtual bool ComputeCommonRoot => true;

        protected abstract Task<bool> LoadTopicAsync(IUrl topic, HtmlDocument topicDoc);

        protected abstract Task<string> GetTargetTopicFileNameAsync(IUrl sourceTopic);

        protected abstract Task<string> GetSourceTopicDisplayStringAsync(IUrl sourceTopic);

        protected abstract Task<bool> IsTopicLinkAsync(IUrl url);

        protected abstract Task<Url> NormalizeTopicLinkAsync(IUrl url);

        protected abstract UrlList CollectResources(HtmlDocument doc, IUrl source);

        protected abstract bool ShouldCopyResource(IUrl resource);

        protected abstract Task CopyResourceAsync(Url resource, IUrl targetResource, IUrl sourceTopic, IUrl targetTopic, UrlList resources);

        protected abstract void MakeFileNameOnlyResourceLinks(HtmlDocument doc, UrlList resources);

        protected abstract void MakeAbsoluteResourceLinks(HtmlDocument doc, IUrl baseFolder);

        protected virtual Task PostProcessTopicsAsync()
        {
            return Task.CompletedTask;
        }

        public override async Task<bool> ImportAsync()
        {
            if (SourceUrls == null)
                return false;
            mSourceToTargetMap.Clear();
            IUrl topicFolder = string.IsNullOrEmpty(Settings.ImportFolder) ? TemporaryProject.ContentFolder : TemporaryProject.ContentFolder.AddFolder(Settings.ImportFolder.Trim('/', '\\'));
            IUrl resourceFolder = Settings.ImportResourcesLocation == ImportResourcesLocation.SpecifiedFolder.ToString() && !string.IsNullOrEmpty(Settings.ResourceFolder)
                ? new Url(TemporaryProject.ContentFolder, Settings.ResourceFolder.TrimEnd('/', '\\') + "/")
                : TemporaryProject.ImagesFolder;
            IUrl commonRoot = ComputeCommonRoot ? CommonFolder(SourceUrls) : null;

            var sources = new Queue<Url>(SourceUrls.Select(url => url.ToUrl()));
            var topics = new List<(Url Source, Url Target, HtmlDocument Document)>();
            while (sources.Count > 0)
            {
                ThrowOnAborted();
                Url source = sources.Dequeue();
                if (mSourceToTargetMap.ContainsKey(source))
                    continue;
                var doc = new HtmlDocument();
                if (!await LoadTopicAsync(source, doc))
                    continue;
                ExecContext.LogStandard(await GetSourceTopicDisplayStringAsync(source));

                string below = commonRoot != null ? source.ToFolder().ToRelative(commonRoot).ToUrl().OriginalString.Trim('/') : string.Empty;
                IUrl folder = below.Length > 0 && !below.StartsWith("..") ? topicFolder.AddFolder(below) : topicFolder;
                Url target = GetUniqueFilename(folder.AddFile(await GetTargetTopicFileNameAsync(source)));
                mSourceToTargetMap[source] = target;
                OutputUrls.Add(target);
                TopicUrls.Add(target);
                topics.Add((source, target, doc));

                if (Settings.ImportLinkedHtmlFiles)
                {
                    foreach (Url link in doc.CollectLinks(CollectionMethod.Href))
                    {
                        if (await IsTopicLinkAsync(link))
                            sources.Enqueue(await NormalizeTopicLinkAsync(link));
                    }
                }
            }

            // A resource is copied once, under a name of its own (as topics get theirs), and the
            // links to it name that file (put below the resource folder by MakeAbsoluteResourceLinks).
            var resourceTargets = new Dictionary<Url, Url>();
            foreach (var topic in topics)
            {
                ThrowOnAborted();
                var copied = new UrlList();
                foreach (Url resource in CollectResources(topic.Document, topic.Source))
                {
                    if (!ShouldCopyResource(resource))
                        continue;
                    copied.Add(resource);
                    if (resourceTargets.ContainsKey(resource))
                        continue;
                    Url targetResource = GetUniqueFilename(resourceFolder.AddFile(Url.ToSafeFilename(System.Uri.UnescapeDataString(resource.Name))));
                    resourceTargets[resource] = targetResource;
                    await CopyResourceAsync(resource, targetResource, topic.Source, topic.Target, copied);
                    if (targetResource.DoesFileExist())
                        OutputUrls.Add(targetResource);
                }
                topic.Document.RewriteLinks(link =>
                {
                    int index = copied.IndexOfNormalized(link);
                    return index < 0 ? null : resourceTargets[copied[index]].Name;
                });
                MakeFileNameOnlyResourceLinks(topic.Document, copied);
                MakeAbsoluteResourceLinks(topic.Document, resourceFolder);
                topic.Document.ToRelativeLinks(topic.Target);
                topic.Document.SaveAsXhtml(topic.Target);
                IncProgress(1);
            }

            await PostProcessTopicsAsync();
            return true;
        }

        /// <summary>
        /// The deepest folder that holds all the urls, or null when they share none.
        /// </summary>
        private static IUrl CommonFolder(IEnumerable<IUrl> urls)
        {
            string common = null;
            foreach (var url in urls)
            {
                string folder = url.ToFolder().ToUrl().ToFullStringWithQuery();
                common = common ?? folder;
                int same = 0;
                while (same < common.Length && same < folder.Length && char.ToLowerInvariant(common[same]) == char.ToLowerInvariant(folder[same]))
                    same++;
                common = common.Substring(0, same == 0 ? 0 : common.LastIndexOf('/', same - 1) + 1);
            }
            return string.IsNullOrEmpty(common) ? null : new Url(common);
        }
    }
}
