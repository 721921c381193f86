/*
 * Publishes topics to a ServiceNow knowledge base with article versioning, driven by a log of what
 * was published before. Log entries read at the start fill `_xmlLogRecords` (topic path to article
 * id and checksum) and the managed keyword and tag id lists. `RequiresReupload` and
 * `PreprocessFiles` then record every local topic in `_localTopicsData` and every removed file in
 * `_missingLocally`. `PostProcessAndUploadFilesWithVersioningAsync` runs an ordered list of steps
 * over that shared state. Remote statuses fill `_prePublishRemoteData`, `IdentifyActionsStep`
 * turns them into action flags in `_publishActions` and references in `_postPublishMapping`, and
 * each later step acts only on the paths carrying its flag.
 */
using System.Linq;
using TELTATRO.CoreKit;
using TELTATRO.LicensingKit;
using TELTATRO.PublishingKit;
using TELTATRO.ServiceNowCommonKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlKit;
using System;
using System.Net;
using System.Net.Http;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Threading.Tasks;

namespace TELTATRO.ServiceNowKit
{
	public partial class ServiceNowFileTransporter : SourceBasedTransporter
	{
		const string _articleIdAttribute = "ai";
		const string _attachmentIdAttribute = "li";

		string _xmlLogFileName;

		/// <summary>
		/// Computed once from `Publisher.ZipFile` through `GetUniqueName`, then reused as the
		/// attachment name when the log is downloaded.
		/// </summary>
		string XmlLogFileName => _xmlLogFileName ??= GetUniqueName(Publisher.ZipFile, false);

		#region Versioning Only

		#region Log.xml

		/// <summary>
		/// Attribute names used on topic nodes in the log; a topic's article id is read from `ar`
		/// first and from `ai` when `ar` is absent.
		/// </summary>
		const string LogTopicNode = "f";
		const string LogTopicPathAttribute = "p";
		const string LogTopicChecksumAttribute = "c";
		const string LogTopicArticleIdAttribute = "ar";

		/// <summary>
		/// Project node attributes that hold comma-separated lists of the keyword and tag ids this
		/// project manages.
		/// </summary>
		const string LogProjectNode = "p";
		const string LogProjectManagedKeywordsAttribute = "kw";
		const string LogProjectManagedTagsAttribute = "t";

		async Task DownloadLogFileWithVersioningAsync(IUrl saveTo)
		{
			// A default uri means the server reported no log attachment, and nothing is written to
			// `saveTo`.
			var uri = await RunRethrowAsync(Client.GetLogAttachmentDownloadLinkAsync(XmlLogFileName));
			if (uri == default)
				return;

			using (var hc = HttpClientFactory.Shared.CreateClient(uri.ToString()))
			{
				// The Authorization value is copied from the service client's request headers onto
				// the download client, so the download uses the same credentials as the other
				// calls.
				Client.RequestHeaders.TryGetValue(HttpRequestHeader.Authorization, out var authorization);
				hc.DefaultRequestHeaders.Add("Authorization", new[] { authorization });
				using var stream = await hc.GetStreamAsync(uri);
				FileSystem.Shared.WriteToDisk(stream, saveTo);
			}
		}

		/// <summary>
		/// Appends ids to the managed lists without removing duplicates, so reading the same
		/// project node twice adds them twice. For example, `kw="a,b"` adds "a" and "b".
		/// </summary>
		public override void ProcessProjectLogEntry(XmlNode node)
		{
			if (!UseVersioning())
				return;

			var str = XmlNodeWrapper.GetAttributeString(node, LogProjectManagedKeywordsAttribute);
			if (!string.IsNullOrEmpty(str))
				_managedKeywordIds.AddRange(str.Split(','));

			str = XmlNodeWrapper.GetAttributeString(node, LogProjectManagedTagsAttribute);
			if (!string.IsNullOrEmpty(str))
				_managedTagIds.AddRange(str.Split(','));
		}

