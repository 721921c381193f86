/*
 * Turns a set of Markdown files into XHTML topics inside a temporary project, along with a merged
 * stylesheet, an optional table stylesheet and a flat TOC. ImportAsync prepares the stylesheets
 * and then drains a queue built from MdFiles through ImportFile. ImportFile renders each file with
 * Markdig, splits the body into topics with GenerateSplitTopics, rewrites nodes (style mappings,
 * images, links, lists, definition lists, code snippets, equations) and saves each topic.
 * SourceUrl and TargetUrl are instance state reassigned per file and per topic, and the helpers
 * read them implicitly. UpdateLinks then reopens every saved topic to retarget Markdown links and
 * bookmarks, so it must run after every file has been imported.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Threading.Tasks;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.CssKit;
using TELTATRO.XmlTextKit;
using TELTATRO.XmlTableStyleKit;
using System.Xml.Xsl;
using TELTATRO.CatapultProjectKit;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using TELTATRO.HtmlKit;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Diagnostics.Eventing.Reader;
using Markdig;
using Markdig.Extensions.Tables;

namespace TELTATRO.CatapultMarkdownImportKit
{
	public class MarkdownImporter : ImporterBase
	{

		#region Fields
		/// <summary>
		/// Characters that make ImportFile reject a source path; GetValidFileNameFromNode also
		/// strips them from topic file names.
		/// </summary>
		private char[] _badChars = { '?', '*', '\\', '<', '>', '|', '%', '#' };
        /// <summary>
        /// Per-language counts read by SetProjectLanguage, which picks the key with the highest
        /// count; an empty dictionary leaves the project language unchanged.
        /// </summary>
        private Dictionary<String, Int32> _languages = new Dictionary<String, Int32>();
        private Regex _metaVersionRegex = new Regex(@"\/\*<meta (sourceDocument=""(?<sourceDocument>[a-zA-Z]:[\\a-zA-Z0-9\. \-]*)"" ){0,1}(conditions=""(?<conditions>[a-zA-Z0-9\. \-]*)"" ){0,1}(Version=""(?<version>[0-9]*)""){0,1} \/>\*\/");
		/// <summary>
		/// Keys are the fence language after "language-" is removed and the text is lowercased;
		/// values go into the mc-code-lang style. For example, ```cs gives class "language-cs",
		/// then "cs", then "CSharp". Several aliases share one value, and a language not listed
		/// here gets no style.
		/// </summary>
		private Dictionary<String, String> _codeSnippetLanguages = new Dictionary<String, String>()
        {
			{ "actionscript", "ActionScript" },
			{ "applescript", "AppleScript" },
			{ "aspx", "ASPX" },
			{ "bash", "Bash" },
			{ "batch", "Batch" },
			{ "bat", "Batch" },
			{ "dos", "Batch" },
			{ "cmd", "Batch" },
			{ "coco", "Coco" },
			{ "c", "CPP" },
			{ "cpp", "CPP" },
			{ "c++", "CPP" },
			{ "csharp", "CSharp" },
			{ "cs", "CSharp" },
			{ "css", "CSS" },
			{ "d", "D" },
			{ "erlang", "Erlang" },
			{ "go", "Go" },
			{ "haskell", "Haskell" },
			{ "html", "HTML" },
			{ "java", "Java" },
			{ "javascript", "JavaScript" },
			{ "js", "JavaScript" },
			{ "latex", "LaTex" },
			{ "lua", "Lua" },
			{ "makefile", "Makefile" },
			{ "markdown", "Markdown" },
			{ "matlab", "MATLAB" },
			{ "objectivec", "ObjectiveC" },
			{ "ocaml", "OCaml" },
			{ "patch", "Patch" },
			{ "php", "PHP" },
			{ "txt", "PlainText" },
			{ "none", "PlainText" },
			{ "powershell", "PowerShell" },
			{ "ps", "PowerShell" },
			{ "python", "Python" },
			{ "r", "R" },
			{ "ruby", "Ruby" },
			{ "scala", "Scala" },
			{ "sql", "SQL" },
			{ "tsql", "TSQL" },
			{ "vb", "VB" },
			{ "vbnet", "VB" },
			{ "xml", "XML" },
			{ "xmldoc", "XmlDoc" }
		};

		/// <summary>
		/// Each key is an opening equation delimiter and each value its closing one;
		/// ReplaceCharsWithEmptyString strips them. The newline-prefixed keys match display
		/// delimiters that follow a line break.
		/// </summary>
		private Dictionary<string, string> _equationCharsToReplace = new Dictionary<string, string>
        {
            {"\\(", "\\)"},
            {"\n\\[", "\\]"},
            {"\r\n\\[", "\\]"}
		};
		#endregion

        #region Properties
		/// <summary>
		/// Holds one (source, generated topic) pair per saved topic, so a source split into three
		/// topics adds three pairs; UpdateLinks walks this set.
		/// </summary>
		private HashSet<KeyValuePair<IUrl, IUrl>> ProcessedMdFiles { get; set; } = new HashSet<KeyValuePair<IUrl, IUrl>>();
		/// <summary>
		/// Stores the first topic written for each source, so UpdateLinks can send a link to a
		/// split file to its first part instead of the last part that MdFiles ends up holding.
		/// </summary>
		private Dictionary<IUrl, IUrl> FirstSplitTopics = new Dictionary<IUrl, IUrl>();
		/// <summary>
		/// Maps a resolved resource URL to the path written into src or href; a later reference to
		/// the same resource reuses the path and skips the copy.
		/// </summary>
		public Dictionary<IUrl, string> ResourceFiles { get; set; } = new Dictionary<IUrl, string>();
		/// <summary>
		/// Maps a source URL with a named-anchor fragment to the split topic that contains the
		/// anchor, with the same fragment; the first occurrence of a name wins.
		/// </summary>
		private Dictionary<IUrl, IUrl> Bookmarks = new Dictionary<IUrl, IUrl>();
		public IUrl TopicTemplateUrl { get; set; } = new Url("resources:ProjectImport/Template.htm", UrlParseOptions.None, UriKind.RelativeOrAbsolute);
		public Boolean NewProjectImport { get; set; }
		private CatapultImportMarkdownFile ImportDocument { get; set; }
		/// <summary>
		/// Source URL to path pairs. ImportFile reads Markdown text from the value, not the key,
		/// and then overwrites the value with the generated topic. After a split, the value is the
		/// last topic written.
		/// </summary>
		public Dictionary<IUrl, IUrl> MdFiles { get; set; }
		/// <summary>
		/// Path of the first file in the import document; it is written into the CSS meta comment
		/// and the TOC sourceDocument attribute.
		/// </summary>
		private IUrl FirstSourceUrl { get { return ImportDocument.Files[0]; } }
		/// <summary>
		/// Its file name is used as the default primary stylesheet name and the TOC file name.
		/// </summary>
		private IUrl RootFile { get { return ImportDocument.SourceUrl; } }
		public IUrl SourceUrl { get; set; }
		private IUrl TargetUrl { get; set; }
		private IUrl TargetFolder { get; set; }
		private XmlDocument TocDocument { get; set; }
		private Boolean CreateNewStylesheet { get { return ImportDocument.CreateNewStylesheet; } }
		public Boolean ImportTableStyleSheets { get; set; }
		public IUrl TableStyleSheet { get { return ImportDocument.TableStyleSheet; } }
		public XmlTableStyle PrimaryTableStyleSheet { get; set; }
		public Boolean KeepSourceLinks { get { return ImportDocument.KeepSourceLinks; } }
        #endregion

        public MarkdownImporter(CatapultImportMarkdownFile importDocument)
        {
            ImportDocument = importDocument;
        }
        /// <summary>
        /// Returns false before touching anything if MdFiles was never set. The stylesheets are
        /// prepared first because every topic links to PrimaryCss and tables read
        /// PrimaryTableStyleSheet.
        /// </summary>
        public override async Task<Boolean> ImportAsync()
		{
			if (MdFiles == null)
			{
				return await Task.FromResult(false);
			}
			SetPrimaryStylesheet();
			SetPrimaryTableStyleSheet();
			Boolean projectResetMasterStylesheet = false;
			// The master-stylesheet decision is made before import, while GeneratedFiles still
			// reflects the previous run: a new project, or a previous import that produced the
			// master stylesheet, lets the imported sheet become the master.
			if (NewProjectImport || ImportDocument.GeneratedFiles.ToUrlList().IndexOfNormalized(mProject.GetMasterStylesheetUrl()) >= 0)
			{
				projectResetMasterStylesheet = true;
			}
			String contentPart = Project.ContentFolder.ToFileSystemPath();
			// Removes the content folder path from the import folder, leaving a relative folder
			// under the temporary content folder. For example, content "C:\P\Content" and import
			// folder "C:\P\Content\Docs" leave "\Docs"; an unset import folder leaves an empty
			// string.
			String localImportFolder = !String.IsNullOrEmpty(ImportDocument.ImportFolder) ? ImportDocument.ImportFolder: contentPart;
			localImportFolder = localImportFolder.Replace(contentPart, String.Empty);
			TargetFolder = TemporaryProject.ContentFolder.AddFolder(localImportFolder);
			
			// The queue is a copy, so ImportFile can overwrite MdFiles values while the loop still
			// dequeues the original source-to-input pairs.
			var filesToImport = new Queue<KeyValuePair<IUrl, IUrl>>(MdFiles);
			while (filesToImport.Count > 0)
			{
				ImportFile(filesToImport);
            }

            // Links are rewritten only after all files are imported, because they depend on every
            // file's target URLs, first split topics and bookmarks.
            var filesToUpdate = new Queue<KeyValuePair<IUrl, IUrl>>(ProcessedMdFiles);
			UpdateLinks(filesToUpdate);

			// The TOC reloads each saved topic to read its title, so it must come after the import
			// loop.
			SaveToc();
			if (PrimaryCss != null)
			{
				SavePrimaryStylesheet();
			}

			ThrowOnAborted();
			IncProgress(1);

			Boolean reSave = false;
			if (NewProjectImport)
			{
				SetProjectLanguage();
				SetProjectDefaultTarget();
				reSave = true;
			}
			// The project master stylesheet points at the imported sheet's path, rooted from the
			// temporary project base; the project is saved only when this step or the new-project
			// settings changed it.
			if (PrimaryCss != null && projectResetMasterStylesheet)
			{
				Project.Document.DocumentElement.SetAttribute("MasterStylesheet", PrimaryCss.SourceUrl.ToRootFrom(TemporaryProject.BaseUrl));
				reSave = true;
			}
			if (reSave)
			{
				Project.Save();
			}

			return await Task.FromResult(true);
		}
		/// <summary>
		/// Dequeues one entry and throws a MarkdownImportException, setting mFailed, when the
		/// source path contains any of the bad characters. The Markdig pipeline adds definition
		/// lists, grid and pipe tables, and the advanced extensions.
		/// </summary>
		private void ImportFile(Queue<KeyValuePair<IUrl, IUrl>> filesToImport)
        {
			KeyValuePair<IUrl, IUrl> entry = filesToImport.Dequeue();
			SourceUrl = entry.Key;
			Url TargetPath = new Url(entry.Value);

			string sourceUrlPath = SourceUrl.ToString();
			if (sourceUrlPath.IndexOfAny(_badChars) >= 0)
			{
				LogEntry mdLogEntry = new LogEntry();
				mdLogEntry.ErrorID = 150058;
				mdLogEntry.Subsystem = Strings.Get(2, "Markdown Import");
				mdLogEntry.File = sourceUrlPath;
				mdLogEntry.Message = string.Format(Strings.Get(3, "Filenames cannot contain any of these characters: {0}"), string.Join(" ", _badChars));
				mFailed = true;
				throw new MarkdownImportException(mdLogEntry);
			}

            MarkdownPipeline pipeline = new MarkdownPipelineBuilder()
                .UseDefinitionLists()
				.UseGridTables()
				.UsePipeTables()
                .UseAdvancedExtensions()
                .ConfigureNewLine(Environment.NewLine)
                .Build();

			String sourceText = File.ReadAllText(TargetPath.ToFileSystemPath(), Encoding.UTF8);
			string bodyHtml = Markdown.ToHtml(sourceText, pipeline);

			// TargetUrl is set before splitting because the XmlException fallback in
			// GenerateSplitTopics writes the raw HTML to this URL.
			TargetUrl = GenerateFileUrl(TargetFolder, SourceUrl.GetFileName());
			List<XmlDocument> docList = GenerateSplitTopics(bodyHtml);

			// GenerateSplitTopics can return an empty list, in which case nothing below runs and
			// this source gets no entry in MdFiles updates, TopicUrls or ProcessedMdFiles.
			for (int docIndex = 0; docIndex < docList.Count; docIndex++)
			{
				if (docList[docIndex].ChildNodes.Count <= 0)
				{
					continue;
				}

				XmlDocument doc = docList[docIndex];
                XmlNode body = doc.DocumentElement.LookupDecendant("body");
				
				// Each topic is named from the text of the body's first child, truncated to
				// FilenameLength and trimmed; when that yields nothing, the source file name is
				// used. GenerateFileUrl is applied in both cases.
				TargetUrl = GenerateFileUrl(TargetFolder, SourceUrl.GetFileName());
				String filename = GetValidFileNameFromNode(body);
				if (!String.IsNullOrEmpty(filename))
				{
					var truncatedFilename = StringHelpers.TruncateToLength(filename, ImportDocument.FilenameLength);
					TargetUrl = GenerateFileUrl(TargetFolder, truncatedFilename.Trim());
				}

				// Walks the nodes in reverse of CollectAll's order, so if CollectAll lists parents
				// before children, inner elements are rewritten before the elements that contain
				// them.
				List<XmlNode> nodes = body.CollectAll().ToList();
                nodes.Reverse();

                foreach (XmlNode node in nodes)
                {
					XmlNode currentNode = node;
                    string tagName = currentNode.Name;
                    // UpdateCurrentNode can rename or replace the element; the branches below test
                    // the mapped tagName, while some of them still read from the original node
                    // variable.
                    UpdateCurrentNode( ref currentNode,  ref tagName);
                    // An image is copied only when its resolved target has an image extension and
                    // the resolved path is not a well-formed absolute URI string. For example, src
                    // "pics/a.png" in C:\docs\x.md resolves to C:\docs\pics\a.png, is copied, and
                    // src becomes the copy's path relative to TargetFolder.
                    if (ImportDocument.ImportResources && tagName == "img")
                    {
						IUrl baseUrl = SourceUrl.ToBaseUrl();
						IUrl sourceResourceURL = node.GetAttributeUrl("src", baseUrl, baseUrl);
						IUrl targetUrl = GetLinkedResourceTargetUrlPath(TemporaryProject.ImagesFolder, sourceResourceURL);
						if (targetUrl.HasExtensionIn(FileExtensions.Image))
						{
							Boolean isWellFormedURI = Uri.IsWellFormedUriString(sourceResourceURL?.ToFileSystemPath(),
								UriKind.Absolute);
							if (!isWellFormedURI)
							{
								string resourceURL = targetUrl.ToRelative(TargetFolder).UnescapedNormalizedPlainPath;
								// Only the first reference copies the file. If TryCopyFile fails,
								// src still receives the computed relative path, but nothing is
								// recorded, so a later reference tries the copy again.
								if (!ResourceFiles.ContainsKey(sourceResourceURL))
								{
									if (FileSystem.Shared.TryCopyFile(sourceResourceURL, targetUrl))
                                    {
										OutputUrls.Add((Url)targetUrl);
										ResourceFiles.Add(sourceResourceURL, targetUrl.ToRelative(TargetFolder).UnescapedNormalizedPlainPath);
                                    }
								}
                                else
                                {
									ResourceFiles.TryGetValue(sourceResourceURL, out resourceURL);
                                }
								currentNode.SetAttributeString("src", resourceURL);
							}
						}
					}
                    else if (tagName == "a")
                    {
						// An anchor with a name but no href records a bookmark that maps the
						// source URL with the name as fragment to the current split topic with the
						// same fragment.
						string hrefValue = currentNode.GetAttributeString("href", null, true, null, true);
						if (string.IsNullOrEmpty(hrefValue))
						{
							string nameValue = currentNode.GetAttributeString("name", null, true, null, true);
							if (!string.IsNullOrEmpty(nameValue))
							{
								Url sUrl = new Url(SourceUrl);
								sUrl.Fragment = nameValue;
								Url tUrl = new Url(TargetUrl);
								tUrl.Fragment = nameValue;
								if (!Bookmarks.ContainsKey(sUrl))
                                {
									Bookmarks.Add(sUrl, tUrl);
								}
							}
						}
                        else
                        {
							IUrl baseUrl = SourceUrl.ToBaseUrl();
							IUrl url = currentNode.GetAttributeUrl("href", baseUrl, baseUrl);
							if (!url.IsWebScheme)
							{
								// An extensionless link whose target does not exist is treated as
								// a Markdown link. For example, href "guide" becomes "guide.md".
								if (!File.Exists(url.ToFileSystemPath()) && String.IsNullOrEmpty(url.Extension))
								{
									url = url.AddExtension("md");
								}
								// A fragment-only link is rewritten to the source file's URL with
								// the fragment, so UpdateLinks can resolve it through Bookmarks
								// against whichever split topic holds the anchor.
								if(hrefValue.StartsWith("#"))
                                {
									Url selfUrl = new Url(SourceUrl);
									selfUrl.Fragment = hrefValue;
									currentNode.SetAttributeString("href", selfUrl.ToFullStringWithQuery());
								}
								else
								{
									Url temp = new Url(url.NormalizedPlainPath, UrlParseOptions.None, UriKind.RelativeOrAbsolute);
									// A link to a Markdown file that is part of this import and
									// exists on disk gets its normalized source path, plus any
									// fragment; UpdateLinks replaces that path with the generated
									// topic later.
									if (temp.HasExtensionIn(FileExtensions.MarkdownFile) && MdFiles.Keys.Contains(temp) &&
											File.Exists(temp.ToFileSystemPath()) )
									{
										var hrefString = url.UnescapedNormalizedPlainPath;
										if (!string.IsNullOrEmpty(url.Fragment))
                                        {
											hrefString = url.ToFullStringWithQuery();  // typically the href parts after -> "paths/fish.md#codeblock"
										}
										currentNode.SetAttributeString("href", hrefString);
									}

									// Linked local HTML files are copied into the resources
									// folder, and the href becomes the copy's path relative to the
									// content folder. The fragment is added only when the first
									// copy succeeds, and the stored value is reused for the same
									// URL.
									if (ImportDocument.ImportResources && temp.HasExtensionIn(FileExtensions.HtmlFile) && File.Exists(temp.ToFileSystemPath()))
									{
										var targetTempUrl = GetLinkedResourceTargetUrlPath(TemporaryProject.ResourcesFolder, url);
										IUrl relativeTempToContentUrl = targetTempUrl.ToRelative(TemporaryProject.ContentFolder);
										var reativeComponents = relativeTempToContentUrl.UnescapedNormalizedPlainPath;
										if (!ResourceFiles.ContainsKey(url))
										{
											if (FileSystem.Shared.TryCopyFile(temp, targetTempUrl))
                                            {
												if (!string.IsNullOrEmpty(url.Fragment))
                                                {
													relativeTempToContentUrl = new Url(relativeTempToContentUrl, url.Fragment);
													reativeComponents = relativeTempToContentUrl.ToFullStringWithQuery();  // typically the href parts after -> "paths/fish.md#codeblock"
												}
												OutputUrls.Add(targetTempUrl as Url);
												ResourceFiles.Add(url, reativeComponents);
                                            }
										}
                                        else
                                        {
											ResourceFiles.TryGetValue(url, out reativeComponents);
                                        }
										currentNode.SetAttributeString("href", reativeComponents);
									}
								}
							}
						}
                    }
                    else if (tagName == "li" && ImportDocument.ConvertSimpleLists)
                    {
                        // Markdig writes text-only items as plain text inside li, which is
                        // gathered into a new p up to the first nested list; an empty li gets an
                        // empty p.
                        var firstChildNode = currentNode.ChildNodes[0];
                        if (firstChildNode?.Name != "p")
                        {
                            firstChildNode = doc.CreateElement("p");
                            for (int i = 0; i < currentNode.ChildNodes.Count; i++)
                            {
                                XmlNode childNode = currentNode.ChildNodes[i];
                                if (childNode.Name == "ol" || childNode.Name == "ul")
                                {
                                    break;
                                }
                                // Children are copied as markup, so the originals stay in the li
                                // until the removal pass below.
                                firstChildNode.InnerXml += childNode.OuterXml;
                            }

                            currentNode.InsertBefore(firstChildNode, currentNode.FirstChild);

                            // Runs backwards so removal does not shift the indices still to visit.
                            // It keeps the new p, any nested lists and any p already present, and
                            // drops the originals whose copies now sit in the new p.
                            for (int i = currentNode.ChildNodes.Count - 1; i >= 0 ; i--)
                            {
                                XmlNode childNode = currentNode.ChildNodes[i];
                                if (childNode.Name != "ol" && childNode.Name != "ul" && childNode.Name != "p")
                                {
                                    childNode.ParentNode.RemoveChild(childNode);
                                }
                            }
                        }
                    }
                    else
                    {
                        // For example, <dd>Text</dd> becomes <dd><p>Text</p></dd>; a dd with more
                        // than one child is left as it is, and so is every dt when conversion is
                        // off.
                        if (tagName == "dt" || (tagName == "dd" && currentNode.ChildNodes.Count == 1))
                        {
                            if (ImportDocument.ConvertDefinitionLists)
                            {
                                XmlNode pNode = doc.CreateElement("p");
                                pNode.InnerXml = currentNode.InnerXml;
                                currentNode.InnerXml = string.Empty;
                                currentNode.AppendChild(pNode);
                            }
                        }

                        // Without definition-list conversion, p elements inside a dd are
                        // unwrapped, leaving their inner markup in place.
                        if (tagName == "dd" && !ImportDocument.ConvertDefinitionLists)
                        {
                            foreach (XmlNode childNode in currentNode.ChildNodes)
                            {
                                if (childNode.Name == "p")
                                {
                                    childNode.ReplaceChildWithClone(childNode.InnerXml);
                                }
                            }
                        }

                        // The table style is applied through a computed stylesheet loaded from the
                        // table stylesheet's own URL; the topic's TargetUrl is passed to
                        // TableFactory along with the table.
                        if (tagName == "table" && PrimaryTableStyleSheet != null)
                        {
                            var sheet = new CssComputedStylesheet(PrimaryTableStyleSheet.SourceUrl);
                            sheet.EditorBehavior = new EditorBehavior(sheet);
                            new TableFactory(sheet, currentNode, TargetUrl).ApplyStyle(PrimaryTableStyleSheet.SourceUrl);
                        }

                        if (tagName == "TorbeTra:codeSnippet")
                        {
                            // The copy button and body elements are appended after the existing
                            // children; the removal loop below then strips the leading non-snippet
                            // children, leaving these two.
                            XmlNode copyButtonNode = doc.CreateElement("TorbeTra:codeSnippetCopyButton");
                            currentNode.AppendChild(copyButtonNode);
                            XmlNode bodyNode = doc.CreateElement("TorbeTra:codeSnippetBody");
                            currentNode.AppendChild(bodyNode);

                            // The language comes from the class of the code child. For example,
                            // "language-js" becomes "js", which maps to "JavaScript", and the body
                            // gets style "mc-code-lang:JavaScript;". A missing class or an
                            // unmapped language leaves the body unstyled.
                            String languageMapValue = node.LookupChild("code").GetAttributeString("class", String.Empty, true, null, true);
                            if (!String.IsNullOrEmpty(languageMapValue))
                            {
                                languageMapValue = languageMapValue.Replace("language-", String.Empty).ToLower();
                                String languageValue;
                                if (_codeSnippetLanguages.TryGetValue(languageMapValue, out languageValue))
                                {
                                    languageMapValue = languageValue;
                                    bodyNode.SetAttributeString("style", $"mc-code-lang:{languageMapValue};");
                                }
                            }

                            // Moves the content of each child (typically the text inside code)
                            // into the snippet body; AppendChild takes the node out of its old
                            // parent.
                            foreach (XmlNode childNode in node.ChildNodes)
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    bodyNode.AppendChild(grandChildNode);
                                }
                            }

                            for (int i = 0; i < currentNode.ChildNodes.Count; i++)
                            {
                                // The loop reads ChildNodes[0] each pass while removing nodes, so
                                // it only strips leading children that are not TorbeTra:code
                                // elements; it stops at the first kept child or when the shrinking
                                // count meets the index.
                                XmlNode childNode = currentNode.ChildNodes[0];
                                if (!childNode.Name.StartsWith("TorbeTra:code"))
                                {
                                    currentNode.RemoveChild(childNode);
                                }
                            }
                        }
                        if(tagName == "math")
                        {
							// A math element is replaced in its parent by a new p that holds a
							// deep clone of it.
							XmlNode pNode = doc.CreateElement("p");
							XmlNode cloneNode = currentNode.CloneNode(true);
							pNode.AppendChild(cloneNode);
							
							currentNode.ParentNode.ReplaceChild(pNode, currentNode);
						}
						else if("math" == node.GetAttributeString("class", string.Empty, true, null, true))
                        {
							// Markdig's math extension renders inline and display math as elements
							// with class "math" wrapped in \( \) or \[ \] delimiters; this branch
							// handles those elements.
							var eqStyleMapValue = node.GetAttributeString("class", string.Empty, true, null, true);
							// The mapping is applied unless the equation style maps to the node's
							// own tag name; a div or span with no TorbeTra:equation mapping is
							// always wrapped in a styled paragraph.
							if(!(tagName == "div" && ImportDocument.BlockStyles.TryGetValue("TorbeTra:equation", out eqStyleMapValue))
								&& !(tagName == "span" && ImportDocument.InlineStyles.TryGetValue("TorbeTra:equation", out eqStyleMapValue))
								|| !(tagName == eqStyleMapValue) )
                            {
								// The element's content moves into a new p that gets the
								// TorbeTra:equation mapping, and currentNode switches to it, so
								// the delimiter stripping below applies to the p.
								XmlNode pNode = doc.CreateElement("p");
								pNode.InnerXml = currentNode.InnerXml;
								currentNode.InnerXml = string.Empty;
								currentNode.AppendChild(pNode);
								currentNode = ApplyStyleMappingToNode(pNode, "TorbeTra:equation");
								tagName = currentNode.Name;
							}
							// Setting InnerText replaces the element's children with plain text.
							// For example, "\(a^2\)" becomes "a^2".
							currentNode.InnerText = ReplaceCharsWithEmptyString(currentNode.InnerText);

						}
                    }
                }

				// Unless the first heading is used as the title, every split topic from one source
				// gets the source file name as its title; GenerateToc reads this title back.
				XmlNode title = doc.DocumentElement.LookupDecendant("title");
                if (!ImportDocument.UseFirstHeadingAsTopicTitle)
                {  
					title.InnerText = SourceUrl.GetFileName();
                }

                LinkDocumentToCss(PrimaryCss, doc, TargetUrl);
                if (KeepSourceLinks)
				{
					XmlNodeWrapper.SetAttribute(doc.DocumentElement, "TorbeTra:sourceDocument", SourceUrl.ToFileSystemPath());
				}

				doc.SaveAsXhtml(TargetUrl, Encoding.UTF8);

				// The MdFiles value is overwritten on each split, so it ends as the last topic,
				// while FirstSplitTopics keeps the first.
				if (!MdFiles.Keys.Contains(SourceUrl))
				{
					MdFiles.Add(SourceUrl, TargetUrl);
				}
				else
				{
					MdFiles[SourceUrl] = TargetUrl;
				}
				if (!FirstSplitTopics.Keys.Contains(SourceUrl))
                {
					FirstSplitTopics.Add(SourceUrl, TargetUrl);
				}

				// Each saved topic is queued for the link pass and added to TopicUrls, whose order
				// becomes the TOC order.
				entry = new KeyValuePair<IUrl, IUrl>(SourceUrl, TargetUrl);
				ProcessedMdFiles.Add(entry);
				OutputUrls.AddUnique(TargetUrl as Url);
				TopicUrls.AddUnique(TargetUrl.ToUrl());
			}
		}

		/// <summary>
		/// Loads the topic template, or replaces it with the source itself when the source is HTML,
		/// and builds one document per topic. Markdig output goes into the body only when the body
		/// is empty, so an HTML source's existing body is used instead.
		/// </summary>
		private List<XmlDocument> GenerateSplitTopics(string text)
        {
            XmlDocument template = new XmlDocument();
            XmlDocumentWrapper.Load(template, new Url(TopicTemplateUrl));
			if (SourceUrl.HasExtensionIn(FileExtensions.HtmlFile))
			{
				XmlDocumentWrapper.Load(template, SourceUrl);
			}

			if (template == null)
			{
				LogEntry mcMdImportLogEntry = new LogEntry();
				mcMdImportLogEntry.ErrorID = 150059;
				mcMdImportLogEntry.Subsystem = Strings.Get(10,"Markdown Import");
				mcMdImportLogEntry.Message = Strings.Get(11, "Unable to load template html file.");
				mFailed = true;
				throw new MarkdownImportException(mcMdImportLogEntry);
			}
			
			List<XmlDocument> docList = new List<XmlDocument>();
			XmlNode body = template.DocumentElement.LookupDecendant("body");
            try
            {
				if(string.IsNullOrEmpty(body.InnerXml))
				{ 
					body.InnerXml = text;
				}
            }
            catch (XmlException)
            {
                // XHTML parsing fails on markup that is not well-formed XML. The fallback writes
                // the HTML wrapped in a minimal document to TargetUrl, or copies the source as it
                // is and logs the error if that write fails. Both paths return an empty list.
                try
                {
					string xmlHeader = @"<?xml version=""1.0"" encoding=""utf-8""?><html><body>";
					string xmlFooter = @"</body></html>";

					string invalidXML = xmlHeader + text + xmlFooter;
					File.WriteAllText(TargetUrl.ToFileSystemPath(), invalidXML, Encoding.UTF8);

                    OutputUrls.AddUnique(TargetUrl as Url);
                    return docList;
                }
                catch
                {
                    FileSystem.Shared.TryCopyFile(SourceUrl, TargetUrl);
                    OutputUrls.AddUnique(TargetUrl as Url);
                    LogEntry mdLogEntry = new LogEntry();
                    mdLogEntry.ErrorID = 150060;
                    mdLogEntry.Subsystem = Strings.Get(12, "Markdown Import");
                    mdLogEntry.Message = Strings.Get(13, "Unable to process invalid Markdown file. File will be imported as is.");
                    ExecContext.LogException(mdLogEntry);

                    return docList;
                }
			}

			// A new topic starts at each top-level child whose tag is in NewTopicStyles. For
			// example, with {h1, h2} and a body of h1, p, h2, p, the first pass takes h1 and p and
			// sets i to 1, the increment moves to h2, and the second pass takes h2 and p and ends
			// the loop. Content before the first heading forms its own topic.
			var bodyChildNodes = body.GetChildNodes().ToList();
			for (int i = 0; i < bodyChildNodes.Count; i++)
            {
				XmlDocument doc = new XmlDocument();
				XmlDocumentWrapper.Load(doc, new Url(TopicTemplateUrl));
				XmlNode docBody = doc.DocumentElement.LookupDecendant("body");
				XmlNode currentNode = bodyChildNodes[i];

				// A non-split node reached when the body starts with a split style yields an empty
				// template document instead of content.
				if(ImportDocument.NewTopicStyles.Contains(bodyChildNodes[0].Name) && !ImportDocument.NewTopicStyles.Contains(currentNode.Name))
                {
					docList.Add(doc);
					continue;
				}
				if (currentNode.ParentNode.Name != "body")
                {
					docList.Add(doc);
					continue;
				}

				for (int j = i; j < bodyChildNodes.Count; j++ )
				{
					XmlNode node = bodyChildNodes[j];

					docBody.AppendChildWithClone(node);
                    if (j + 1 < bodyChildNodes.Count)
                    {
                        XmlNode nextNode = bodyChildNodes[j + 1];
                        if (ImportDocument.NewTopicStyles.Contains(nextNode.Name) && nextNode.ParentNode.Name == "body")
                        {
                            // Setting i to j lets the outer increment land on the next split-style
                            // node.
                            i = j;
                            break;
						}
                    }
					else
                    {
						// Pushing i past the end stops the outer loop once the last node has been
						// copied.
						i = j + 1;
                    }
				} 
				docList.Add(doc);
			}
			return docList;
		}
		/// <summary>
		/// Leaves img and br alone. For block tags, the first group in BlockGroups whose
		/// StyleGroups entry maps the tag is applied. Inline tags without class "math" use the
		/// InlineStyles mapping; for example, a mapping of "span.Bold" renames the element to span
		/// with class Bold. An unmapped inline element other than span is replaced by its inner
		/// markup, and the ref parameters hand the new node and name back.
		/// </summary>
		private void UpdateCurrentNode(ref XmlNode currentNode, ref string tagName)
        {

			List<string> selfClosingTags = new StringList()
			{
				"img", "br"
			};
			if(selfClosingTags.Contains(tagName))
            {
				return;
            }

            if (HtmlTagHelper.IsBlockTag(tagName))
            {
				Dictionary<string, Dictionary<string, string>> styleGroups = ImportDocument.StyleGroups;
				foreach (var group in ImportDocument.BlockGroups)
				{
					if (styleGroups.ContainsKey(group) && styleGroups[group].ContainsKey(tagName))
					{
						currentNode = ApplyStyleMappingToNode(currentNode, styleGroups[group][tagName]);
						tagName = currentNode.Name;
						return;
					}
				}
			}
			bool isMathTag = "math" == currentNode.GetAttributeString("class", string.Empty, true, null, true);
			if (HtmlTagHelper.IsInlineTag(tagName) && !isMathTag)
            {
				if (ImportDocument.InlineStyles.TryGetValue(tagName, out string value))
				{
					currentNode = ApplyStyleMappingToNode(currentNode, value);
					tagName = currentNode.Name;
					return;
				}
				else
				{
					// need to keep it as it operates like a container, we don't want to remove it.
					if( tagName == "span") 
                    {
						return;
					}
					currentNode = currentNode.ReplaceChildWithClone(currentNode.InnerXml);
					return;
				}
			}
		}
		/// <summary>
		/// Builds PrimaryCss, which defaults to a sheet in the temporary stylesheet folder named
		/// after the root file. When the project has a master stylesheet, a copy of it is placed at
		/// the same relative folder under the temporary content folder. Unless a new sheet is
		/// requested, that copy is loaded and becomes the target of the merge.
		/// </summary>
		protected void SetPrimaryStylesheet()
		{
			PrimaryCss = new CssStylesheet();
			IUrl sheet = Project.GetMasterStylesheetUrl();
			IUrl targetFolder = TemporaryProject.StylesheetFolder;
			IUrl tempProjSheet = new Url(targetFolder, RootFile.GetFileName(), CatapultCssFile.Extension);
			PrimaryCss.SourceUrl = tempProjSheet;
			var metaCssCommentItem = new CssCommentItem();
			metaCssCommentItem.Source = @"/*<meta sourceDocument=""" + FirstSourceUrl.ToFileSystemPath() + @""" />*/";
			if (sheet != null && !sheet.IsEmpty)
			{
				IUrl relativeSheetUrlInTempFolder = new Url(TemporaryProject.ContentFolder, sheet.ToRelative(Project.ContentFolder)?.ToFolderPath())
				.AddFile(sheet.Name);
				if (!File.Exists(relativeSheetUrlInTempFolder.ToFileSystemPath()))
				{
					CopyPrimaryCssToTempLocation(sheet, relativeSheetUrlInTempFolder);
				}
				if (!CreateNewStylesheet)
				{
					PrimaryCss.SourceUrl = relativeSheetUrlInTempFolder;
					PrimaryCss.Load(PrimaryCss.SourceUrl, false); // load existing into memory
				}
			}
			// insert the metaCssCommentItem when creating new sheet or updating existing sheet
			PrimaryCss.Items.Add(metaCssCommentItem);

			IUrl importSheet = ImportDocument.Stylesheet;
			if (importSheet != null && !importSheet.IsEmpty && importSheet.DoesFileExist())
			{
				CssStylesheet temp = new CssStylesheet();
				if (temp.TryLoad(importSheet))
				{
					if (CreateNewStylesheet)
					{
						// In new-sheet mode, the import sheet's content becomes the primary sheet,
						// saved under the import sheet's name, with the meta comment first.
						PrimaryCss.Load(temp.SourceUrl, false);  // load source into memory
						PrimaryCss.SourceUrl = targetFolder.AddFile(importSheet.Name);
						PrimaryCss.Items.Insert(0, metaCssCommentItem);
					}
					else
					{
						// Finds the first meta comment for this same source, removes it and
						// remembers its position. For example, importing x into [A, meta(x), B, C,
						// meta(y), D] removes meta(x) at index 1, and the next loop removes B and
						// C, stopping at meta(y).
						int position = PrimaryCss.Items.Count;  // default to end of items
						for (int i = 0; i < PrimaryCss.Items.Count; i++)
						{    // remove previously imported metaCssCommentItem
							var cssComment = PrimaryCss.Items[i] as CssCommentItem;
							if ((cssComment?.Source?.EqualsIgnoreCase(metaCssCommentItem.Source) == true))
							{
								position = i;
								PrimaryCss.Items.RemoveAt(i);
								break;
							}
						}

						// remove previously imported sourceDocument metadata references (keeping most recent meta comment)
						for (int i = position; i < PrimaryCss.Items.Count; i++)
						{
							var cssComment = PrimaryCss.Items[i] as CssCommentItem;
							// Non-comments, non-meta comments and the last item are removed, and i
							// is decremented so the next item is not skipped. The loop stops at
							// the first following meta comment, which marks another source's
							// block.
							if (cssComment == null || !IsMetadataComment(cssComment) || 
								(i == PrimaryCss.Items.Count - 1) )
							{
								PrimaryCss.Items.RemoveAt(i--);
								continue;
							}
                            if (IsMetadataComment(cssComment))
                            {
								break;
                            }
						}
						// The meta comment goes back at the end, followed by each imported
						// non-meta item whose flat text is not already present, compared ignoring
						// case, so repeated imports do not duplicate rules.
						PrimaryCss.Items.Add(metaCssCommentItem);
						// insert imported css
						foreach (CssItem cssItem in temp.Items)
						{
							if (!IsMetadataComment(cssItem as CssCommentItem))
							{
								bool containsItem = PrimaryCss.Items.Any(item => item.ToFlatString().EqualsIgnoreCase(cssItem.ToFlatString()));
								if (!containsItem)
                                {
									PrimaryCss.Items.Add(cssItem);
								}
							}
						}
					}
				}
			}
		}
		private static bool IsMetadataComment(CssCommentItem comment)
        {
			return (comment?.Source?.StartsWithIgnoreCase("/*<meta") == true );
		}
        private void CopyPrimaryCssToTempLocation(IUrl stylesheet, IUrl tempProjSheet)
        {
			// Copies only when the stylesheet is not already under the temporary content folder,
			// and clears the copy's read-only flag so the later save can overwrite it.
			if (!TemporaryProject.ContentFolder.IsPrefixOf(stylesheet))
			{   
				// if not already in temp folder
				FileSystem.Shared.CopyFile(stylesheet, tempProjSheet);  // refresh
				FileSystem.Shared.SetReadOnly(tempProjSheet, false);
			}
		}

		protected void SetPrimaryTableStyleSheet()
		{
			// Runs once, when the import document names a table stylesheet and none is loaded yet.
			// The loaded sheet is retargeted to the temporary table style folder under the same
			// file name, serialized to memory and written from there.
			if (TableStyleSheet != null && PrimaryTableStyleSheet == null)
            {
				var targetUrl = new Url(mTemporaryProject.TableStyleFolder, TableStyleSheet.GetFileNameAndExtension());
                PrimaryTableStyleSheet = new XmlTableStyle();
				if(PrimaryTableStyleSheet.TryLoad(TableStyleSheet))
                {
					using(MemoryStream stream = new MemoryStream())
                    {

						String currentName = PrimaryTableStyleSheet.SourceUrl.Name;
						PrimaryTableStyleSheet.SourceUrl = targetUrl;
						PrimaryTableStyleSheet.Save(stream);

						WriteTableStyleSheetToDisk(stream, RootFile.ToFileSystemPath(), PrimaryTableStyleSheet);
					}
				}
            }
        }
        private void WriteTableStyleSheetToDisk(MemoryStream stream, string sourceUrl, XmlTableStyle tableStyle)
        {
			// GetBuffer can return more bytes than were written, so only the bytes up to the
			// current position are copied.
			var buffer = new byte[stream.Position];
			Array.Copy(stream.GetBuffer(), buffer, stream.Position);

			// With source links kept, an existing meta comment is rewritten to carry the root file
			// path while keeping its conditions and version. For example, Version="3" with
			// conditions="A" stays, and sourceDocument becomes the root file's path.
			if (KeepSourceLinks)
			{
				String content = Encoding.UTF8.GetString(buffer);
				Match match = _metaVersionRegex.Match(content);
				
				if(match.Success)
				{
					content = content.Replace(match.Value, @"/*<meta sourceDocument=""" +
							sourceUrl + @""" conditions=""" + match.Groups["conditions"] +
							@""" Version=""" + match.Groups["version"] + @""" />*/");
				}
				FileSystem.Shared.WriteToDisk(content, tableStyle.SourceUrl);
			}
            else
            {
				FileSystem.Shared.WriteToDisk(buffer, tableStyle.SourceUrl);
			}
			
			OutputUrls.Add(tableStyle.SourceUrl as Url);

		}

		/// <summary>
		/// The return value is the node to use afterwards, because renaming can produce a
		/// replacement. For example, "p.Note" adds class Note and renames the element to p, ".Note"
		/// only adds the class, and "p" only renames.
		/// </summary>
		private XmlNode ApplyStyleMappingToNode(XmlNode node, String tagAndClass)
        {
			String tag, tagClass;
			ExtractTagAndClass(tagAndClass, out tag, out tagClass);
			if(!String.IsNullOrEmpty(tagClass))
            {
				node.AddClass(tagClass);
            }
			if(!String.IsNullOrEmpty(tag))
            {
				return node.ReplaceName(tag);
            }
			return node;
        }
		private void ExtractTagAndClass(String tagStr, out String tag, out String tagClass)
        {
			tag = null;
			tagClass = null;
			// A value without a dot is a bare tag. A value with exactly one dot splits into tag
			// and class; any other split count leaves both null, so the node is left unchanged.
			if(!tagStr.Contains("."))
            {
				tag = tagStr;
				return;
            }

			String[] splits = tagStr.Split(new String[] { "." });
            if (splits.Count() == 2)
            {
				tag = splits[0];
				tagClass = splits[1];
            }
		}
		/// <summary>
		/// Second pass over saved topics. Each topic is reloaded, and one that fails to load is
		/// skipped. Links are resolved against the topic's own folder, and only links whose path is
		/// an imported Markdown file with an existing target are rewritten.
		/// </summary>
		private void UpdateLinks(Queue<KeyValuePair<IUrl, IUrl>> filesToImport)
        {
			while (filesToImport.Count > 0)
			{
				KeyValuePair<IUrl, IUrl> entry = filesToImport.Dequeue();
				SourceUrl = entry.Key;
				TargetUrl = entry.Value;

				XmlDocument doc = new XmlDocument();
				try
				{
					doc.Load(TargetUrl.ToFileSystemPath());
				} catch
                {
					continue;
                }

				List<XmlNode> nodes = doc.DocumentElement.LookupDecendant("body").CollectAll().ToList();
				nodes.Reverse();
				foreach (XmlNode node in nodes)
				{
					if (node.Name == "a")
					{
						IUrl baseUrl = TargetUrl.ToBaseUrl();
						IUrl url = node.GetAttributeUrl("href", baseUrl, baseUrl);
						Url temp = new Url(url.NormalizedPlainPath, UrlParseOptions.None, UriKind.RelativeOrAbsolute);
						IUrl targetUrl;

						if (!(temp.HasExtensionIn(FileExtensions.MarkdownFile)) || !(MdFiles.TryGetValue(temp, out targetUrl))
								|| (!FileSystem.Shared.TryDoesFileExist(targetUrl)))
						{
							continue;
						}

						// A bookmark hit becomes the anchor topic's path relative to TargetFolder
						// with its fragment. When the anchor is in the current topic, comparing by
						// Name, only the fragment is kept.
						if(Bookmarks.TryGetValue(url, out IUrl bookmarkValue))
                        {
							string pathString = bookmarkValue?.ToRelativeFileNameAndExtension(TargetFolder);
							if (!string.IsNullOrEmpty(pathString))
							{
								var bookmarkUrl = new Url(pathString, UrlParseOptions.None, UriKind.RelativeOrAbsolute);
								if(bookmarkValue.Name == this.TargetUrl.Name)
                                {
									pathString = bookmarkUrl.Fragment;
                                }
								node.SetAttributeString("href", pathString, true);
							}
						}
						else
						{
							// Without a bookmark, the link goes to the first split topic of the
							// linked file; a fragment is carried over, and a fragment link into
							// the current topic keeps only the fragment.
							if (FirstSplitTopics.TryGetValue(temp, out IUrl firstSplitTopicTarget))
							{
								targetUrl = firstSplitTopicTarget;
							}
							string pathS = targetUrl?.ToRelativeFileNameAndExtension(TargetFolder);
							if (!string.IsNullOrEmpty(pathS))
							{
								if(!string.IsNullOrEmpty(url.Fragment))
                                {
                                    if(pathS == this.TargetUrl.Name)
                                    {
										pathS = string.Empty;
                                    }
									pathS = new Url(pathS, url.Fragment).ToFullStringWithQuery();
                                }
								node.SetAttributeString("href", pathS, true);
							}
						}
					}
				}
				doc.Save(TargetUrl?.ToFileSystemPath());
			}
		}
		private void SavePrimaryStylesheet()
		{
			ExecContext.LogStandard(string.Format(Strings.Get(8, "Saving stylesheet: {0}..."), PrimaryCss.SourceUrl.GetFileNameAndExtension()));
			// Serializes the in-memory sheet to its SourceUrl and records it once in OutputUrls.
			MemoryStream ms = mPrimaryCss.SaveToMemory(PrimaryCss.SourceUrl, false);
			FileSystem.Shared.TryWriteToDisk(ms, PrimaryCss.SourceUrl);
			OutputUrls.AddUnique(PrimaryCss.SourceUrl.ToUrl());
		}
		/// <summary>
		/// Picks the language with the strictly highest count; for example, {en:3, de:5} sets "de".
		/// All counts zero, or no entries, leave the property unchanged.
		/// </summary>
		protected void SetProjectLanguage()
		{
			Int32 tagCount = 0;
			String htmlLang = null;
			foreach (String key in _languages.Keys)
			{
				Int32 value = _languages[key];
				if (value > tagCount)
				{
					tagCount = value;
					htmlLang = key;
				}
			}
			if (tagCount > 0 && htmlLang != null)
			{
				Project.SetProjectProperty("xml:lang", htmlLang.ToLower());
			}
		}

		/// <summary>
		/// Uses the first child node, whatever it is, and removes every invalid file-name character
		/// and bad character by splitting on them and joining the pieces. For example, "What? Now*"
		/// gives "What Now". Returns null when the root has no children.
		/// </summary>
		protected String GetValidFileNameFromNode(XmlNode root)
        {
			char[] invalidChars = Path.GetInvalidFileNameChars()
				.Concat(_badChars)
				.ToArray();
			foreach (XmlNode child in root.ChildNodes)
			{
				return String.Concat(child.InnerText.Split(invalidChars.ToArray()));	
			}
			return null;
		}

		/// <summary>
		/// The TOC is named after the root file with the TOC extension, passed through
		/// GetUniqueFilename, and written after TocDocument is rebuilt.
		/// </summary>
		private void SaveToc()
        {
			Url tocUrl = new Url(TemporaryProject.TocFolder, RootFile.GetFileNameAndExtension());
			tocUrl.Extension = CatapultTocFile.Extension;
			tocUrl = GetUniqueFilename(tocUrl);
			ExecContext.LogStandard(string.Format(Strings.Get(9,"Saving TOC file: {0}..."), tocUrl.GetFileNameAndExtension()));

			GenerateToc();
			if(KeepSourceLinks)
            {
				XmlNodeWrapper.SetAttribute(TocDocument.DocumentElement, "sourceDocument", FirstSourceUrl.ToFileSystemPath());
			}
			XmlDocumentWrapper.Save(TocDocument, tocUrl);
			OutputUrls.AddUnique(tocUrl);
		}

        /// <summary>
        /// Produces one flat TocEntry per topic, in TopicUrls order. Each topic is reloaded from
        /// disk, so its saved title or the project's computed title is used, and each link is
        /// rooted at the temporary project base.
        /// </summary>
        private void GenerateToc()
        {
			TocDocument = new XmlDocument();
			TocDocument.InnerXml = CatapultTocFile.RootNodeMarkup;
			TocDocument.DocumentElement.SetAttribute("Version", 1);

			foreach (IUrl url in TopicUrls)
			{
				XmlNode tocEntryNode = TocDocument.DocumentElement.AddChild("TocEntry");
				XmlDocument topic = new XmlDocument();
				XmlDocumentWrapper.Load(topic, url);
				XmlNode title = topic.DocumentElement.LookupDecendant("title");
				if (!ImportDocument.UseFirstHeadingAsTopicTitle)
				{
					tocEntryNode.SetAttribute("Title", title.InnerText);
				}
				else
				{
					tocEntryNode.SetAttribute("Title", Project.ComputeTopicTitle(url));
				}
				string link = url.ToRootFrom(TemporaryProject.BaseUrl).ToString();
				tocEntryNode.SetAttribute("Link", link);
			}
		}

		/// <summary>
		/// Updates the document links to the specified current Css.
		/// </summary>
		/// <param name="currentCss">The current Css.</param>
		/// <param name="doc">The document.</param>
		/// <param name="targetUrl">The target URL.</param>
		private void LinkDocumentToCss(CssStylesheet currentCss, XmlDocument doc, IUrl targetUrl)
		{
			// Inserts links only when the primary stylesheet is not already linked, and the table
			// stylesheet is included only in that case.
			if (currentCss == null)
			{
				return;
			}
			IUrl rootUrl = targetUrl.ToFolder();
			XmlNode head = doc.DocumentElement.LookupDecendant("head");
			var entry = CssStylesheetLinkList.FindHtmlStylesheetLink(currentCss.SourceUrl, rootUrl, head, null, StylesheetType.Include);
			if (entry == null)
			{
				var stylesheetUrls = new UrlList(currentCss.SourceUrl);
				if (PrimaryTableStyleSheet != null)
                {
					stylesheetUrls.Add(PrimaryTableStyleSheet.SourceUrl as Url);
				}
				CssStylesheetLinkList.InsertHtmlStylesheets(rootUrl, head, null, StylesheetType.Include, stylesheetUrls);
			}
		}
		public override void CleanUp()
		{
			// Removes the whole temporary folder recursively and empties MdFiles.
			Directory.Delete(TemporaryProject.TempFolder?.ToFileSystemPath(), true);
			MdFiles.Clear();
		}

        /// <summary>
        /// Appends ".htm" to the name, then passes the URL through GetUniqueFilename and
        /// FileSystem.Shared.GenerateUniqueUrl.
        /// </summary>
        private IUrl GenerateFileUrl(IUrl targetFolder, string fileName)
        {
			IUrl url = targetFolder.AddFile(fileName + ".htm");
			url = GetUniqueFilename(url);
			url = FileSystem.Shared.GenerateUniqueUrl(url);
			return url;
		}

		/// <summary>
		/// Uses the resource's file name in the default folder, or in ResourceFolder under the
		/// temporary content folder when the location setting equals the SpecifiedFolder enum name
		/// and a folder is set.
		/// </summary>
		private IUrl GetLinkedResourceTargetUrlPath(IUrl defaultFolder, IUrl linkedResource)
        {
			IUrl url = defaultFolder.AddFile(linkedResource.GetFileNameAndExtension());
			if (ImportDocument.ImportResourcesLocation == ImportResourcesLocation.SpecifiedFolder.ToString() && ImportDocument.ResourceFolder != null)
            {
				url = new Url(TemporaryProject.ContentFolder, ImportDocument.ResourceFolder);
				url = url.AddFile(linkedResource.GetFileNameAndExtension());
			}
			url = GetUniqueFilename(url);
			url = FileSystem.Shared.GenerateUniqueUrl(url);
			return url;
        }
        #region ExtensionMethods


        /// <summary>
        /// For each delimiter pair whose opening matches the start of the text, the first
        /// occurrence of the opening and the last occurrence of the closing are removed. Text that
        /// starts with neither delimiter is returned as it is.
        /// </summary>
        private string ReplaceCharsWithEmptyString(string innerText)
        {
            foreach (KeyValuePair<string, string> pair in _equationCharsToReplace)
            {
                var startChars = pair.Key;
                var endChars = pair.Value;
				if(innerText.StartsWith(startChars))
                {
					innerText = innerText.ReplaceFirstOccurrence(startChars, string.Empty);
					innerText = innerText.ReplaceLastOccurrence(endChars, string.Empty);
                }
            }

			return innerText;
        }

        #endregion
    }
}
