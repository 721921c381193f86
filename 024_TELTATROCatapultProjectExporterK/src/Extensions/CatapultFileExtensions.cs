/*
 * Applies conditions to a Catapult file, choosing the path by the file's concrete type. For
 * micro-content files, the code loads the model list from the document, removes models whose
 * conditions exclude them, re-conditions inline responses through a box layout and saves the list
 * back. Topic files are conditioned through a box layout of their document, and any other file
 * goes straight to the condition applyer. If the micro-content or topic path throws, conditions
 * are applied directly to the file's document instead.
 */
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlTextKit;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace TELTATRO.CatapultProjectExporterKit.Extensions
{
	public static class CatapultFileExtensions
	{
		public static void ApplyConditions(this CatapultFile file, ConditionApplyer conditionApplyer, SharedResourcesManager resourcesManager, CssStylesheetsCache stylesheetsCache, SnippetCache snippetCache)
		{
			// The micro-content check comes first, so a file matching both types takes the
			// micro-content path.
			CatapultMicroContentFile microContentFile = file as CatapultMicroContentFile;
			if (microContentFile != null)
			{
				ApplyMicroContentFileConditions(microContentFile, conditionApplyer, resourcesManager, stylesheetsCache, snippetCache);
				return;
			}

			CatapultTopicFile topicFile = file as CatapultTopicFile;
			if (topicFile != null)
			{
				ApplyTopicFileConditions(topicFile, conditionApplyer, resourcesManager, stylesheetsCache, snippetCache);
				return;
			}

			ApplyFileConditions(file, conditionApplyer, resourcesManager, stylesheetsCache, snippetCache);
		}

		#region ApplyConditions
		private static void ApplyMicroContentFileConditions(CatapultMicroContentFile file, ConditionApplyer conditionApplyer, SharedResourcesManager resourcesManager, CssStylesheetsCache stylesheetsCache, SnippetCache snippetCache)
		{
			MicroContentSetModel models = new MicroContentSetModel();
			try
			{
				// load the microcontent favorites XML data
				models.Load(file.Document);

				// Walking backwards lets Remove drop a model without shifting the indices of
				// models not yet visited.
				for (int i = models.Count - 1; i >= 0; i--)
				{
					MicroContentModel model = models[i];
					if (!string.IsNullOrWhiteSpace(model.Conditions))
					{
						// Conditions are comma-separated, so "A,B" becomes a two-entry list.
						StringList strList = new StringList(model.Conditions, ',');
						if(conditionApplyer.Exclude(strList, false))
						{
							models.Remove(model);
							continue;
						}
					}

					// Only models with no LinkTo and a non-blank Response have their HTML
					// conditioned; linked models pass through unchanged.
					if (string.IsNullOrWhiteSpace(model.LinkTo) && !string.IsNullOrWhiteSpace(model.Response))
					{
						XmlDocument srcResponseDoc = MicroContentHelper.ResponseToDocument(model.Response, file.SourceUrl);

						//  Condition the HTML in box layout
						ApplyBoxLayoutConditions(srcResponseDoc, file.SourceUrl, conditionApplyer, resourcesManager, stylesheetsCache, snippetCache);

						// rebuild the Response from the updated document
						model.Response = MicroContentHelper.DocumentToResponse(srcResponseDoc);
					}
				}

				// save  the microcontent favorites XML data
				models.Save(file.Document);
			}
			catch
			{
				// Any exception above lands here. Save runs last, so a failure before it leaves
				// the document unsaved by this path, and conditions are applied directly to it
				// instead.
				ApplyFileConditions(file, conditionApplyer, resourcesManager, stylesheetsCache, snippetCache);
			}
		}

		private static void ApplyTopicFileConditions(CatapultTopicFile file, ConditionApplyer conditionApplyer, SharedResourcesManager resourcesManager, CssStylesheetsCache stylesheetsCache, SnippetCache snippetCache)
		{
			try
			{
				ApplyBoxLayoutConditions(file.Document, file.SourceUrl, conditionApplyer, resourcesManager, stylesheetsCache, snippetCache);
			}
			catch
			{
				ApplyFileConditions(file, conditionApplyer, resourcesManager, stylesheetsCache, snippetCache);
			}
		}

		private static void ApplyFileConditions(CatapultFile file, ConditionApplyer conditionApplyer, SharedResourcesManager resourcesManager, CssStylesheetsCache stylesheetsCache, SnippetCache snippetCache)
		{
			// A file without a document is left untouched.
			if (file.Document != null)
			{
				conditionApplyer.ApplyConditions(file.Document);
			}
		}

		private static void ApplyBoxLayoutConditions(XmlDocument document, IUrl sourceUrl, ConditionApplyer conditionApplier, SharedResourcesManager resourcesManager, CssStylesheetsCache stylesheetsCache, SnippetCache snippetCache)
		{
			if (document != null)
			{
				// The compiler is disposed when the block ends, so each call lays out the document
				// afresh.
				using (BoxDocumentCompiler boxCompiler = new BoxDocumentCompiler(null))
				{
					// The layout is kept light: quick compiler layout is used, and auto numbers
					// and image layout are skipped.
					boxCompiler.LayoutSettings.DoQuickCompilerLayout = true;
					boxCompiler.LayoutSettings.ProcessAutoNumbers = false;
					boxCompiler.LayoutSettings.SkipImageLayout = true;
					boxCompiler.ResourcesManager = resourcesManager;
					boxCompiler.StylesheetsCache = stylesheetsCache;
					boxCompiler.SnippetCache = snippetCache;

					// The source URL is reduced to its path; a null URL is passed on as null.
					boxCompiler.Layout(document, sourceUrl != null ? sourceUrl.ToPathOnly() : null);
					// Conditions are applied to the laid-out box tree, starting from its root box.
					boxCompiler.BoxLayout.RootBox.ApplyConditions(conditionApplier);
				}
			}
		}
		#endregion ApplyConditions
	}
}