		void ProcessLogEntryWithVersioning(string path, XmlNode node)
		{
			// Nodes without either article id attribute are ignored. A later node for the same
			// path overwrites the earlier record.
			var articleId = XmlNodeWrapper.GetAttributeString(node, LogTopicArticleIdAttribute)
						 ?? XmlNodeWrapper.GetAttributeString(node, _articleIdAttribute);
			if (articleId == null)
				return;

			var checksum = XmlNodeWrapper.GetAttributeString(node, LogTopicChecksumAttribute);
			_xmlLogRecords[path] = new XmlLogFileRecord(articleId, checksum);
		}

		#endregion
		#region Preprocessing

		/// <summary>
		/// Records each listed topic with the checksum from its log node and a false flag, where
		/// `PreprocessFiles` passes true for files to upload. It always returns false, so whether a
		/// topic is uploaded is decided later by `IdentifyActionsStep` rather than here.
		/// </summary>
		public override bool RequiresReupload(Url fullPath, XmlNode node)
		{
			if (!UseVersioning())
				return false;

			var relPath = ToRelative(fullPath).ToString();
			_localTopicsData[relPath] = new TopicInfo(TopicExtensions, false, XmlNodeWrapper.GetAttributeString(node, LogTopicChecksumAttribute), fullPath);
			return false;
		}

		public override void PreprocessFiles(UrlList uploadFiles, UrlList removeFiles)
		{
			if (!UseVersioning())
				return;

			// An entry written here replaces any entry `RequiresReupload` made for the same
			// relative path, using a fresh checksum and the true flag.
			foreach (var file in uploadFiles)
			{
				var relPath = ToRelative(file).ToString();
				_localTopicsData[relPath] = new TopicInfo(TopicExtensions, true, Publisher.GetChecksum(file), file);
			}
			foreach (var file in removeFiles)
			{
				var toRemove = ToRelative(file).ToString();
				_missingLocally.Add(toRemove);
			}
			// Both lists are emptied once their contents are captured, so the step pipeline holds
			// the only record of these files.
			uploadFiles.Clear();
			removeFiles.Clear();
		}

		#endregion
		#region Main

		async Task PostProcessAndUploadFilesWithVersioningAsync()
		{
			// Each tuple holds a description, a task run without arguments, a task that receives
			// the description and logs it only when it has work, and a synchronous action. The
			// order matters: statuses must exist before `IdentifyActionsStep` sets flags, and
			// placeholders must be created before the update step uses their sys ids.
			var steps = new List<(string, Func<Task>, Func<string, Task>, Action)>();

			// The four category steps run only when categories come from the table of contents;
			// otherwise the pipeline starts with category selection.
			if (UseTOCForCategories)
			{
				steps.Add((S.Get(60, "Computing categories."), CalculateStructureAsync, null, default));
				steps.Add((S.Get(62, "Creating categories."), CreateCategoriesAsync, null, default));
				steps.Add((S.Get(64, "Creating category translations."), CreateCategoryTranslationsAsync, null, default));
				steps.Add((S.Get(68, "Updating category translations."), UpdateCategoryTranslationsAsync, null, default));
			}
			steps.Add((default, default, default, GetSelectedCategoriesStep));
			steps.Add((default, default, default, GetKeywordsAndConceptsStep));
			steps.Add(("Retrieving article statuses.", RetrieveArticleStatusesStepAsync, null, default));
			steps.Add((default, default, default, IdentifyActionsStep));
			steps.Add((S.Get(74, "Deleting articles."), default, DeleteArticlesStepAsync, default));
			steps.Add(("Creating article placeholders.", default, CreatePlaceholdersStepAsync, default));
			steps.Add(("Checking out articles.", default, CheckoutArticlesStepAsync, default));
			steps.Add(("Recalling articles.", default, RecallArticlesStepAsync, default));
			steps.Add(("Retrieving attachment details for articles awaiting updates.", default, RetrieveAttachmentDetailsStepAsync, default));
			steps.Add((S.Get(73, "Updating articles."), default, UpdateArticlesStepAsync, default));
			steps.Add(("Processing keywords.", ProcessKeywordsStepAsync, default, default));
			steps.Add(("Processing tags.", ProcessTagsStepAsync, default, default));

			ExecContext.SetProgress(0, steps.Count);
			// Only the first non-null delegate in a tuple is run. A description paired with a step
			// task is not logged here, because the step logs it itself.
			foreach (var (description, task, stepTask, simpleStep) in steps)
			{
				if (task != null)
				{
					if (description != null)
						ExecContext.LogOutput(description);
					await task();
				}
				else if (stepTask != null)
				{
					await stepTask(description);
				}
				else if(simpleStep != null)
				{
					if (description != null)
						ExecContext.LogOutput(description);
					simpleStep();
				}
			}
			ExecContext.IncProgress(1);
			ExecContext.ThrowOnAborted();
		}

