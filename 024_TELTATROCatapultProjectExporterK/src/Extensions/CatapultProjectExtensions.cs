/*
 * Replaces snippet references in an XML tree with the content of the referenced snippet versions,
 * recursively. The public overloads find each snippetBlock and snippetText descendant. Each
 * reference is resolved to a URL and parameters, loaded into a box document and laid out, and its
 * block or inline version text is fetched from the snippet cache. That text is itself flattened
 * before it replaces the reference, so nested snippets are expanded using the snippet's URL and
 * variable source. The first overload creates the shared cache and returns it to the caller.
 */
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlTextKit;
using System.Xml;

namespace TELTATRO.CatapultProjectExporterKit.Extensions
{
	public static class CatapultProjectExtensions
	{
		public static SnippetCache FlattenSnippets(this CatapultProject project, XmlNode root, Url contentUrl, ConditionApplyer conditionApplyer, string conditionalExpression, IVariableSource variableSource)
		{
			// The new cache keeps no tracked changes and gets a fresh stylesheet cache and
			// resources manager.
			SnippetCache snippetCache = new SnippetCache(PreserveTrackedChangesType.None, project, new CssStylesheetsCache(), new SharedResourcesManager(project), null);
			FlattenSnippets(project, root, contentUrl, conditionApplyer, conditionalExpression, snippetCache, variableSource);
			return snippetCache;
		}

		public static void FlattenSnippets(this CatapultProject project, XmlNode root, Url contentUrl, ConditionApplyer conditionApplyer, string conditionalExpression, SnippetCache snippetCache, IVariableSource variableSource)
		{
			XmlNodeList snippets = XmlNodeWrapper.LookupDecendants(root, "TorbeTra:snippetBlock", "TorbeTra:snippetText");
			for (int i = 0; i < snippets.Count; i++)
			{
				FlattenSnippet(project, snippets[i], contentUrl, conditionApplyer, conditionalExpression, snippetCache, variableSource);
			}
		}

		private static void FlattenSnippet(this CatapultProject project, XmlNode root, Url contentUrl, ConditionApplyer conditionApplyer, string conditionalExpression, SnippetCache snippetCache, IVariableSource variableSource)
		{
			Url url;
			string[] parameters;
			IVariableSource any;

			// A reference whose parameters can't be resolved is left in place unchanged.
			if (!project.TryGetSnippetParams(root, contentUrl, conditionApplyer, conditionalExpression, variableSource, out url, out parameters, out any))
			{
				return;
			}

			using (BoxDocument doc = new BoxDocument(BoxDocument.Mode.Compiler))
			{
				doc.Load(url);
				BoxLayoutSettings settings = new BoxLayoutSettings();
				settings.DoQuickCompilerLayout = true;

				using (BoxLayout layout = doc.GetLayout(settings))
				{
					// With a null cache the layout keeps its own, which the version lookups below
					// then use.
					if (snippetCache != null)
					{
						layout.SnippetCache = snippetCache;
					}

					// get page layout for relative paths
					layout.Layout(1000, 1000);

					// The overrides are set after the layout call, using the snippet's own
					// stylesheet and page layout.
					layout.StylesheetOverride = project.GetStylesheet(url, null);
					layout.CheckedStylesheetOverride = true;
					layout.PageLayoutDocumentSource = project.GetPageLayout(url, null);

					string versionXml = null;
					// snippetText references take the inline version; any other name takes the
					// block version.
					if (root.Name == "TorbeTra:snippetText")
					{
						versionXml = layout.SnippetCache.TryGetInlineVersion(url, parameters);
					}
					else
					{
						versionXml = layout.SnippetCache.TryGetBlockVersion(url, parameters);
					}

					XmlDocument versionDoc = new XmlDocument();
					// The version XML is wrapped in a temporary tempBlock element so it can be
					// searched and flattened as one tree.
					versionDoc.InnerXml = "<tempBlock />";
					XmlNodeWrapper.SetChildren(versionDoc.DocumentElement, versionXml, true);

					// Nested references are resolved against this snippet's URL and its own
					// variable source.
					FlattenSnippets(project, versionDoc.DocumentElement, url, conditionApplyer, conditionalExpression, snippetCache, any);

					// The reference node is replaced by the flattened children of the wrapper.
					XmlNodeWrapper.ReplaceChildWithClone(root, versionDoc.DocumentElement.InnerXml);
				}
			}
		}
	}
}
