using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlTextKit
{
    /// <summary>
    /// Which tracked changes a copy of content keeps.
    /// </summary>
    public enum PreserveTrackedChangesType
    {
        None,
        Selected,
        All
    }

    /// <summary>
    /// The snippets a run inlines, each read once: the block version (the snippet's body) and the
    /// inline version (the content of its only paragraph, else the body), with the condition
    /// expression given as the first parameter applied.
    /// </summary>
    public class SnippetCache
    {
        private readonly Dictionary<string, XmlDocument> _snippets = new Dictionary<string, XmlDocument>(StringComparer.OrdinalIgnoreCase);

        public SnippetCache(PreserveTrackedChangesType preserveTrackedChanges, CatapultProject project, CssStylesheetsCache stylesheetsCache, SharedResourcesManager resourcesManager, IUrl masterStylesheet)
        {
            PreserveTrackedChanges = preserveTrackedChanges;
            Project = project;
            StylesheetsCache = stylesheetsCache;
            ResourcesManager = resourcesManager;
            MasterStylesheet = masterStylesheet;
        }

        public PreserveTrackedChangesType PreserveTrackedChanges { get; }
        public CatapultProject Project { get; }
        public CssStylesheetsCache StylesheetsCache { get; }
        public SharedResourcesManager ResourcesManager { get; }
        public IUrl MasterStylesheet { get; }

        public string TryGetBlockVersion(IUrl url, string[] parameters)
        {
            return TryGetBody(url, parameters)?.InnerXml;
        }

        public string TryGetInlineVersion(IUrl url, string[] parameters)
        {
            var body = TryGetBody(url, parameters);
            if (body == null)
                return null;
            var blocks = body.ChildNodes.OfType<XmlElement>().ToList();
            return blocks.Count == 1 && blocks[0].LocalName == "p" ? blocks[0].InnerXml : body.InnerXml;
        }

        private XmlNode TryGetBody(IUrl url, string[] parameters)
        {
            string key = url.ToFileSystemPath();
            if (!_snippets.TryGetValue(key, out XmlDocument snippet))
            {
                snippet = new XmlDocument();
                try
                {
                    XmlDocumentWrapper.Load(snippet, url);
                }
                catch (Exception)
                {
                    snippet = null;
                }
                _snippets[key] = snippet;
            }
            if (snippet == null)
                return null;
            var copy = (XmlDocument)snippet.CloneNode(true);
            string expression = parameters != null && parameters.Length > 0 ? parameters[0] : null;
            if (!string.IsNullOrEmpty(expression))
                new ConditionApplyer(expression).ApplyConditions(copy);
            return copy.DocumentElement.SelectSingleNode("*[local-name()='body']") ?? copy.DocumentElement;
        }
    }

    /// <summary>
    /// The registry of snippets and images the dependency search consults (one each per program).
    /// </summary>
    public class SnippetManager
    {
        public static SnippetManager Instance { get; } = new SnippetManager();
    }

    public class ImageManager
    {
        public static ImageManager Instance { get; } = new ImageManager();
    }
}