		/// <summary>
		/// The chosen category is later compared with the remote category; a mismatch alone is
		/// enough to schedule an update.
		/// </summary>
		void GetSelectedCategoriesStep()
		{
			foreach (var (path, data) in _localTopicsData)
				data.SelectedCategoryId = GetArticleCategory(new Url(path, UrlParseOptions.Default, UriKind.RelativeOrAbsolute));
		}

		void GetKeywordsAndConceptsStep()
		{
			// Each flag is true when either its keyword or its tag option asks for it. When
			// neither is set, topics keep whatever keyword and concept values they already had.
			var keywords = KeywordsForKeywords || KeywordsForTags;
			var concepts = ConceptsForKeywords || ConceptsForTags;
			if (!keywords && !concepts)
				return;

			// Translated projects are exported first, so that translated topics have compilation
			// sources to read.
			ExportTranslatedProjects(GetTargetLanguages());
			// The array holds just the enabled element names. For example, with only concepts
			// enabled it is `["TorbeTra:concept"]`.
			var elements = new string[keywords && concepts ? 2 : 1];
			int j = 0;
			if (keywords)
				elements[j++] = "TorbeTra:keyword";
			if (concepts)
				elements[j++] = "TorbeTra:concept";
			foreach (var (path, topicInfo) in _localTopicsData)
			{
				var keywordList = new List<string>();
				var conceptsList = new List<string>();

				// A topic whose compilation source does not exist gets empty lists for the enabled
				// kinds.
				var relPath = GetCompilationSource(new Url(path, UrlParseOptions.Default, UriKind.RelativeOrAbsolute));
				if (relPath.DoesFileExist())
				{
					var doc = new XmlDocument();
					XmlDocumentWrapper.Load(doc, relPath);
					foreach (XmlElement element in doc.DocumentElement.LookupDecendants(elements))
					{
						// The term attribute is split on semicolons with empty entries dropped, so
						// "a;;b" yields "a" and "b".
						var values = element.Attributes["term"].Value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
						if (keywords && element.Name == "TorbeTra:keyword")
							keywordList.AddRange(values);
						if (concepts && element.Name == "TorbeTra:concept")
							conceptsList.AddRange(values);
					}
				}

				if (keywords)
				{
					OrderAndRemoveDuplicatesInPlace(keywordList);
					topicInfo.Keywords = keywordList;
				}
				if (concepts)
				{
					OrderAndRemoveDuplicatesInPlace(conceptsList);
					topicInfo.Concepts = conceptsList;
				}
			}
		}

		async Task RetrieveArticleStatusesStepAsync()
		{
			// Builds the request list and a reverse map from article id to topic path. If two
			// paths share an article id, the later path wins.
			var articleIds = new List<string>(_xmlLogRecords.Count);
			var articleIdToTopic = new Dictionary<string, string>(articleIds.Count);
			foreach (var (path, record) in _xmlLogRecords)
			{
				articleIds.Add(record.ArticleId);
				articleIdToTopic[record.ArticleId] = path;
			}

			var task = Client.GetLatestKnowledgeRecordsAsync<RetrieveStatusPayload>(articleIds);
			foreach (var payload in await RunRethrowAsync(task))
			{
				// Each returned article id must be one that was requested, because the indexer
				// throws on an unknown key.
				var topicPath = articleIdToTopic[payload.ArticleId];
				_prePublishRemoteData[topicPath] = new ArticleVersionInfo(payload.ArticleId, payload.KnowledgeBaseCategoryId, payload.Number, payload.SysId, payload.WorkflowStateLiteral.GetEnum<WorkflowState>());
			}
		}

