using System;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlTextKit
{
    /// <summary>
    /// Settings of a layout: a quick compiler layout (no pages drawn) and what it skips.
    /// </summary>
    public partial class BoxLayoutSettings
    {
        public bool DoQuickCompilerLayout { get; set; }
        public bool ProcessAutoNumbers { get; set; } = true;
        public bool SkipImageLayout { get; set; }
    }

    /// <summary>
    /// A document (topic, snippet) read for layout. The product's layout engine, which lays it
    /// out into pages, is a renderer and not part of this build: a layout of it carries the
    /// document, its settings and caches, and lays out no pages.
    /// </summary>
    public partial class BoxDocument : IDisposable
    {
        public enum Mode
        {
            Editor,
            Compiler
        }

        public BoxDocument(Mode mode)
        {
            DocumentMode = mode;
        }

        public Mode DocumentMode { get; }

        public IUrl SourceUrl { get; private set; }

        public XmlDocument Document { get; private set; }

        public void Load(IUrl url)
        {
            var document = new XmlDocument();
            XmlDocumentWrapper.Load(document, url);
            Document = document;
            SourceUrl = url;
        }

        public BoxLayout GetLayout(BoxLayoutSettings settings)
        {
            return new BoxLayout(this, settings);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A layout of a box document (see BoxDocument): what the caller sets on it is kept; Layout
    /// lays out no pages here.
    /// </summary>
    public partial class BoxLayout : IDisposable
    {
        public BoxLayout(BoxDocument document, BoxLayoutSettings settings)
        {
            BoxDocument = document;
            Settings = settings ?? new BoxLayoutSettings();
        }

        public BoxDocument BoxDocument { get; }

        public BoxLayoutSettings Settings { get; }

        public SnippetCache SnippetCache { get; set; }

        /// <summary>
        /// The stylesheet and page layout that stand in for the document's own.
        /// </summary>
        public IUrl StylesheetOverride { get; set; }
        public bool CheckedStylesheetOverride { get; set; }
        public IUrl PageLayoutDocumentSource { get; set; }

        public int Width { get; private set; }
        public int Height { get; private set; }

        /// <summary>
        /// The box of the document's root element.
        /// </summary>
        public IBox RootBox => BoxDocument?.Document == null ? null : new BoxView(BoxDocument.Document).GetBox(BoxDocument.Document.DocumentElement);

        public void Layout(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Compiles a document through a layout for output. The layout engine is not part of this
    /// build, so Layout refuses, and the callers' plain XML path runs instead.
    /// </summary>
    public partial class BoxDocumentCompiler : IDisposable
    {
        public BoxDocumentCompiler(object owner)
        {
        }

        public BoxLayoutSettings LayoutSettings { get; } = new BoxLayoutSettings();
        public SharedResourcesManager ResourcesManager { get; set; }
        public CssStylesheetsCache StylesheetsCache { get; set; }
        public SnippetCache SnippetCache { get; set; }

        public BoxLayout BoxLayout { get; private set; }

        public void Layout(XmlDocument document, IUrl baseUrl)
        {
            throw new NotSupportedException(StringManager.Get(typeof(BoxDocumentCompiler), 1, "The layout engine is not part of this build."));
        }

        public void Dispose()
        {
        }
    }

    public static class BoxConditions
    {
        /// <summary>
        /// Removes the content below the box that the conditions exclude.
        /// </summary>
        public static void ApplyConditions(this IBox box, ConditionApplyer conditions)
        {
            var root = box?.SourceNode as XmlElement;
            if (root == null)
                return;
            foreach (XmlElement element in root.SelectNodes(".//*").Cast<XmlElement>().ToList())
            {
                if (element.ParentNode != null && conditions.IsExcluded(element))
                    element.ParentNode.RemoveChild(element);
            }
        }
    }
}