		void IdentifyActionsStep()
		{
			var selectedWorkflowState = WorkflowStateLiteral.GetEnum<WorkflowState>();

			//delete or other references
			foreach (var path in _missingLocally)
			{
				if (_prePublishRemoteData.TryGetValue(path, out var remoteData))
				{
					if (Publisher.RemoveStaleFiles)
						_publishActions[path] = Actions.Delete;
					else
						_postPublishMapping[path] = new ArticleVersionReference(remoteData.ArticleId, remoteData.Number, remoteData.SysId);
				}
			}

			foreach (var (path, topicInfo) in _localTopicsData)
			{
				// With no remote article, the topic gets Create and Update. The mapping entry for
				// it is written later, when its placeholder is created.
				if (!_prePublishRemoteData.TryGetValue(path, out var remoteData)) //create
				{
					_publishActions[path] = Actions.Create | Actions.Update; //will be filled by post-creation mapping
					continue;
				}
				//update
				_postPublishMapping[path] = new ArticleVersionReference(remoteData.ArticleId, remoteData.Number, remoteData.SysId);

				var state = remoteData.WorkflowState;
				// Topics with unchanged content, the selected workflow state and the selected
				// category get no action at all.
				if (topicInfo.NewFileOrChangedContent || state != selectedWorkflowState || remoteData.CategoryId != topicInfo.SelectedCategoryId)
				{
					var key = Actions.Update;
					// The extra flag depends on the remote state. Outdated or retired articles get
					// a new version (Create). Accepted reviews are always recalled, and an article
					// in review is recalled unless Review is the target. Published articles are
					// checked out only when the target is Draft or Review. For example, remote
					// Published with target Draft gives Update plus Checkout.
					if (state == WorkflowState.Outdated || state == WorkflowState.PendingRetirement || state == WorkflowState.Retired)
						key |= Actions.Create;
					else if (state == WorkflowState.ReviewAccepted)
						key |= Actions.Recall;
					else if (state == WorkflowState.Review)
					{
						if (selectedWorkflowState != WorkflowState.Review)
							key |= Actions.Recall;
					}
					else if (state == WorkflowState.Published)
					{
						if (selectedWorkflowState == WorkflowState.Draft || selectedWorkflowState == WorkflowState.Review)
							key |= Actions.Checkout;
					}
					_publishActions[path] = key;
				}
			}
		}

		async Task DeleteArticlesStepAsync(string stepDescription)
		{
			var concerned = new List<string>();
			foreach (var (path, action) in _publishActions)
			{
				if (action.HasFlag(Actions.Delete))
					concerned.Add(path);
			}

			if (concerned.Count == 0)
				return;

			ExecContext.LogOutput(stepDescription);
			ExecContext.SetProgress2(0, concerned.Count);

			var articleIds = new List<string>();
			foreach (var path in concerned)
				articleIds.Add(_prePublishRemoteData[path].ArticleId);
			// When the target is Published, every version record of each article is fetched and
			// grouped by article id, and all of them are deleted.
			if (WorkflowStateLiteral.GetEnum<WorkflowState>() == WorkflowState.Published)
			{
				var retrievePublishedPayload = await RunRethrowAsync(Client.GetKnowledgeRecordsAsync<DeleteArticlePayload>(articleIds));
				var articles = new Dictionary<string, List<string>>();
				foreach (var item in retrievePublishedPayload)
				{
					if (!articles.TryGetValue(item.ArticleId, out var list))
						articles[item.ArticleId] = list = new List<string>();
					list.Add(item.SysId);
				}

				foreach (var path in concerned)
				{
					ExecContext.LogOutput(string.Format(S.Get(131, "Deleting article {0}"), path));
					if (articles.TryGetValue(_prePublishRemoteData[path].ArticleId, out var sysIds))
					{
						foreach (var sysId in sysIds)
							await RunRethrowAsync(Client.DeleteKnowledgeRecordAsync(sysId), path);
					}
					ExecContext.IncProgress2(1);
				}
			}
			else
			{
				// For other targets, only a Draft, Review or ReviewAccepted latest version is
				// deleted. The latest version is then fetched again, and the mapping is pointed at
				// whatever version remains. For example, deleting a draft over a published version
				// leaves the mapping on the published record.
				foreach (var path in concerned)
				{
					var info = _prePublishRemoteData[path];
					var workflowState = info.WorkflowState;
					if (workflowState == WorkflowState.Draft || workflowState == WorkflowState.Review || workflowState == WorkflowState.ReviewAccepted)
					{
						ExecContext.LogOutput($"Deleting non-published version for '{path}'");
						await RunRethrowAsync(Client.DeleteKnowledgeRecordAsync(info.SysId), path);
					}
					ExecContext.IncProgress2(1);
				}

				var materialPayload = await RunRethrowAsync(Client.GetLatestKnowledgeRecordsAsync<DeleteArticlePayload>(articleIds));
				var dict = new Dictionary<string, string>();
				foreach (var item in materialPayload)
					dict[item.ArticleId] = item.SysId;

				foreach (var path in concerned)
				{
					var info = _prePublishRemoteData[path];
					if (dict.TryGetValue(info.ArticleId, out var newSysId))
						_postPublishMapping[path] = new ArticleVersionReference(info.ArticleId, info.Number, newSysId);
				}
			}
		}

		/// <summary>
		/// The default language is always accepted. Other codes must appear as the first entry of a
		/// `KnownPlugins` row, whose second entry names the plugin that must be active. Codes not
		/// in the table return false without a server call.
		/// </summary>
		Task<bool> IsSupportedLanguageAsync(string langCode)
		{
			if (IsDefaultLanguage(langCode))
				return Task.FromResult(true);

			var i = 0;
			for (; i < KnownPlugins.Length; i++)
			{
				if (KnownPlugins[i][0] == langCode)
					break;
			}
			if (i >= KnownPlugins.Length)
				return Task.FromResult(false);

			return Client.IsPluginActiveAsync(KnownPlugins[i][1]);
		}

		void LogSkippedFromPublishing(string path, string langCode)
		{
			ExecContext.LogWarning(new LogEntry
			{
				Target = Publisher.Target.Name,
				Message = string.Format("Skipped publishing of topic {0} using language '{1}'. The language is not activated or installed on ServiceNow.", path, langCode),
				ErrorID = 10168,
				Subsystem = S.Get(54, "Publisher"),
				File = path
			});
		}

		async Task CreatePlaceholdersStepAsync(string stepDescription)
		{
			var concerned = new List<string>();
			var translatedConcerned = new List<string>();
			// Topics in the target locale, or with no locale, are queued ahead of translations.
			// Their placeholders and mapping entries then exist before a translation looks up its
			// parent.
			foreach (var (path, action) in _publishActions)
			{
				if (!action.HasFlag(Actions.Create))
					continue;
				if (!_localTopicsData.TryGetValue(path, out var topicInfo))
					continue;

				var locale = topicInfo.Details.Locale;
				if (locale == null || locale == TargetLocale)
					concerned.Add(path);
				else
					translatedConcerned.Add(path);
			}
			concerned.AddRange(translatedConcerned);

			if (concerned.Count == 0)
				return;

			ExecContext.LogOutput(stepDescription);
			ExecContext.SetProgress2(0, concerned.Count);

			var langCodes = new Dictionary<string, string>();
			foreach (var path in concerned)
			{
				var missingLangAttribute = false;
				var localeName = _localTopicsData[path].Details.Locale;
				if (localeName == null)
				{
					missingLangAttribute = true;
					localeName = TargetLocale;
				}
				// The language check is cached per locale name, including a failed result stored
				// as null, so each locale is checked on the server at most once.
				if (!langCodes.TryGetValue(localeName, out var langCode))
				{
					langCode = new CultureInfo(localeName).GetServiceNowLanguageCode();
					if (!await IsSupportedLanguageAsync(langCode))
						langCode = null;
					langCodes[localeName] = langCode;
				}

				if (langCode == null)
				{
					LogSkippedFromPublishing(path, langCode);
					// DoNothing removes the Update flag too, so no later step touches a skipped
					// topic.
					_publishActions[path] = Actions.DoNothing;
					ExecContext.IncProgress2(1);
					continue;
				}

				string parent = null;
				string message = null;
				if (localeName == TargetLocale)
				{
					message = $"Creating article placeholder for '{path}'";
				}
				else
				{
					var source = new Url(path, UrlParseOptions.Default, UriKind.RelativeOrAbsolute);
					// A translation is linked to its source's sys id only when the source has a
					// mapping entry. Otherwise it is created unlinked.
					if (HasTranslationSource(source, localeName))
					{
						var sourcePath = ToRelative(GetTranslationSource(source, localeName)).ToString();
						if (_postPublishMapping.TryGetValue(sourcePath, out var variationReference))
						{
							parent = variationReference.SysId;

							message = string.Format(S.Get(128, "Creating '{0}' translation for article '{1}'."), langCode, sourcePath);
						}
					}
					if (parent == null)
						message = string.Format(S.Get(129, "Creating unlinked translation '{1}' with language {0}."), langCode, path);
				}
				ExecContext.LogOutput(message);

				if (missingLangAttribute)
					LogWarning("Missing @lang attribute - target locale is used", 10168, path);

				var request = new KnowledgeBaseArticleRequest
				{
					KnowledgeBase = DefaultKnowledgeBase,
					ValidToLiteral = Client.ValidToDate
				};
				// The language field is set only for non-default languages and is left unset for
				// the default one.
				if (!IsDefaultLanguage(langCode))
					request.LanguageLiteral = langCode;
				if (parent != null)
					request.Parent = parent;

				var t = Client.InsertPlaceholderAsync<CreatePlaceholderPayload>(request);
				var info = await RunRethrowAsync(t, path);

				// The new placeholder's ids become the mapping the update step writes to.
				_postPublishMapping[path] = new ArticleVersionReference(info.ArticleId, info.Number, info.SysId);

				ExecContext.IncProgress2(1);
				ExecContext.ThrowOnAborted();
			}
		}

		async Task CheckoutArticlesStepAsync(string stepDescription)
		{
			var concerned = new List<string>();
			foreach (var (path, action) in _publishActions)
			{
				if (action.HasFlag(Actions.Checkout))
					concerned.Add(path);
			}

			if (concerned.Count == 0)
				return;

			ExecContext.LogOutput(stepDescription);
			ExecContext.SetProgress2(0, concerned.Count);

			foreach (var path in concerned)
			{
				// The checkout returns a new version's sys id, which replaces the mapping so
				// updates land on the checked-out copy.
				if (_prePublishRemoteData.TryGetValue(path, out var latest))
				{
					ExecContext.LogOutput($"Checking out article for '{path}'.");
					var t = Client.CheckoutArticleAsync<SysIdPayload>(Client.VersioningEndpoint, latest.SysId);
					var info = await RunRethrowAsync(t, path);

					_postPublishMapping[path] = new ArticleVersionReference(latest.ArticleId, latest.Number, info.SysId);
				}
				ExecContext.IncProgress2(1);
				ExecContext.ThrowOnAborted();
			}
		}

		async Task RecallArticlesStepAsync(string stepDescription)
		{
			var concerned = new List<string>();
			foreach (var (path, action) in _publishActions)
			{
				if (action.HasFlag(Actions.Recall))
					concerned.Add(path);
			}

			if (concerned.Count == 0)
				return;

			ExecContext.LogOutput(stepDescription);
			ExecContext.SetProgress2(0, concerned.Count);

			foreach (var path in concerned)
			{
				// The mapping is not changed here, so the update step keeps the sys id recorded in
				// `IdentifyActionsStep`.
				if (_prePublishRemoteData.TryGetValue(path, out var latest))
				{
					ExecContext.LogOutput($"Recalling article for '{path}'.");
					var t = Client.RecallArticleAsync<SysIdPayload>(Client.VersioningEndpoint, latest.SysId);
					await RunRethrowAsync(t, path);
				}
				ExecContext.IncProgress2(1);
				ExecContext.ThrowOnAborted();
			}
		}

		#endregion

		#endregion
	}
}
